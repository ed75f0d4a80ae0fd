/*
 * A click sends a request for VIP notice text. When Client raises GetVipNotifyContent, Show opens
 * a QuestionTips popup under the UI root with that text. The subscription lasts from Start until
 * OnDestroy.
 */
using UnityEngine;
public class VipNotify : MonoBehaviour
{

    string QuestionPrefabName = "QuestionTips";

    void Start()
    {
        Singleton<Client>.Instance.GetVipNotifyContent += Show;
    }

    void OnDestroy()
    {
        Singleton<Client>.Instance.GetVipNotifyContent -= Show;
    }

    void OnClick()
    {
        CClientSendMessage.SendGetVipNotifyContent();
    }

    void Show(string content)
    {
        GameObject go = NGUITools.AddChildByPath(QuestionPrefabName, UIRoot.mSelf.gameObject);
        go.transform.localPosition = new Vector3(0, 0, -20);
        QuestionTips qt = go.GetComponent<QuestionTips>();
        qt.SetQuestionTips(46400, content);
    }
}
