/*
 * Handles a chosen debug entry by closing the edit tool it opened before and opening a new one for
 * that entry. Only one tool per panel stays open, and lastObj tracks it.
 */
using UnityEngine;

public class AvatarDebugPanel : MonoBehaviour
{
    public GameObject container;
    public GameObject lastObj;

    private void AvatarDebug(object user_data)
    {
         if (user_data != null)
         {
             if(lastObj != null)
             {
                 lastObj.SendMessage("CloseTool",SendMessageOptions.DontRequireReceiver);
             }
             AvatarButtonInfo info = user_data as AvatarButtonInfo;
             lastObj= AvatarEdit.AddAvatarDebug(info);
         }
    }
}
