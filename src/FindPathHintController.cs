/*
 * Animates a hint label: every 0.3 seconds it resets to the configured localized text followed by
 * one, two, three, then zero dots, cycling while enabled.
 */
using UnityEngine;
using System.Collections;

public class FindPathHintController : MonoBehaviour {
	public int TextId = 30071;
	UILabel label;
	bool isWaiting = false;
	int count = 0;//一圈中 0, 1, 2, 3点的统计
	string orgStr;

	void Awake() {
		label = GetComponent<UILabel>();
		orgStr = CDataMgr.GetText(TextId);
	}

	void OnEnable() {
		isWaiting = false;
		count = 0;
	}

	void Update() {
		if (isWaiting) {
			return;
		}
		isWaiting = true;
		StartCoroutine(WaitToDoSomething());
	}

	IEnumerator WaitToDoSomething() {
		int showCount = 0;
		count++;
		// Count runs 1, 2, 3, then 4 wraps to 0, so every fourth tick shows the bare text.
		if( count > 3) {
			showCount = 0;
			count = 0;
		}
		else {
			showCount = count;
		}

		string msg = orgStr;
		for(int i = 0; i < showCount; ++i) {
			msg += ".";
		}
		label.text = msg;

		yield return new WaitForSeconds(0.3f);
		isWaiting = false;
	}
}
