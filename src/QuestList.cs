/*
 * Offers two public repositioning methods whose bodies are empty, so calls do nothing.
 */
using UnityEngine;

public class QuestList : MonoBehaviour 
{

    public void Reposition()
    {
     


        
    }

    public void RepositionForDailyItem()
    {

        

    }

}
