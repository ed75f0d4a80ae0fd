/*
 * Pages a horizontal skill strip one slot at a time. Dir 0 moves back while CurIndex > 1, dir 1
 * moves forward while CurIndex < AllCount - 2, and the strip springs to x = -116 * CurIndex. After
 * time seconds, the target's MercenaryStudySkillUI gets the new index as CurItemSlotID and is
 * asked to RefreshUI.
 */
using UnityEngine;
using System.Collections;

public class MercenaryPageController : MonoBehaviour {

    public GameObject[] ItemCells;         //skill Cells

    public int AllCount = 0;               //count of all skill

    public GameObject target;              //skill list

    public int CurIndex = 1;               //Cur display first item is the index in skills

    public float time = 0.15f;             //the time to next display

	void OnTurnPage(int dir) 
    {
        if (dir == 0)
        {
            if (CurIndex > 1)
            {
                CurIndex -= 1;
                Vector3 pos = transform.localPosition;
                // For example, CurIndex going from 3 to 2 places the strip at x = -232, while y
                // and z keep their current values.
                pos.x = -116 * CurIndex;
                moveTarget(pos);
            }
        }
        else if (dir == 1)
        {
            if (CurIndex < AllCount - 2)
            {
                CurIndex += 1;
                 Vector3 pos = transform.localPosition;
                 pos.x = -116 * CurIndex;
                 moveTarget(pos);
            }
        }
	}

    void moveTarget(Vector3 dest)
    {
        SpringPosition sp = SpringPosition.Begin(gameObject, dest, 5.0f);

        sp.ignoreTimeScale = true;
        sp.worldSpace = false;

        StartCoroutine("Refresh");
    }

    IEnumerator Refresh()
    {
        yield return new WaitForSeconds(time);
        MercenaryStudySkillUI cell = target.GetComponent<MercenaryStudySkillUI>();
        cell.CurItemSlotID = CurIndex;
        target.SendMessage("RefreshUI", SendMessageOptions.DontRequireReceiver);
    }
}
