/*
 * Colours the first count stars of the layout yellow and the rest gray, and sets the step label to
 * the step number followed by a localized text.
 */
using UnityEngine;
/// <summary>
/// EquipPartStars.cs
/// 装备部位的星星动态创建脚本
/// </summary>
public class EquipPartStars : MonoBehaviour
{
		public static readonly string YELLOSTAR = "bigstar";
		public static readonly string GRAYSTAR = "bigstar_gry";

		public UILineFlowLayout mLayout;
		public UILabel mStepLevel;
		public void SetStartCount(int count, int step)
    {
        mStepLevel.text = step.ToString() + CDataMgr.GetText(47226);
			// With five children and count 3, indices 0–2 turn yellow and 3–4 gray. A count at or
			// above the child total turns every star yellow; zero or less turns every star gray.
			for (int i = 0; i < mLayout.childrens.Count; i++) {
					if (i < count) {
							mLayout.childrens [i].tran.GetComponent<UISprite> ().spriteName = YELLOSTAR;
						} else {
							mLayout.childrens [i].tran.GetComponent<UISprite> ().spriteName = GRAYSTAR;
						}
				
				}
		}
}
