/*
 * Spawns a new quest animation under this object whenever a quest or city level event arrives, and
 * starts the matching animation on it. Each call loads the prefab, instantiates it and parents it
 * here, then calls one method on its QuestEffectController.
 */
using UnityEngine;

public class QuestEffectPlay : MonoBehaviour {
    public GameObject cams;
    private void setcamsVis(bool vis) {
       Helper.SetGameObjVisibleIfNot(cams,vis);
    }

    void Awake() {
     
    }
    void OnDestroy()
    {
     
    }
	// Update is called once per frame
	void Update () {
	}

    private QuestEffectController LoadAnimationPrefab() {
        GameObject parentCase = (GameObject)Resources.Load("Prefab/Effects/QuestAnimation");

        // The spawn point (0, -50, -10) is in world space.
        QuestEffectController ret = ((GameObject)(Instantiate(parentCase, new Vector3(0f, -50f, -10f), Quaternion.identity))).
           GetComponent<QuestEffectController>();
        // Assigning transform.parent keeps that world position.
        ret.transform.parent = transform;
        return ret;

    }

    public void PlayAcceptedEffect(int id)
    {
        LoadAnimationPrefab().PlayAcceptedEffect();
    }

    public void PlayFinishedEffect(int id)
    {
        LoadAnimationPrefab().PlayFinishedEffect();
    }

    public void PlayDailyAcceptedEffect(int id)
    {
        LoadAnimationPrefab().PlayDailyAcceptedEffect();
    }

    public void PlayDailyFinishedEffect(int id)
    {
        LoadAnimationPrefab().PlayDailyFinishedEffect();
    }


    public void OnUpdateCityLevel(long roleId, int lv) {
        // City level-ups of other roles play nothing.
        if (roleId == Client.ClientRole.role_id)
        {
            LoadAnimationPrefab().PlayLevelUp();
        }
    }
}
