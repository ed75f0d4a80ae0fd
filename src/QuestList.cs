using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Core.Easing;

public class QuestList : MonoBehaviour 
{

    public void Reposition()
    {
     


        
    }

    public void RepositionForDailyItem()
    {

        

    }

}
