/*
 * Puts the client role's name into a label, wrapped by the label's font, each time the object is
 * enabled.
 */
using UnityEngine;


public class RoleNameLableSetting : MonoBehaviour
{
    public UILabel lable;

	private void OnEnable() 
    {
        // Falls back to a UILabel on the same object; if none exists, SetName does nothing.
        if(lable == null)
        {
            lable = GetComponent<UILabel>();
        }        
        OnEnterResp();	
	}

    //----------------------------API------------------------
    private void OnEnterResp()
    {
        SetName();
    }

    //----------------------------CORE Function------------------------
    private void SetName()
    {
        if (lable != null && Client.ClientRole != null)
        {
            lable.text = lable.font.WrapText(Client.ClientRole.name, 5f, false, true, lable.FontSize);
        }
    }


    private void OnDisable()
    {
    }
    
}
