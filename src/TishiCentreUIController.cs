/*
 * Shows centred tip messages in two ways. In the plain mode a single label is set, faded in and
 * out by a UIFade, and the object reports completion and destroys itself when done. In roll mode
 * (useforRoll) texts are queued in two parallel lists, of text and of a system flag. LateUpdate
 * hands them to two linked labels that scroll right to left by TweenTransform, and it hides the
 * box once the queue is empty and both labels are free. RollText feeds the queue and makes the box
 * visible so that LateUpdate runs.
 */
using System.Collections.Generic;
using UnityEngine;

    public class TishiCentreUIController : MonoBehaviour
    {
        public UILabel tips;
        public UISprite bg;
        private bool disappear = false;

        public GameObject[] m_PrettyWidget;

        public GameObject PositionGo;

        public bool useforRoll = false;
        private int mStartPosX;
        private int mEndPosX;
        private int mPanelWidth;
        private bool mTiShiShowing;
        private float mTiShiHideCount;
        public UILabel labelA;
        public UILabel labelB;
        private cRollTiShi[] mTiShiList;
        private float mStartY;
        private int nowText = -1;
        /// <summary>
        /// mMsgList and mMsgFlagList are always inserted and removed together, so index 0 of each
        /// describes the same message.
        /// </summary>
        private List<string> mMsgList = new List<string>();
        private List<bool> mMsgFlagList = new List<bool>();

        public int Rollspeed = 160; 
        /// <summary>
        /// mMinJianGe is the smallest gap in pixels kept between the end of one rolling label and
        /// the start of the next.
        /// </summary>
        private int mMinJianGe = 200;
        private float mOffsetZ = 24f;

		public int MsgListCountMax = 10;

		public static readonly float displayTimeMax = 2f;

        public float TimeToThiShiHide = 0.4f;

        public void SetText(int text_id, string text, int color)
        {
            SetText(text_id, text, color, false);
        }
        
        public void SetTextDisplayForEver(int text_id, string text, int color = 0)
        {
            // The colour is kept only when the same id is shown again while a fading display is
            // active; the text is always replaced.
            if (nowText != text_id || !disappear)
            {
                tips.color = ChatRule.BaseColor[color];
            }
            tips.text = text;
        }

        public void SetText(int text_id, string text, int color, bool makeboxpretty)        
        {
            nowText = text_id;
            tips.color = ChatRule.BaseColor[color];
            tips.text = text;
            disappear = true;

            MakeBoxPretty(makeboxpretty);

            UIFade fade = base.gameObject.GetComponent<UIFade>();
            fade.ShowUI();
        }

        /// <summary>
        /// Like SetText, but overrides the UIFade in, keep and out times before showing.
        /// </summary>
        public void SetTextWithTime(int text_id, string text, int color, float inTime, float keptTime, float outTime)
        {
            nowText = text_id;
            tips.color = ChatRule.BaseColor[color];
            tips.text = text;
            disappear = true;

            MakeBoxPretty(false);

            UIFade fade = base.GetComponent<UIFade>();
            fade.m_FadeInInterval = inTime;
            fade.m_FadeOutInterval = outTime;
            fade.m_KeepVisableInterval = keptTime;
            
            fade.ShowUI();
        }

        

        /// <summary>
        /// Reports the finished tip with the last id set, then destroys the whole tip object.
        /// </summary>
        public void DisplayEnd()
        {
            Client.DoGameTishiFinish(1, nowText);
            
            Destroy(base.gameObject);            
        }

        void TweenColorEnd()
        {
            Client.DoGameTishiFinish(1, nowText);
            Destroy(base.gameObject);
        }

        /// <summary>
        /// Sets the alpha to sa at once, then tweens it to ea over 0.2 seconds; the tween is
        /// returned so the caller can attach to it.
        /// </summary>
        TweenColor StartTipsAlpha(float sa, float ea)
        {
            Color startColor = tips.color;
            startColor.a = sa;
            tips.color = startColor;

            Color endColor = tips.color;
            endColor.a = ea;
            return TweenColor.Begin(tips.gameObject, 0.2f, endColor);
        }

        void StartBgAlpha(float sa, float ea)
        {
            Color startColor = bg.color;
            startColor.a = sa;
            bg.color = startColor;
            
            Color endColor = bg.color;
            endColor.a = ea;
            TweenColor.Begin(bg.gameObject, 0.2f, endColor);
        }

        void MakeBoxPretty(bool isShow)
        {
            foreach (GameObject obj in m_PrettyWidget)
            {
                obj.SetActive(isShow);
            }
            
            // The tween is reset when shown, so the box animation replays from its start each time
            // instead of resuming.
            TweenTransform tween = GameObjectOperator.GetOnlyCompnentInChildren<TweenTransform>(base.gameObject);
            tween.enabled = isShow;
            if (isShow)
                tween.Reset();
        }

        public int StartPosX
        {
            get { return mStartPosX; }
        }

        void Awake()
        {
            if (useforRoll)
            {
                // The panel width is taken from the background's x scale; for example, 800 gives a
                // start x of 400 (right edge) and an end x of -400 (left edge).
                mPanelWidth = (int)(bg.transform.localScale.x);
                mStartPosX = mPanelWidth / 2;
                mEndPosX = -mPanelWidth / 2;

                mTiShiList = new cRollTiShi[2];
                mTiShiList[0] = new cRollTiShi(labelA, new Vector3(mStartPosX, 0f, 0f));
                mTiShiList[1] = new cRollTiShi(labelB, new Vector3(mStartPosX, 0f, 0f));
                // Each label knows the other one, so a new message can be spaced behind the one
                // still rolling.
                mTiShiList[0].mAnother = mTiShiList[1];
                mTiShiList[1].mAnother = mTiShiList[0];

                // Roll boxes start pushed forward by mOffsetZ; SetNewTiShi later moves them to
                // -mOffsetZ for system messages.
                gameObject.transform.localPosition = Vector3.forward * mOffsetZ;
            }
        }

        void pushTextFront(string text)
        {
            // Front insertions ignore MsgListCountMax, so these messages are never dropped and
            // jump the queue.
            mMsgList.Insert(0, text);
            mMsgFlagList.Insert(0, true);
        }

        void pushTextBack(string text)
        {
			// When the queue is full the new text is dropped; with the default limit of 10, an
			// 11th queued message is lost.
			if(mMsgList.Count >= MsgListCountMax)
			{
				return ;
			}

            mMsgList.Add(text);
            mMsgFlagList.Add(false);
        }

        public void RollText(int text_id, string text, int color, bool makeboxpretty)
        {   
            // The single-message label is hidden in roll mode, so only the two rolling labels
            // show.
            if (tips.enabled)
                tips.enabled = false;
            
            if(text == string.Empty) 
                return;

            // Text id 2130 is queued at the front with the system flag; every other id goes to the
            // back as a normal message.
            if(text_id == 2130)
                pushTextFront(text);
            else
                pushTextBack(text);

            // A hidden box gets no LateUpdate, so it is made visible here to roll the queue.
            if (!mTiShiShowing)
                setvisible(true);
            
            return;
        }

        void resetDisableLabels()
        {
            foreach (cRollTiShi tishi in mTiShiList)
            {
                // A label whose TweenTransform has been disabled is sent back to the start x and
                // marked free, so it can take the next message.
                if (!tishi.mLabelTransCom.enabled )
                    tishi.reset(new Vector3(mStartPosX, 0f, 0f));
            }
        }

        void setvisible(bool ifvis)
        {
            mTiShiShowing = ifvis;
            gameObject.SetActive(ifvis);
        }

        void LateUpdate()
        {
            // The current y is saved every frame, before the mode check, so SetNewTiShi can change
            // only z without moving the box vertically.
            mStartY = gameObject.transform.localPosition.y;
            if (!useforRoll)
                return;

            // The queue is checked only every tenth frame, to space out the start of messages.
            if (Time.frameCount % 10 == 0)
            {
                resetDisableLabels();
                if (mMsgList.Count == 0)
                {
                    if (!mTiShiShowing) return;

                    if (mTiShiList[0].mFree && mTiShiList[1].mFree)
                    {
                        // Since this runs every tenth frame, deltaTime times 10 estimates the time
                        // since the last check; at 60 fps that adds about 0.167, so 0.4 is passed
                        // on the third idle check, about half a second.
                        mTiShiHideCount += Time.deltaTime * 10f;
                        if (mTiShiHideCount >= TimeToThiShiHide)
                        {
                            mTiShiHideCount = 0;
                            setvisible(false);
                        }
                    }
                    else
                        mTiShiHideCount = 0;

                    return;
                }
				if(!mTiShiShowing)
				{
					setvisible(true);
				}

                // With both labels free the first one always takes the message; otherwise a free
                // label starts only once the other has moved far enough left.
                if (mTiShiList[0].mFree && mTiShiList[1].mFree)
                    SetNewTiShi(mTiShiList[0]);
                else
                {
                    foreach (cRollTiShi tishi in mTiShiList)
                    {
                        if (tishi.mFree)
                        {
                            // For example, with a start x of 400, the other label at x = -100 and
                            // 250 wide gives -100 + 250 + 200 = 350, which is below 400, so the
                            // free label starts.
                            if (tishi.mAnother.mLabel.transform.localPosition.x + tishi.mAnother.mLabelWidth + mMinJianGe < mStartPosX)
                            {
                                SetNewTiShi(tishi);
                                break;
                            }
                        }
                    }
                }

            }
			
        }

        public void SetNewTiShi(cRollTiShi target)
        {
            target.mLabel.text = mMsgList[0];
            target.mSysMsg = mMsgFlagList[0];

            // System messages use colour 2 and pull the box back to -mOffsetZ; normal messages use
            // colour 1 and push it forward to +mOffsetZ only while the other label is not showing
            // a system message.
            if (target.mSysMsg)
            {
                target.mLabel.color = ChatRule.BaseColor[2];
                gameObject.transform.localPosition = new Vector3(0, mStartY, -mOffsetZ);
            }
            else
            {
                target.mLabel.color = ChatRule.BaseColor[1];
                if (!target.mAnother.mSysMsg)
                {
                    if (mMsgFlagList.Count == 0 || !mMsgFlagList[0])
                    {
                        gameObject.transform.localPosition = new Vector3(0, mStartY, mOffsetZ);
                    }
                }
            }
            target.mLabelTransCom.enabled = true;
            target.mFree = false;
            // The target x is the label's full width beyond the left edge, so the text scrolls
            // fully out of view.
            target.mLabelTransCom.to.transform.localPosition = new Vector3(0 - target.mLabelWidth + mEndPosX, 0f, -1f);
            // Duration is distance divided by speed, so every message moves at Rollspeed pixels
            // per second; for example, from 400 to -300 - 400 = -700 gives 1100 / 160 = 6.875
            // seconds.
            target.mLabelTransCom.duration = (target.mLabelTransCom.from.transform.localPosition.x - target.mLabelTransCom.to.transform.localPosition.x) / Rollspeed;

            // The message is taken off both lists only after its flag has been read above.
            mMsgList.RemoveAt(0);
            mMsgFlagList.RemoveAt(0);
        }
    }

