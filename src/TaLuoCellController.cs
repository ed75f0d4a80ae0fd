/*
 * Card cell that reports clicks by position and plays a flip. Each frame, Update narrows the
 * logo's x scale, swaps in the new icon and count once the logo is thin enough, and then widens it
 * back to full size and stops. The caller must set CurItemId and CurItemCount before PlayAnimal,
 * because the swap reads them.
 */
using UnityEngine;

public class TaLuoCellController : MonoBehaviour {

    public delegate void OnTaLuoCellClickHandle(int pos);
    public UITexture ItemLogo;
    public UILabel Lbl_Count;

    public int CurItemCount;

    public int CurItemId;

    public int CurPosition;

    public OnTaLuoCellClickHandle mClickHandle;
    private bool bStart;
    public float desSpeed;

    Vector3 mScale = Vector3.zero;
    void Awake()
    {
        // Full logo size; the flip ends at x 87 and keeps y and z fixed the whole time.
        mScale = new Vector3(87f, 87f, 1f);
    }
    void OnDestroy()
    {
        ItemLogo = null;
    }
    void OnClick()
    {
        // Once OnDestroy has cleared ItemLogo, clicks are ignored.
        if (ItemLogo == null)
        {
            return;
        }
        if (mClickHandle != null)
        {
            mClickHandle(CurPosition);
        }
    }

    void ChangePic()
    {
        CItem item = new CItem();
        item.Init(CurItemId, 0);

        ItemLogo.material = TextureMgr.Instance.GetMaterial(item.GetIcon(), ItemLogo);
        ItemLogo.MakePixelPerfect();

        if (CurItemCount > 0)
        {
            Lbl_Count.text = CurItemCount.ToString();
        }
        else
        {
            Lbl_Count.text = string.Empty;
        }

        // The regrow starts from 1.5, the same width that triggered the swap.
        ItemLogo.transform.localScale = new Vector3(1.5f, mScale.y, mScale.z);
    }

    public void PlayAnimal()
    {
        bStart = true;
        // Forcing the speed positive makes every flip start by shrinking, even though a finished
        // flip leaves the speed negative.
        desSpeed = Mathf.Abs(desSpeed);
    }

    void Update()
    {
        if (bStart)
        {
            ItemLogo.transform.localScale = new Vector3(ItemLogo.transform.localScale.x - desSpeed, mScale.y, mScale.z);
            // At speed 10, starting from 87, the width goes 77, 67 down to 7 and then -3. The
            // picture then swaps, the width resets to 1.5 and the speed becomes -10, so the logo
            // grows through 11.5, 21.5 and onward to 91.5.
            if (ItemLogo.transform.localScale.x < 1.5f)
            {
                ChangePic();
                desSpeed = -desSpeed;
            }

            // Checked in the same frame, so an overshoot such as 91.5 is clamped to 87 and the
            // flip ends.
            if (ItemLogo.transform.localScale.x >= mScale.x)
            {
                ItemLogo.transform.localScale = new Vector3(mScale.x, mScale.y, mScale.z);
                bStart = false;
                
            }
        }
    } 
}
