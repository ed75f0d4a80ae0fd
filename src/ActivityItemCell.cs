/*
 * An NGUI list cell for one activity. It shows the activity's title, icon, status text and corner
 * badge. When triggered, it marks itself selected, sends functionName and an "OpenStatus" flag to
 * its receiver objects, and clears the highlight of every other cell under the same grandparent.
 * InitItem fills the display from mAc and mImgData, so both must be assigned before it runs.
 * Update then counts down mTimeStramp for timed activities and switches the cell to open once the
 * countdown reaches zero.
 */
using UnityEngine;

public class ActivityItemCell : MonoBehaviour
{
    public enum Trigger
    {
        /// <summary>
        /// Clicked with the mouse.
        /// </summary>

        OnClick,

        /// <summary>
        /// Mouse hover event.
        /// </summary>

        OnMouseOver,

        OnMouseOut,

        /// <summary>
        /// Mouse or touch-based press event.
        /// </summary>

        OnPress,

        /// <summary>
        /// Mouse or touch-based release event.
        /// </summary>

        OnRelease,
       
    }

    /// <summary>
    /// Send passes this object as the argument when it calls functionName on every object in
    /// user_data_recvs.
    /// </summary>
    public object user_data;
    public GameObject[] user_data_recvs;
    public string functionName;
    public Trigger trigger;
    public GameObject bActiveObj;
    public GameObject mCornerObj;
    public UILabel mTitle;
    public UILabel mDescLbl;
    
    public Activity mAc;
    public ItemCellImageData mImgData;
    /// <summary>
    /// True while this cell is the selected one; OnClick ignores clicks while it is set, and Set
    /// keeps bActiveObj's visibility in step with it.
    /// </summary>
    bool bActive = false;

    private void OnHover(bool isOver)
    {
        // Send fires only on entering when trigger is OnMouseOver, or only on leaving when it is
        // OnMouseOut.
        if ((isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut))
        {
            Send();
        }
    }

    private void OnPress(bool isPressed)
    {
        if ((isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease))
        {
            Send();
        }
    }
    void Start()
    {
        var uiDragObject = this.GetComponent<UIDragObject>();
        // Dragging the cell moves its parent instead of the cell itself.
        uiDragObject.target = this.transform.parent;
        // Activity 306 is flagged as running from the start, so Send reports true in "OpenStatus"
        // for it.
        if (mAc.ID == 306)
            isActivitying = true;
    }
    void OnClick()
    {
        // A cell that is already selected does not send again on a second click.
        if(bActive == true || trigger != Trigger.OnClick)
        {
            return;
        }
        bActive = true;
        Send();
	}

    /// <summary>
    /// Write-only switch: true selects and sends like a click but skips the trigger check; false
    /// clears the selection, open and running flags through Reset.
    /// </summary>
    public bool check { set {
            bActive = value;
            if (bActive)
            {
                if (mAc.ID == 306)
                    isActivitying = true;
                Send();
            }
            else
                Reset();
        } }

	void Reset(){
        // Clearing isOpen lets Update run the countdown again, and it reopens at once if
        // mTimeStramp is already at or below zero.
        isOpen = false;
        bActive = false;
        isActivitying = false;
        bActiveObj.SetActive(false);    
    }

