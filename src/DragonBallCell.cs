/*
 * A Unity component for one node of a dragon progression map. It reads the node's size, position,
 * dot id and four colours from a table row, and shows the node white when locked, in its colours
 * when reached, and animated when it is the next node to open. The next node gets a pulsing scale,
 * rotation and colour tweens, and Update copies the tween colours into BallColor each frame.
 * BallColor's setter pushes them into the two two-colour sprites. Clicking a reachable node opens
 * a tip with the bonus for the player's occupation, and the next node's tip adds a button that
 * sends an open request.
 */
using UnityEngine;
using System.Collections.Generic;

public class DragonBallCell : MonoBehaviour {
    public UISprite2color ChangeColorDown;
    public UISprite2color ChangeColorUp;
    public CircleRotation Rotation;
    private TweenScale ScaleTween;
    /// <summary>
    /// Indexes 0 and 1 feed the lower sprite's top and bottom, and 2 and 3 feed the upper sprite's
    /// top and bottom.
    /// </summary>
    private Color[] mBallColor = { Color.white, Color.white, Color.white, Color.white };
    public int mDrgonDotId = -1; //DotId，及服务端CurDotId
    /// <summary>
    /// SetColorTweensToColor reads BallColor at the same indexes, so BallColor needs at least as
    /// many entries as this array.
    /// </summary>
    public TweenColor[] ColorTweens = new TweenColor[WDB_Dragon.SizeColour.Length];
    public int DragonRowId = -1;


    private Color[] mWhiteColors = { Color.white, Color.white, Color.white, Color.white };

    public Color[] BallColor
    {
        get
        {
            return mBallColor;
        }
        set
        {
            // This compares references only, so changing the current array in place would not
            // refresh the sprites. SetDragonBallColor and Update build a new array each time.
            if (value != mBallColor)
            {
                mBallColor = value; SetBallColor();
            }
        }
    }

    void SetBallColor()
    {
        ChangeColorDown.UpColor = BallColor[0];
        ChangeColorDown.DownColor = BallColor[1];

        ChangeColorUp.UpColor = BallColor[2];
        ChangeColorUp.DownColor = BallColor[3];
    }


    public void SetDragonCellInfo(int drgonRowId)
    {
        DragonRowId = drgonRowId;

        int Size = (int)CDataMgr.Dragon.GetDataByNumber(drgonRowId, WDB_Dragon.Size);
        // Size is stored in tenths, so a value of 12 gives a scale of 1.2.
        transform.localScale = new Vector3(Size / 10.0f, Size / 10.0f, 1);

        mDrgonDotId = (int)CDataMgr.Dragon.GetDataByNumber(drgonRowId, WDB_Dragon.Id);
        // Nodes up to and including the next one show their colours. For example, with
        // CurDragonDotId 4, dots up to 5 are coloured and dots from 6 are white.
        if (mDrgonDotId <= Client.DragonMgr.CurDragonDotId + 1)
        {
            SetDragonBallColor(drgonRowId);
        }
        else
        {
            BallColor = mWhiteColors;
        } 

        int Xsitz = (int)CDataMgr.Dragon.GetDataByNumber(drgonRowId, WDB_Dragon.Xsitz);
        int Ysitz = (int)CDataMgr.Dragon.GetDataByNumber(drgonRowId, WDB_Dragon.Ysitz);
        transform.localPosition = new Vector3(Xsitz, Ysitz, 0);

        if(Client.DragonMgr.CurDragonDotId + 1 != mDrgonDotId)
        {
            SetColorTweensState(false);
            // ScaleTween is created in OnEnable, so that must have run before this call.
            ScaleTween.enabled = false;
            Rotation.bPlay = false;
        }
        else
        {
            // The tween endpoints are set before the tweens are enabled, so they run from white to
            // the ball colours.
            SetColorTweensToColor();
            Rotation.bPlay = true;
            SetColorTweensState(true);
            // With Size 10 the scale becomes 1.1, and the tween then ping-pongs up to 1.3 over 3
            // seconds.
            transform.localScale = transform.localScale + new Vector3(0.1f, 0.1f, 0.0f);
            ScaleTween.enabled = true;
            ScaleTween = TweenScale.Begin(gameObject, 3f, transform.localScale + new Vector3(0.2f, 0.2f, 0.0f));
            ScaleTween.style = UITweener.Style.PingPongLoop;
        }
    }

