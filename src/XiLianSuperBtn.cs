/*
 * Toggles between normal and premium XiLian modes, and the premium button is shown only when the
 * VIP flag CanSignbaptize is set. OnEnable matches the premium button's label and sprite to
 * Client.RuneMgr.AdvanceXiLian. OnClick flips that flag, then asks XiLianUI to redraw its cost
 * text and main button.
 */
using UnityEngine;

public class XiLianSuperBtn : MonoBehaviour
{
    public GameObject xilian;
    public GameObject superXilian;
    public XiLianUI UI;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        if (Client.VipMgr.Vip.CanSignbaptize)
        {
            UILabel superLabel = superXilian.GetComponentInChildren<UILabel>();
            UISlicedSprite superSprite = superXilian.GetComponentInChildren<UISlicedSprite>();
            if (superLabel != null && superSprite != null)
            {
                // Zero gets the plain text and sprite; any other value gets the lit ones.
                if (Client.RuneMgr.AdvanceXiLian == 0)
                {
                    superLabel.text = CDataMgr.GetText(EClientText.E_CT_8023);
                    superSprite.spriteName = "button_yel_big";
                }
                else
                {
                    superLabel.text = CDataMgr.GetText(EClientText.E_CT_8024);
                    superSprite.spriteName = "button_yel_big_light";
                }
            }
            superXilian.SetActive(true);
            Vector3 mvp = xilian.transform.localPosition;
            // Sets the normal button to local x -80 whenever the premium button is shown.
            mvp.x = -80;
            xilian.transform.localPosition = mvp;
        }
        else
        {
            superXilian.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        if (Client.VipMgr.Vip.CanSignbaptize)
        {
            UILabel superLabel = superXilian.GetComponentInChildren<UILabel>();
            UISlicedSprite superSprite = superXilian.GetComponentInChildren<UISlicedSprite>();

            // If either child widget is missing, the click returns without changing the mode.
            if (superLabel == null
                || superSprite == null)
                return;
            // Leaving premium mode (1 → 0) takes effect at once. Any other value goes through a
            // confirmation box, and the flag becomes 1 only inside its callback, which captures
            // superLabel and superSprite.
            if (Client.RuneMgr.AdvanceXiLian == 1)
            {
                Client.RuneMgr.AdvanceXiLian = 0;
                superLabel.text = CDataMgr.GetText(EClientText.E_CT_8023);
                superSprite.spriteName = "button_yel_big";
                UI.RefreshRemindLabel();
                UI.RefreshBtn();
            }
            else
            {
                MessageBox box = new MessageBox();
                string message = CDataMgr.GetText(EClientText.E_CT_8025);
                box.ShowSingleBtn(message, transform.parent.gameObject, delegate()
                {
                    Client.RuneMgr.AdvanceXiLian = 1;
                    superLabel.text = CDataMgr.GetText(EClientText.E_CT_8024);
                    superSprite.spriteName = "button_yel_big_light";
                    UI.RefreshRemindLabel();
                    UI.RefreshBtn();
                });
            }
        }
    }
}
