/*
 * Guide hint popup that, once its link button is clicked, works through a comma-separated list of
 * target names one at a time. Each name runs either a built-in craft action or an OnClick sent to
 * a scene object found by name. PutData2UI must run first to fill the queue, and OnLinkButtonClick
 * sets the flag that lets Update act. When the queue is empty the popup deactivates itself, and
 * OnDisable then destroys it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIGuideHintBox : MonoBehaviour
{
    //设置发送消息的频率
    private static readonly int m_SendClickMsgFrameCnt = 15;

    public UILabel m_labelTitle;
    public UILabel m_labelAwardContent;
    public UILabel m_labelAutoCloseDesc;

    public UISprite m_SpIcon;

    private void OnDisable()
    {
        GameObject.Destroy(this.gameObject);
    }

    //接收TweenColor播放结束消息
    private void TweenColorEnd()
    {
        GameObject.Destroy(this.gameObject);
    }

    public void PutData2UI(string title, string txt,string iconname,string linkbtn,int data)
    {
        m_labelTitle.text = title;
        m_labelAwardContent.text = txt;

        m_SpIcon.spriteName = iconname;
        m_SpIcon.MakePixelPerfect();

        m_data = data;

        char[] charSeparators = new char[] { ','};
        // Empty pieces are dropped, so "A,,B" queues only A and B.
        string[] result = linkbtn.Split(charSeparators, System.StringSplitOptions.RemoveEmptyEntries);
        {
            foreach (var str in result)
            {
                m_LinkButton.Enqueue(str);
            }
        }
    }
    
    bool m_BtnBeClick = false;
    int m_data = 0;  //携带信息，用于传递某界面的某个值,例如传递打造界面的装备ID
    Queue<string> m_LinkButton = new Queue<string>();

    private void OnLinkButtonClick()
    {
        m_BtnBeClick = true;
    }

    private void Update()
    {
        if (m_BtnBeClick == false)
        {
            return;
        }

        // Acts only when Time.frameCount is a multiple of 15, for example on frame 30 but not on
        // frame 31.
        if (0 != Time.frameCount % m_SendClickMsgFrameCnt)
        {
            return;
        }

        if (m_LinkButton.Count != 0)
        {
            string name = m_LinkButton.Peek();

            if (name == "EquipCraft")
            {
                Client.GuideMgr.OpenCraft(m_data);

                m_LinkButton.Dequeue();
            }
            else
            {

                // A name that is not found stays at the head of the queue, so it is retried on a
                // later pass.
                GameObject uiElement = GameObject.Find(name);
                if (uiElement != null)
                {
                    //如果是功能界面按钮点击，判断其是否是弹出状态
                    if (name == "BigbuttonBtn")
                    {
                        MainFunctionButtonMove mainFB = uiElement.GetComponent<MainFunctionButtonMove>();

                        // When this button's Inside is false, the entry is dropped without sending
                        // a click.
                        if (mainFB.Inside == false)
                        {
                            m_LinkButton.Dequeue();
                            HideSelf();
                            return;
                        }
                    }


                    uiElement.SendMessage("OnClick",SendMessageOptions.DontRequireReceiver);
                    m_LinkButton.Dequeue();

                    HideSelf();

                }
            }
        }
        else
        {
            m_BtnBeClick = true;
            this.gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// Makes each widget transparent at once and replaces its color tween with a 0.01-second tween
    /// to zero alpha that has no finish callback.
    /// </summary>
    void HideSelf()
    {
        UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>();

        foreach (var wd in widgets)
        {
            var color = wd.color;
            color.a = 0.0f;
            wd.color = color;

            var color2 = wd.color;
            color2.a = 0.0f;
            TweenColor tc = TweenColor.Begin(wd.gameObject, 0.01f, color2);
            tc.callWhenFinished = "";
            tc.eventReceiver = null;
        }
    }
}
