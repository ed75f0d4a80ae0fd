/*
 * Shows a rising combat-gain label: SetCombatAddValue starts a one-second tween upward, Update
 * counts the "+N" text up to the gain, and the tween's finish callback shows the final value and
 * destroys the parent half a second later.
 */
using UnityEngine;
using System.Collections;

public class CombatImproveEffectCellController : MonoBehaviour {

    public UILabel CombatAddLbl;
    public UILabel m_CombatLbl;
    public AudioClip mAudioClip;

    

    private int mCombatAdd;
    private int nowValue;

    float deltaAdd;
    void Awake()
    {
        m_CombatLbl.text = CDataMgr.GetText(12117);
    }

    void Start () {
	
	}

    public void SetCombatAddValue(int value, float targetY) {

        TweenPosition tp = TweenPosition.Begin(gameObject, 1, new Vector3(0, targetY, 0));
        tp.method = UITweener.Method.Linear;
        tp.eventReceiver = gameObject;
        tp.callWhenFinished = "OnEffectFinish";
        mCombatAdd = value;
        CombatAddLbl.text = ColorOperation.MakeGreenColor("+" + 1);
    }

    void Update()
    {
        // Adds mCombatAdd per second, so with a value of 5 the label steps about every 0.2 s.
        deltaAdd += Time.deltaTime * mCombatAdd;

        if (deltaAdd > 1 && nowValue < mCombatAdd)
        {
            deltaAdd = 0;
            nowValue++;
            CombatAddLbl.text = ColorOperation.MakeGreenColor("+" + nowValue);
        }
    }

    void OnEffectFinish()
    {
        // Past mCombatAdd, Update stops changing the label.
        nowValue = mCombatAdd + 1;
        CombatAddLbl.text = "+" + mCombatAdd;
        StartCoroutine(WaitToDestory());
    }


    IEnumerator WaitToDestory() {
        yield return new WaitForSeconds(0.5f);
        Destroy(gameObject.transform.parent.gameObject);
    }
}
