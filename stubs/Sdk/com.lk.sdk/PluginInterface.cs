// Stand-in for the Java class com.lk.sdk.PluginInterface: the channel SDK on the device's own account; pay answers unpaid.
using UnityEngine;
using com.unity3d.player;

namespace com.lk.sdk
{
    public class PluginInterface
    {
        // Only a test sets this; every pay answers with it.
        public static bool PayAnswersPaid;

        protected string mObjName = string.Empty;
        protected bool mLoggedIn;

        protected string DeviceAccount
        {
            get { return SystemInfo.deviceUniqueIdentifier; }
        }

        protected void Answer(string method, string msg)
        {
            UnityPlayer.UnitySendMessage(mObjName, method, msg);
        }

        protected void AnswerPay(string productId)
        {
            Answer("OnPayFinish", "{\"code\":\"" + (PayAnswersPaid ? "1" : "0") + "\",\"productId\":\"" + productId + "\"}");
        }

        public void setMessageObjName(string objName)
        {
            mObjName = objName;
        }

        public void init(string gameId)
        {
            Answer("onInitFinish", "{\"code\":\"1\"}");
        }

        public void login(string loginJson)
        {
            mLoggedIn = true;
            Answer("onLoginFinish", "{\"uid\":\"" + DeviceAccount + "\",\"token\":\"\",\"uname\":\"" + DeviceAccount + "\"}");
        }

        public void logout(string useless)
        {
            mLoggedIn = false;
            Answer("onLogoutFinish", "{\"code\":\"1\"}");
        }

        public void deinit()
        {
        }

        public void pay(string orderId, string amount, string customInfo, string productName, string productDesc,
            string productId, string rate, string callback, string extJson)
        {
            AnswerPay(productId);
        }

        public void isLogin()
        {
            Answer("onIsLoginFinish", "{\"status\":\"" + (mLoggedIn ? "1" : "0") + "\"}");
        }

        public void unregister()
        {
            mLoggedIn = false;
            Answer("onUnregisterFinish", "{\"status\":\"1\"}");
        }

        public void queryInvitedFriendNum()
        {
            Answer("onQueryInvitedFriendNumFinish", "{\"amount\":\"0\"}");
        }

        public string getDeviceId()
        {
            return DeviceAccount;
        }

        public void userCenter(string useless) { }
        public void createRole(string serverId, string json) { }
        public void enterGame(string serverId, string json) { }
        public void enterBBS(string useless) { }
        public void feedback(string useless) { }
        public void onRoleLevelChanged(string level) { }
        public void onRoleNameChanged(string roleName) { }
        public void realNameRegister() { }
        public void queryUserInfo() { }
        public void register() { }
        public void setSid(string sid) { }
        public void setAuth(string token, string uid) { }
        public void share(string appId, string title, string content, string shareUrl, string imgUrl, string extJson) { }
        public void inviteFriend(string extJson) { }
        public void getRegisterGoogleId(string useless) { }
        public void onOpenWebView(string url, string jsonExtension) { }
        public void fbShare(string url, string appName, string picture, string content, string name, string extension) { }
        public void bindAccount(string extension) { }
        public void showFriends(string jsonData) { }
        public void showClause() { }
        public void emailService() { }
        public void showPopUp(string key) { }
    }
}
