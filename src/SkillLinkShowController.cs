/*
 * Shows the chain of linked skills for SkillLink row rightIndex. Start reads the row's show time
 * and positive skill IDs, then turns on one icon per skill and one arrow between each neighbouring
 * pair. It loads each icon's texture and schedules WaitToDestroy after the show time.
 * WaitToDestroy clears the loaded materials and deactivates the object. A later call to Start only
 * deactivates it.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillLinkShowController : MonoBehaviour {
	
	public GameObject[] Arrows;
    public GameObject[] SkillIcons;
	public int rightIndex;
	
	private float mStayTime;
	private bool mIsFindSkillLink;
	private List<int> mSkills = new List<int>();
    private List<UITexture> mSkillTex = new List<UITexture>();
	
	private bool once = true;
	
    public void Start() {
		if(once) {
			WDBData skillLink = CDataMgr.SkillLink;
			mSkills.Clear();
            mSkillTex.Clear();
			mStayTime = skillLink.GetDataByNumber<int>(rightIndex, WDB_SkillLink.ShowTime);
			// IDs of zero or less are skipped, so the shown icons are packed from the start.
			// Example: columns 101, 0, 205 give icons 0 and 1, with arrow 0 between them.
			for(int j = 0; j < WDB_SkillLink.Skill.Length; j++) {
				int skillID = skillLink.GetDataByNumber<int>(rightIndex, WDB_SkillLink.Skill[j]);
				if(skillID > 0) {
					mSkills.Add(skillID);
				}
			}
			for(int i = 0; i < mSkills.Count; i++) {
				if(i > 0) {
					// Arrow i-1 links icon i-1 to icon i, so Arrows needs one fewer entry than the
					// skill count.
					Arrows[i - 1].SetActive(true);
				}
				SkillIcons[i].SetActive(true);
                UITexture skillTex = SkillIcons[i].GetComponentInChildren<UITexture>();
                if (skillTex != null)
                {
                    // Only textures that were found are kept, and WaitToDestroy clears just these.
                    mSkillTex.Add(skillTex);
                }
				string skillTextureName = "Textures/UI/SkillIcon/" + CDataMgr.Skills.GetData<string>(mSkills[i],WDB_SkillTableField.Icon);
				skillTex.material = TextureMgr.Instance.GetMaterialPath(skillTextureName, skillTex,TextureMgr.TextureResizeType.NotResize ,false, ".png", null);
			}
			// The row's integer ShowTime is used as a delay in seconds.
			Invoke("WaitToDestroy", mStayTime);
			once = false;
		} else {
			GameObjectOperator.SetGameObjectUnActive(gameObject);
		}
    }
	
	private void WaitToDestroy() {
        for (int i = 0; i < mSkillTex.Count; i++)
        {
            mSkillTex[i].material = null;
        }
		GameObjectOperator.SetGameObjectUnActive(gameObject);
	}
}
