/*
 * Lets the player enter a new role name and sends a rename request with the client's rename item
 * ID. An empty name sends nothing.
 */
using UnityEngine;

public class ChangeNameController : MonoBehaviour
{

    public UILabel m_input;

    void OnEnable()
    {
        m_input.text = CDataMgr.GetText(8359);
    }

    // 确定修改名称
    void OnOkBtnPress()
    {
        if (string.IsNullOrEmpty(m_input.text))
        {
            return;
        }

        CClientSendMessage.SendRenameRole(Singleton<Client>.Instance.m_renameItemID, m_input.text);
    }

    // 取消修改名称
    void OnCancelBtnPress()
    {
        // Only clears the input; closing the panel is handled by OnClose.
        m_input.text = string.Empty;
    }

    void OnClose()
    {
        GameObjectOperator.SetGameObjectUnActive(this.gameObject);
    }
}