    void Set(bool isActive)
    {
        bActive = isActive;
        bActiveObj.SetActive(isActive);
    }
    void Send()
    {
        // && binds tighter than ||, so this reads (bActive && !enabled) || inactive || no function
        // name; in these cases sibling cells are not cleared either.
        if (bActive && !enabled || !gameObject.activeSelf || string.IsNullOrEmpty(functionName)) return;
        if (user_data_recvs != null && user_data_recvs.Length>0)
        {
            // The highlight turns on only when there are receivers, but sibling cells are cleared
            // either way.
            Set(true);

            NGUITools.SendAll(user_data_recvs, functionName, user_data, SendMessageOptions.DontRequireReceiver);
            NGUITools.SendAll(user_data_recvs, "OpenStatus", isActivitying, SendMessageOptions.DontRequireReceiver);
        }
        // Searching from the grandparent visits every cell that shares it, this one included.
        var itemcells = transform.parent.parent.GetComponentsInChildren<ActivityItemCell>();
        for (int i = 0; i < itemcells.Length; i++)
        {
            if (itemcells[i] != this)
            {
                itemcells[i].Set(false);
            }
            else
            {
                // Only IDs 102 and 104 publish their activity to ActivityManager.ActivityData;
                // selecting any other cell sets it to null.
                if (itemcells[i].mAc.ID == 102)
                {
                    ActivityManager.ActivityData = itemcells[i].mAc;
                }
                else if (itemcells[i].mAc.ID == 104)
                {
                    ActivityManager.ActivityData = itemcells[i].mAc;
                }
                else
                {
                    //禁用activity data
                    ActivityManager.ActivityData = null;
                }
            }
        }
    }
    public void InitItem()
    {
        mCornerObj.SetActive(false);
        mImgData.SetImageData(mAc.icon);
        this.mTitle.text = mAc.Name;
        // IDs 502 and 503 skip the level and open-type checks below; their text and badge depend
        // only on HasRunActivity.
        if(mAc.ID == 502 || mAc.ID == 503)
        {
            if(Client.ActivityMgr.HasRunActivity(mAc.ID))
            {
                this.isActivitying = true;
                mDescLbl.text = CDataMgr.GetText(30061);
                SetCornerState(true);
            }
            else
            {
                this.isActivitying = false;
                mDescLbl.text = CDataMgr.GetText(40314);
                SetCornerState(false);
            }
            return;
        }

        //设置活动目前是否开启
        if (mAc.EOpenType != Activity.EActivityOpenType.ExpectToOpen)
        {
            // Players below mAc.Lv see the level text and no badge, since mCornerObj was already
            // hidden above.
            if (Client.ClientRole.level < mAc.Lv)
            {
                mDescLbl.text = string.Format(CDataMgr.GetText(30060), mAc.Lv);
                return;
            }
            if (mAc.EOpenType == Activity.EActivityOpenType.WholeDayOpen)
            {
                this.AddCornerFlag(true);
                mDescLbl.text = CDataMgr.GetText(30061);
            }
            else if (mAc.EOpenType == Activity.EActivityOpenType.SpecificDayOpen)
            {
                // For 204 and 106, the badge depends on whether the activity has run; if it has
                // not, AddCornerFlag(false, false) hides the badge.
                if (mAc.ID == 204 || mAc.ID == 106)
                {
                    if (Client.ActivityMgr.HasRunActivity(mAc.ID))
                    {
                        this.AddCornerFlag(true);
                        mDescLbl.text = CDataMgr.GetText(30061);
                    }
                    else
                    {
                        mDescLbl.text = CDataMgr.GetText(40314);
                        this.AddCornerFlag(false, false);
                    }
                }
                else
                {
                    mDescLbl.text = CDataMgr.GetText(30061);
                    this.AddCornerFlag(true);
                }

            }
            else
            {
                // Other open types, SpecificTimeOpen included, show open text here, and Update
                // replaces it with the countdown while time remains.
                mDescLbl.text = CDataMgr.GetText(30061);
                this.AddCornerFlag(true);
            }
            
        }
        else
        {
            mDescLbl.text = CDataMgr.GetText(46205);
            return;
        }
    }   

    //添加一个开启表示
    void AddCornerFlag(bool isOpening,bool cornerObjShow = true)
    {
        // InitItem has already set the flag and badge for 502 and 503, so they are left alone
        // here.
        if(mAc.ID == 502 || mAc.ID == 503)
        {
            return;
        }
        this.isActivitying = isOpening;
        if(!cornerObjShow)
        {
            mCornerObj.SetActive(false);
            return;
        }
        if (isOpening)
        {
            // Even when open, the badge shows only if ActivityHelper.isShowActivity allows this
            // ID.
            bool show = ActivityHelper.isShowActivity(mAc.ID);
            SetCornerState(show);
        }
        else
        {
            //关闭角标
            mCornerObj.SetActive(false);
        }
    }

    void SetCornerState(bool isOpening)
    {
        if (isOpening)
        {
            GameObjectOperator.SetGameObjectActive(mCornerObj);
        }
        else
        {
            GameObjectOperator.SetGameObjectUnActive(mCornerObj);
        }
    }

    private bool isOpen = false;
    private bool isActivitying = false;
    void Update()
    {
        if (Client.ClientRole.level >= mAc.Lv)
        {
            if (mAc.EOpenType == Activity.EActivityOpenType.SpecificTimeOpen && isOpen == false)
            {
                // Time left is reduced by frame time; reaching zero opens the cell once, and
                // isOpen stops further ticking.
                mTimeStramp -= Time.deltaTime;
                if (mTimeStramp <= 0)
                {
                    isOpen = true;
                    mDescLbl.text = CDataMgr.GetText(30061);
                    NGUITools.SendAll(user_data_recvs, "OpenStatus", isOpen, SendMessageOptions.DontRequireReceiver);
                    this.AddCornerFlag(true);
                }
                else
                {
                    // For example, 5400 seconds gives hour 1 and shows hours; 1500 gives hour 0
                    // and minitue 25 and shows minutes.
                    int hour = (int)(mTimeStramp / 3600);
                    int minitue = (int)(mTimeStramp / 60) % 60;
                    string text = string.Empty;
                    if (hour > 0)
                    {
                        text = hour + CDataMgr.GetText(9025) + CDataMgr.GetText(30059);
                    }
                    else
                    {
                        text = minitue + CDataMgr.GetText(9026) + CDataMgr.GetText(30059);
                    }
                    mDescLbl.text = text;
                }
                
            }

        }
    }
    /// <summary>
    /// Seconds left before a SpecificTimeOpen activity opens. It is hidden from the inspector and
    /// counted down by Update.
    /// </summary>
    [HideInInspector]
    public double mTimeStramp = 0;
}
