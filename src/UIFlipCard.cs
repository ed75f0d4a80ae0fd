using UnityEngine;

/// <summary>
/// A card that turns over in TurnTime seconds: it swings edge-on, shows its other face (FrontGo or
/// BackGo) and swings back. Once turned to its back it tells the objects above OnTurnBackDone. A
/// click tells TargetGo OnOpenCard with the card, while TargetGo is set.
/// </summary>
public class UIFlipCard : MonoBehaviour
{
    public GameObject FrontGo;
    public GameObject BackGo;
    public GameObject TargetGo;
    public float TurnTime = 0.5f;

    private bool mToFront = false;
    private bool mTurning = false;
    private float mTime = 0f;

    public void TurnFront()
    {
        Turn(true);
    }

    public void TurnBack()
    {
        Turn(false);
    }

    private void Turn(bool toFront)
    {
        mToFront = toFront;
        mTime = 0f;
        mTurning = true;
    }

    void Update()
    {
        if (!mTurning)
        {
            return;
        }
        mTime += Time.deltaTime;
        float t = TurnTime > 0f ? Mathf.Clamp01(mTime / TurnTime) : 1f;
        transform.localRotation = Quaternion.Euler(0f, (t < 0.5f ? t : 1f - t) * 180f, 0f);
        if (t >= 0.5f)
        {
            GameObjectOperator.SetGameObjectActive(mToFront ? FrontGo : BackGo);
            GameObjectOperator.SetGameObjectUnActive(mToFront ? BackGo : FrontGo);
        }
        if (t >= 1f)
        {
            mTurning = false;
            if (!mToFront)
            {
                SendMessageUpwards("OnTurnBackDone", SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    void OnClick()
    {
        if (TargetGo != null)
        {
            TargetGo.SendMessage("OnOpenCard", gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }
}
