/*
 * Spawns floating text labels from a prefab under a parent, then makes each one rise, fade out and
 * destroy itself. The static Add and WorldPosAdd methods create the prefab, set its scale,
 * position, label text and colour, then pass the colour to the TextTip component and call
 * BeginTween. BeginTween starts a move and a colour tween, both two seconds long, and the move
 * tween calls OnFinished, which destroys the object.
 */
using UnityEngine;

public class TextTip : MonoBehaviour {
    /// <summary>
    /// End colour for the fade tween; it is only written through the color setter.
    /// </summary>
    private Color mTextColor = new Color();
    public Color color
    {
        set
        {
            // Alpha is forced to 0 so the tween target is a transparent copy of the label colour,
            // which fades the label out.
            mTextColor.a = 0f;
            mTextColor.r = value.r;
            mTextColor.g = value.g;
            mTextColor.b = value.b;
        }
    }

    public void BeginTween()
    {
        if( this == null || gameObject == null) { return; }

        var v3 = gameObject.transform.localPosition ;
        // The target is 100 local units up; for example, y 0 rises to y 100 over two seconds.
        v3.y += 100;
        TweenPosition tp = TweenPosition.Begin(gameObject, 2f, v3);
        
        if (tp != null)
        {
            tp.eventReceiver = gameObject;
            // The move tween calls this method name on the object when it ends, so renaming
            // OnFinished would stop the cleanup.
            tp.callWhenFinished = "OnFinished";

            // This has the same duration as the move, so the fade is complete when OnFinished
            // destroys the object.
            TweenColor tpcolor =  TweenColor.Begin(gameObject, 2f, mTextColor);
       
        }
    }

    void OnFinished()
    {
        GameObject.Destroy(gameObject);
    }

    void OnDisable()
    {
        // Disabling the object also destroys it, so a tip does not survive being hidden.
        GameObject.Destroy(gameObject);
    }

    public static void SimpleAdd(GameObject parent, int id)
    {
        Add("Prefab/UI/TextTip",  parent, CDataMgr.GetText(id), Color.green,
            new Vector3(0,0,-1));
    }

    public static void SimpleAdd(GameObject parent, int id , Color color)
    {
        Add("Prefab/UI/TextTip", parent, CDataMgr.GetText(id), color,
            new Vector3(0, 0, -1));
    }

    public static void SimpleAdd(GameObject parent, string text, Color color)
    {
        Add("Prefab/UI/TextTip", parent, text, color,
            new Vector3(0, 0, -1));
    }
    
    public static void WorldAdd(string text, Vector3 worldPos, GameObject parent)
    {
        WorldPosAdd("Prefab/UI/TextTip", worldPos, parent, text, CItemData.GreenColor,
            new Vector3(0, 0, -1));
    }

    private static void       WorldPosAdd( string strPrefab, Vector3 worldPos, GameObject parent, string text, Color color, Vector3 localOffset)
    {
        GameObject go = NGUITools.AddChild(parent, Resources.Load(strPrefab) as GameObject);

        Vector3 scale = go.transform.localScale;
        // Scale 20 on x and y sets the label's display size, while z keeps the prefab's value.
        scale.x = scale.y=20;
        go.transform.localScale = scale;
        // The world position is set first, and the offset is then added in the parent's local
        // space.
        go.transform.position= worldPos;
        go.transform.localPosition += localOffset;
        UILabel label = go.GetComponent<UILabel>();
        label.text = text;

        TextTip tt = go.GetComponent<TextTip>();
        tt.color = color;
        label.color = color;
        tt.BeginTween();
    }

    public static void Add(string strPrefab, GameObject parent, string text, Color color, Vector3 offset = default(Vector3))
    {
        GameObject go = NGUITools.AddChild(parent, Resources.Load(strPrefab) as GameObject);

        Vector3 scale = go.transform.localScale;
        scale.x = scale.y = 20;
        go.transform.localScale = scale;
        
        go.transform.localPosition += offset;
        UILabel label = go.GetComponent<UILabel>();
        label.text = text;

        TextTip tt = go.GetComponent<TextTip>();
        // The setter must run before BeginTween, because the colour tween reads mTextColor.
        tt.color = color;
        label.color = color;
        tt.BeginTween();
    }

    public static void Add(string strPrefab, GameObject parent, string text, Color color, Vector3 offset,int fontSize)
    {
        GameObject go = NGUITools.AddChild(parent, Resources.Load(strPrefab) as GameObject);

        Vector3 scale = go.transform.localScale;
        // fontSize becomes the x and y scale in place of the fixed 20 used by the other overload.
        scale.x = scale.y = fontSize;
        go.transform.localScale = scale;

        go.transform.localPosition += offset;
        UILabel label = go.GetComponent<UILabel>();
        label.text = text;

        TextTip tt = go.GetComponent<TextTip>();
        tt.color = color;
        label.color = color;
        tt.BeginTween();
    }
}
