/*
 * Plays a one-shot "new function unlocked" animation, then removes itself. Start closes the NPC
 * dialog and raises the client's isOpenNewFunction flag. SetActionCtrl copies the target's name
 * and sprite onto the icon and starts the first tween. Each tween then names the next step through
 * callWhenFinished: pulse up, pulse down, fly the model to the target. Finish clears the flag,
 * shows the guide object if it is active, and destroys this object.
 */
using UnityEngine;

public class FunctionOpenControl : MonoBehaviour 
{
    Transform mTarget;
    public GameObject mMoveTarget;
    GameObject mGuideGo;
    public GameObject mMoveModel;
    public GameObject mStaticModel;
    public GameObject m_Icon;
    public GameObject m_partice;

    void Start()
    {
        Client.DoCloseNPCDialog();
        transform.localPosition = new Vector3(0,100,-32);
        // Cleared only in Finish, so destroying this object before the tween chain completes
        // leaves the flag set.
        Singleton<Client>.Instance.isOpenNewFunction = true;
    }

    public void SetActionCtrl(Transform tran , GameObject go)
    {
        mTarget = tran;
        mGuideGo = go;
        // The target must carry a NewOpenController, or the next line throws.
        NewOpenController noc = mTarget.GetComponent<NewOpenController>();
        if (noc.mTargetName != null)
        {
            LocalizationLabelText llt = noc.mTargetName.GetComponent<LocalizationLabelText>();
            if (llt != null)
            {
                // Runs before the text is read below, so the copied text reflects whatever that
                // Start sets.
                llt.SendMessage("Start", SendMessageOptions.DontRequireReceiver);
            }
        }
        if (noc.mTargetName != null)
        {
            m_Icon.GetComponentInChildren<UILabel>().text = noc.mTargetName.text;
        }
        m_Icon.GetComponentInChildren<UISprite>().spriteName = noc.mTarget.spriteName;
        mStaticModel.SetActive(true);
        TweenScale ts = TweenScale.Begin(m_Icon, 0.5f, new Vector3(1.5f, 1.5f, 1));
        ts.method = UITweener.Method.Linear;
        ts.eventReceiver = gameObject;
        // Tween callbacks are resolved by method name on eventReceiver, so renaming ScaleFinish,
        // ScaleFinish1 or Finish silently breaks the chain.
        ts.callWhenFinished = "ScaleFinish";
    }

    private void ScaleFinish()
    {
        TweenScale ts = TweenScale.Begin(m_Icon, 0.5f, new Vector3(1f, 1f, 1));
        ts.method = UITweener.Method.Acceler;
        ts.eventReceiver = gameObject;
        ts.callWhenFinished = "ScaleFinish1";
        // Holds for 1 second before shrinking back over 0.5 seconds.
        ts.waitTime = 1f;
    }

    private void ScaleFinish1()
    {
        mMoveTarget.SetActive(false);
        m_partice.SetActive(true);
        // Moves in world space to the target's position as it is when this step starts.
        TweenWorldPosition twp = TweenWorldPosition.Begin(mMoveModel, 0.65f, mTarget.position, false);
        twp.method = UITweener.Method.Acceler;
        twp.callWhenFinished = "Finish";
        twp.eventReceiver = gameObject;
        twp.waitTime = 0.15f;
    }

    private void Finish()
    {
        Singleton<Client>.Instance.isOpenNewFunction = false;
        if (mGuideGo.activeSelf)
        {
            mGuideGo.SendMessage("Show");
        }
        Destroy(gameObject);
    }
}
