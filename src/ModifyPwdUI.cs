/*
 * Checks the old, new and repeated new password typed into three labels, and sends a change
 * request only when every check passes. Each failed check shows a centred tip and stops. When the
 * request succeeds, the client raises ChangePwdSuccess, which closes the password UI and shows a
 * confirmation.
 */
using UnityEngine;
using System.Text.RegularExpressions;

    public class ModifyPwdUI : MonoBehaviour
    {
        public UILabel newPwd;
        public UILabel oldPwd;
        public UILabel newPwdAgain;
        /// <summary>
        /// Matches any whitespace, carriage return or run of CJK ideographs in the given range; a
        /// password containing any of these is refused.
        /// </summary>
        private Regex passwordRegex = new Regex("\\s+|\\r+|[一-龥]+");
        void Start()
        {
            // Subscribed on Start and removed in OnDestroy, so a destroyed panel is not called
            // back after a later success.
            Singleton<Client>.Instance.ChangePwdSuccess += ModifyPwdFinish;
        }

        void Update()
        {

        }

        void OnDestroy()
        {
            Singleton<Client>.Instance.ChangePwdSuccess -= ModifyPwdFinish;
        }

        void ModifyPwdFinish()
        {
            Client.DoUINodeShow("PasswordUI", false);
            Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_3056), 0);
        }

        void OnModifyPwd()
        {
            if (newPwd.text != newPwdAgain.text)
            {
				Client.DoTishiCentre(0, CDataMgr.GetText(-100010), 0);
                return;
            }

            if (newPwd.text == oldPwd.text)
            {
                Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_40), 0);
                return;
            }

            // The length checks use trimmed text, but the regex checks and the hash use the raw
            // text, so a leading or trailing space passes the length checks and is then refused by
            // the regex.
            if (newPwd.text.Trim().Length == 0)
            {
				Client.DoTishiCentre(0, CDataMgr.GetText(EClientText.E_CT_48), 0);
                return;
            }

            if (oldPwd.text.Trim().Length < 6)
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(-100020), 0);
                return;
            }
            if (newPwd.text.Trim().Length < 6)
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(-100020), 0);
                return;
			}
            if (oldPwd.text.Trim().Length > 31)
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(-100022), 0);
                return;
			}
            if (newPwd.text.Trim().Length > 31)
			{
				Client.DoTishiCentre(0, CDataMgr.GetText(-100022), 0);
                return;
			}
            if (passwordRegex.IsMatch(oldPwd.text))
			{		
				Client.DoTishiCentre(0, CDataMgr.GetText(-100008), 0);
                return;
			}
            if (passwordRegex.IsMatch(newPwd.text))
			{		
				Client.DoTishiCentre(0, CDataMgr.GetText(-100008), 0);
                return;
			}
            // With no logged-in user (UserId 0) the checks pass silently and nothing is sent.
            if (Singleton<CClientConfig>.Instance.UserId != 0)
            {
                // Each hash input is the lower-cased user name, a space, then the password, so the
                // same password hashes differently for different users.
                string oldPwdMD5 =
                    HashSecurity.Encrypt(Singleton<CClientConfig>.Instance.UserName.ToLower() + " " + oldPwd.text);
                string newPwdMD5 =
                    HashSecurity.Encrypt(Singleton<CClientConfig>.Instance.UserName.ToLower() + " " + newPwd.text);
                CClientSendMessage.SendChangePassword(oldPwdMD5, newPwdMD5, Singleton<CClientConfig>.Instance.UserId);
            }
        }
    }