/// <summary>
/// One rolling label with its move tween, whether it is free, whether it shows a system message,
/// and the partner label it alternates with.
/// </summary>
public class cRollTiShi
{
    public UILabel mLabel;
    public bool mFree;
    public bool mSysMsg;
    public TweenTransform mLabelTransCom;
    public cRollTiShi mAnother;

    public cRollTiShi(UILabel label, Vector3 startpos)
    {
        mFree = true;
        mLabel = label;
        if (mLabel != null)
        {
            mLabelTransCom = mLabel.GetComponent<TweenTransform>();
            mLabelTransCom.enabled = false;
            mLabel.transform.localPosition = startpos;
            // The tween's start point is placed at the start x with z -1, matching the z of the
            // end point set in SetNewTiShi.
            mLabelTransCom.from.transform.localPosition = new Vector3(startpos.x, 0f, -1f);
        }
    }

    public int mLabelWidth
    {
        // The relative width is truncated to an int before it is multiplied by the font size, so a
        // fractional width is rounded down first.
        get { return ((int)mLabel.relativeSize.x) * mLabel.FontSize; }
    }

    public void reset(Vector3 pos)
    {

        mLabel.text = string.Empty;
        mSysMsg = false;
        mFree = true;
        // The tween is reset and the label moved back, so the next message starts again from the
        // right edge.
        mLabelTransCom.Reset();
        mLabel.transform.localPosition = pos;
    }
}

    /// <summary>
    /// Pairs a button's caption with the callback to run when it is clicked.
    /// </summary>
    public class TextTipButton
    {
        public string BtnStr;
        public TextTipsCallback ClickCallback;

        public TextTipButton(string btnStr, TextTipsCallback cb)
        {
            BtnStr = btnStr;
            ClickCallback = cb;
        }
    }
