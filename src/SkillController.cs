/*
 * Forwards selection to the passive skill object as an OnClick message.
 */
using UnityEngine;


public class SkillController : MonoBehaviour
{    
    public GameObject mSkillPassive;

    private void OnPenUISelect()
    {        
        mSkillPassive.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
    }   
}
