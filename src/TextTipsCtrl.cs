/*
 * Shows a tooltip with stacked text lines and a row of buttons, placed beside the object that was
 * clicked. SetTextTipsInfo fills the template label and button for the first entry and clones them
 * for each later one. Each button sends OnTipsClick with its callback, which runs it and then
 * destroys the tooltip. Update pads the background to fit the content and calls SetPos again
 * whenever the background scale changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class TextTipsCtrl : MonoBehaviour
{
    public UISlicedSprite BackGround;
    public UILabel TextInfoCell;
    public UIButtonDataMessage ButtonCell;
    public UILineFlowLayout BtnLayout;
    public UILineFlowLayout mLineLayout;
    private GameObject mClickGo;

    private void Start()
    {
        transform.localPosition = new Vector3(0, 0, 10);
    }

    public void SetTextTipsInfo(List<string> textInfos, List<TextTipButton> btns, GameObject go)
    {
        mClickGo = go;

        mLineLayout.childrens = new List<UILineFlowLayoutChild>();
        mLineLayout.mStyle = LineFlowLayoutStyle.Vertical;
        for (int i = 0; i < textInfos.Count; i++)
        {
            UILabel txt;
            if (i > 0)
            {
                txt = NGUITools.AddChildNotLoseScale(mLineLayout.gameObject, TextInfoCell.gameObject).GetComponent<UILabel>();
            }
            else
			{
                txt = TextInfoCell;
            }

            txt.text = textInfos[i];
            mLineLayout.childrens.Add(new UILineFlowLayoutChild(txt.transform, false));
        }

        // The button row stays listed as a layout child even when it is hidden below.
        mLineLayout.childrens.Add(new UILineFlowLayoutChild(BtnLayout.transform, false));
        mLineLayout.mRefreshCount += 2;


        if (btns == null || btns.Count == 0)
        {
            GameObjectOperator.SetGameObjectUnActive(BtnLayout);
            return;
        }

        BtnLayout.childrens = new List<UILineFlowLayoutChild>();
        for (int i = 0; i < btns.Count; i++)
        {
            UIButtonDataMessage btn;
            if (i > 0)
            {
                btn = NGUITools.AddChildNotLoseScale(BtnLayout.gameObject, ButtonCell.gameObject).GetComponent<UIButtonDataMessage>();
            }
            else
            {
                // The template button is activated only when buttons exist.
                GameObjectOperator.SetGameObjectActive(ButtonCell);
                btn = ButtonCell;
            }

            btn.GetComponentInChildren<UILabel>().text = btns[i].BtnStr;
            // The callback travels as user_data and comes back as OnTipsClick's argument.
            btn.user_data = btns[i].ClickCallback;
            btn.target = gameObject;
            btn.functionName = "OnTipsClick";

            BtnLayout.childrens.Add(new UILineFlowLayoutChild(btn.transform, false));
        }

        BtnLayout.mRefreshCount++;
    }

    public void SetPos(GameObject go)
    {
        if (go == null)
        {
            return;
        }

        BoxCollider col = go.GetComponent<BoxCollider>();
        Bounds goCol;
        // Without a collider, a temporary one is added only to measure the target, then removed.
        if (col == null)
        {
            col = NGUITools.AddWidgetCollider(go);
            goCol = col.bounds;
            Destroy(col);
        }
        else
        {
            goCol = col.bounds;
        }

        float z = gameObject.transform.position.z;
        transform.position = col.bounds.center;

        // Gives the tooltip's own size; pushed 500 forward along z.
        var tempBox = NGUITools.AddWidgetCollider(gameObject);
        tempBox.isTrigger = false;
        tempBox.center += 500 * Vector3.forward;
        float x = gameObject.transform.position.x;
        float y = gameObject.transform.position.y;

        // Left-half targets get the tip to their right, others to their left by half-width plus
        // tip width; e.g. x -0.3 with extents 0.1 becomes -0.2.
        if (x < 0)
        {
            x += goCol.extents.x;
        }
        else
        {
            x = x - (goCol.extents.x) - tempBox.bounds.size.x;
        }

        // Below the center, the tip is raised by its own height.
        if (y < 0)
        {
            y += tempBox.bounds.size.y;
        }

        transform.position = new Vector3(x, y, z);

        Vector3 relatvePos = transform.localPosition;

        var bounds = NGUIMath.CalculateRelativeWidgetBounds(transform);

        Vector3 screen = GameObjectOperator.GetScreenSize();

        float halfRelativeX = screen.x / 2;

        // Keeps the tip inside half the screen width; with a 960 width, x 400 and width 200
        // becomes 280.
        if (relatvePos.x + bounds.size.x > halfRelativeX)
        {
            relatvePos.x = halfRelativeX - bounds.size.x;
        }
        else if (relatvePos.x < -halfRelativeX)
        {
            relatvePos.x = -halfRelativeX;
        }

        transform.localPosition = new Vector3(relatvePos.x, relatvePos.y, -50);
    }

    private void OnTipsClick(object obj)
    {
        if (obj != null)
        {
            TextTipsCallback callback = obj as TextTipsCallback;
            callback();
        }

        Destroy(gameObject);
    }

    private Vector3 lastScale = Vector3.zero;

    private void Update()
    {
        var bounds = NGUIMath.CalculateRelativeWidgetBounds(mLineLayout.transform);

        // Pads 20 per axis; content of 300x120 gives 320x140.
        BackGround.SetSize(new Vector3(bounds.size.x + 20, bounds.size.y + 20, 1));

        // lastScale starts at zero, so the first Update always positions the tip.
        if (lastScale != BackGround.transform.localScale)
        {
            SetPos(mClickGo);
            lastScale = BackGround.transform.localScale;
        }
    }
}
