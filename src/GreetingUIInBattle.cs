/*
 * Shows quick greetings in one battle mode, as pictures or text pop-ups. Start checks the scene,
 * fills the button-name-to-message-id map and subscribes HandleGreetingMessage to the client's
 * HeroBalanceMsg event. A click on a look button sends that id to the server and then blocks
 * further clicks for two seconds. Each incoming message becomes a short-lived label or sprite
 * under m_group1 for the local role or m_group2 for anyone else.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GreetingUIInBattle : MonoBehaviour
{

    public GameObject m_looks;

    public GameObject m_group1;
    public GameObject m_group2;

    /// <summary>
    /// Cleared after each send and set back by WaitToClick, so at most one greeting goes out per
    /// two seconds.
    /// </summary>
    public bool canClick = true;

    public void DestroyAll()
    {
        if (m_looks != null)
        {
            m_looks = null;
        }
        if (m_group1 != null)
        {
            m_group1 = null;
        }
        if (m_group2 != null)
        {
            m_group2 = null;
        }
        if (mMsgDic != null)
        {
            mMsgDic.Clear();
            mMsgDic = null;
        }
        // Destroying the object also runs OnDestroy, which unsubscribes the message handler.
        GameObject.Destroy(base.gameObject);
    }
    /// <summary>
    /// Maps a look button's GameObject name to the message id it sends. It stays empty outside the
    /// matching scene.
    /// </summary>
    Dictionary<string, int> mMsgDic = new Dictionary<string, int>();

    private void Start() {
        // In any other scene nothing is added or subscribed and the panel is hidden.
        if (Client.CurrentScene.Type == SceneType.ST_PVEMORE && Client.CurrentScene.PveMoreType == (int)PveMoreType.PveDaPao)
        {
            mMsgDic.Add("Look1", 22);
            mMsgDic.Add("Look2", 3);
            mMsgDic.Add("Look3", 5);
            mMsgDic.Add("Look4", 6);
            mMsgDic.Add("Look5", 47676);
            mMsgDic.Add("Look6", 47677);
            mMsgDic.Add("Look7", 47678);
            mMsgDic.Add("Look8", 47679);
            Client.Instance.HeroBalanceMsg += HandleGreetingMessage; 
        }
        else
        {
            base.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
        // Runs even when Start skipped the subscription; removing a handler that was never added
        // is a no-op for C# events.
        Client.Instance.HeroBalanceMsg -= HandleGreetingMessage;
    }

    void OnGreetingBtnClick()
    {
        //是否显示greeting列表
        m_looks.SetActive(!m_looks.active);
    }

    void OnLooksClick(GameObject go)
    {
        if (canClick)
        {
            // A button whose name is not a key here throws KeyNotFoundException, and canClick
            // stays true.
            SendGreetingMessageInBattle(mMsgDic[go.name]);
            canClick = false;
            StartCoroutine(WaitToClick(2f));
        }
    }

    IEnumerator WaitToClick(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        canClick = true;
    }

    /// <summary>
    /// 创建文字
    /// </summary>
    /// <param name="messageId"></param>
    void CreateMsgLable(long roleId, int messageId)
    {
        Debug.Log("CreateMsgLable");
        //生成文字
        GameObject lableObject = new GameObject();
        // The label is added before LableDisappear, so that component's Awake finds the UILabel.
        UILabel lable = lableObject.AddComponent<UILabel>();
        lable.FontSize = 48;
        lable.TopColor = new Color(255,248,0);
        lable.BottomColor = new Color(255,121,0);
        lable.effectStyle = UILabel.Effect.Outline;
        lable.text = CDataMgr.GetText(messageId);
        lable.depth = 20;
        lableObject.AddComponent<LableDisappear>();
        lableObject.name = "tempLableObject";
        // If either group is missing, the object stays at the scene root and an error is logged.
        // LableDisappear still removes it.
        if (m_group1 != null && m_group2 != null)
        {
            if (roleId == Client.ClientRole.role_id)
            {
                lableObject.transform.parent = m_group1.transform;
            }
            else
            {
                lableObject.transform.parent = m_group2.transform;
            }
            lableObject.transform.localPosition = new Vector3(0, 40, -10);
        }
        else
        {
            Debug.LogError("null!");
        }
        lable.MakePixelPerfect();
    }

    /// <summary>
    /// 创建图片
    /// </summary>
    /// <param name="roleId"></param>
    /// <param name="messageId"></param>
    void CreateMsgPic(long roleId, int messageId)
    {
        Debug.Log("CreateMsgPic");
        //显示图像
        GameObject picObject = new GameObject();
        UISlicedSprite sprite = picObject.AddComponent<UISlicedSprite>();
        UIAtlas atlas = Resources.Load("NewUI/NewUIAtlas/HeroBit16/HeroNewEmotions/HeroEmotion",typeof(UIAtlas)) as UIAtlas;
        sprite.atlas = atlas;
        // The message id itself is the sprite name inside the loaded atlas, so id 22 looks for
        // sprite "22".
        sprite.spriteName = messageId.ToString();
        sprite.depth = 20;
        picObject.AddComponent<LableDisappear>();
        picObject.name = "tempPicObject";
        if (m_group1 != null && m_group2 != null)
        {
            if (roleId == Client.ClientRole.role_id)
            {
                picObject.transform.parent = m_group1.transform;
            }
            else
            {
                picObject.transform.parent = m_group2.transform;
            }
            picObject.transform.localScale = new Vector3(60, 60, 1);
            picObject.transform.localPosition = new Vector3(0, 40, -10);
        }
        else
        {
            Debug.LogError("null!");
        }
        sprite.MakePixelPerfect();
    }

    void SendGreetingMessageInBattle(int messageId)
    {
        long roleFromId = 0;
        // Keeps the last player in the list whose id differs from the local role. It stays 0 when
        // no such player exists.
        foreach (net_protocol.PlayerAttr attr in Client.PlayerList)
        {
            if (attr.role_id != Client.ClientRole.role_id)
                roleFromId = attr.role_id;
        }
        CClientSendMessage.SendHeroBalanceMessage(messageId, Client.ClientRole.role_id, roleFromId);
    }

    void HandleGreetingMessage(net_protocol.PBHeroBalanceMsg msg)
    {
        // Ids above 100 are shown as text looked up through CDataMgr.GetText, so 47676 becomes a
        // label. Ids up to 100, such as 3 or 22, become pictures.
        if (msg.index > 100)
        {
            CreateMsgLable(msg.role_id_from, msg.index);
        }
        else
        {
            CreateMsgPic(msg.role_id_from, msg.index);
        }
    }

}