    public void SetDragonBallColor(int dragonId)
    {
        Color[] newColor = new Color[WDB_Dragon.SizeColour.Length];
        for (int i = 0; i < WDB_Dragon.SizeColour.Length; i++)
        {
            newColor[i] = ColorOperation.GetColorFromStr((string)CDataMgr.Dragon.GetDataByNumber(dragonId, WDB_Dragon.SizeColour[i]), 1f);
        }

        BallColor = newColor;
    }

    void  SetColorTweensState(bool IsEnabled)
    {
        for(int i = 0; i < ColorTweens.Length; ++i)
        {
            // Each slot keeps its own tween; duration and style are set before the enabled flag.
            ColorTweens[i].duration = 3f;
            ColorTweens[i].style = UITweener.Style.PingPongLoop;
            ColorTweens[i].enabled = IsEnabled;
        }
    }
    void SetColorTweensToColor()
    {
        for (int i = 0; i < ColorTweens.Length; ++i)
        {
            ColorTweens[i].from = Color.white;
            ColorTweens[i].to = BallColor[i];
        }
    }

    void OnClick()
    {
        if (mDrgonDotId == -1)
        {
            return;
        }

        // Locked nodes ignore clicks.
        if (mDrgonDotId > Client.DragonMgr.CurDragonDotId + 1)
        {
            return;
        }

        int occupation = Client.ClientRole.occupation;
        // The occupation picks a row of EffectAndNum. Column 0 holds the effect attribute id and
        // column 1 its value, both looked up by dot id.
        int publicEffectAttrId = (int)CDataMgr.Dragon.GetData(mDrgonDotId, WDB_Dragon.EffectAndNum[occupation, 0]);
        int effectValue = (int)CDataMgr.Dragon.GetData(mDrgonDotId, WDB_Dragon.EffectAndNum[occupation, 1]);
        string msg = CDataMgr.GetPublicEffectString(publicEffectAttrId) + ColorOperation.MakeGreenColor("  +" + effectValue);
        List<string> msgList = new List<string>() { msg };

        if (mDrgonDotId == Client.DragonMgr.CurDragonDotId + 1)
        {
            List<TextTipButton> buttonList = new List<TextTipButton>();
            buttonList.Add(new TextTipButton(CDataMgr.GetText(10635), TextCallBack));

            Client.DoOpenTextTips(msgList, buttonList, this.gameObject);
        }
        else
        {
            Client.DoOpenTextTips(msgList, null, this.gameObject);
        }
    }

    void TextCallBack()
    {
        Client.DragonMgr.SendDragonOpen();
    }


    void OnEnable()
    {
        SetBallColor();

        if(ColorTweens != null && Rotation != null)
        {
            SetColorTweensState(false);
            Rotation.bPlay = false;
        }

        // The TweenScale is added here if it is missing and then disabled, so only the next node's
        // setup turns it on.
        ScaleTween = GameObjectOperator.GetOrAddComponent<TweenScale>(gameObject);
        ScaleTween.enabled = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Only the animated next node copies its tween colours, so other nodes keep the colours
        // set in SetDragonCellInfo.
        if (mDrgonDotId != Client.DragonMgr.CurDragonDotId + 1)
        {
            return;
        }

        Color[] curColor = new Color[ColorTweens.Length];
        for (int i = 0; i < ColorTweens.Length; ++i)
        {
             curColor[i] = ColorTweens[i].CruColor;
        }
        BallColor = curColor;
    }



}
