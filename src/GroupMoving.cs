/*
 * Scrolls three image objects upward as one slot-machine reel and brings it to rest with a chosen
 * cell in the middle. Update first runs UpdateState, which ramps mSpeed through AddSpeed, Loop,
 * DecSpeed and End, and then UpdateSprites, which moves all three images by mSpeed times the frame
 * time. Whichever image passes the top is moved below the bottom one and given a fresh random
 * cell. Once the speed is down to LimitEnd, the next recycled image takes the mTargetSpriteId
 * cell, and the reel stops when that image reaches the centre. InitSpriteCell and
 * InitGroupPosition must run before the first roll; if StopTargetUISprite is never called, the
 * target key stays 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroupMoving : MonoBehaviour {
    public float R = 12, H = 182, MaxSpeed = 500; 
    /// <summary>
    /// Kept in top-to-bottom order: index 0 is the highest image and index 2 the lowest, and
    /// UpdateSprites rotates the array each time it recycles an image.
    /// </summary>
    public GameObject[] mImages = new GameObject[3];
    public GameObject Notice;
    public AudioClip StopSound;
    /// <summary>
    /// Speed floor that DecSpeed clamps to, and also the speed at or below which a recycled image
    /// is chosen as the stop target.
    /// </summary>
    public float LimitEnd;
    /// <summary>
    /// Gap between adjacent images, set by InitGroupPosition; the recycle step also uses it, so it
    /// is 0 until that method has run.
    /// </summary>
    private float t;
    /// <summary>
    /// These amounts are added or subtracted once per frame and are not scaled by Time.deltaTime,
    /// so the ramp lasts a fixed number of frames.
    /// </summary>
    public float ASpeed, DesSpeed;

    private int mTargetSpriteId;

    /// <summary>
    /// Keys 0 to 11 are filled by InitSpriteCell and read by RandomSpriteCell.
    /// </summary>
    private Dictionary<int, KeyValuePair<int, string>> mSpriteCells = new Dictionary<int, KeyValuePair<int, string>>(); //key: int, value < luckyVal, spriteName >

    public bool MessageFlag = true;  //魔塔接口还是老虎机接口

    public enum State
    {
        Stop, AddSpeed, Loop,
        DecSpeed, End
    };
    /// <summary>
    /// Starts as Stop, the enum's first value, so BeginRoll is accepted right away.
    /// </summary>
    private State mState;
    private float mSpeed;
    /// <summary>
    /// Image chosen to carry the final cell; it stays null until the speed reaches LimitEnd and an
    /// image recycles, and it is cleared on stop.
    /// </summary>
    private GameObject mEndTarget;

    public float RollSpeed
    {
        get { return mSpeed; }
    }

    public State RollState
    {
        get
        {
            return mState;
        }
    }

    /// <summary>
    /// Call once per instance, because Dictionary.Add throws on a duplicate key. Keys 0 to 2 get
    /// the first sprite name, 3 to 5 the second, 6 to 8 the third and 9 to 11 the fourth. Each key
    /// is paired with the Count value of the TigerMachine row of the same index, and then every
    /// image is given a random cell.
    /// </summary>
    public void InitSpriteCell()
    {
        string[] starSpriteNames = { "starstone_big", "moneypocket_big", "bluediamond_big", "credit_big_n" };

        for (int i = 0; i < 12; ++i)
        {
            int luckyVal = GetLuckyItemCount(i);

            string szIdx = null;
            if( i >= 0 && i < 3)
            {
                szIdx = starSpriteNames[0];
            }else if( i >= 3 && i < 6 )
            {
                szIdx = starSpriteNames[1];
            }else if( i >= 6 && i < 9 )
            {
                szIdx = starSpriteNames[2];
            }
            else
            {
                szIdx = starSpriteNames[3];
            }

            KeyValuePair< int, string> cell = new KeyValuePair<int,string>(luckyVal, szIdx);

            mSpriteCells.Add(i, cell);
        }

        for (int idx = 0; idx < 3; ++idx)
        {
            mImages[idx] = this.RandomSpriteCell(mImages[idx], -1);
        }
    }

    /// <summary>
    /// Sets the middle image to the cell with key slot right away, without waiting for a roll.
    /// </summary>
    void ReferenceSlotCount( int slot )
    {
        mImages[1] = this.RandomSpriteCell(mImages[1], slot );
    }

    /// <summary>
    /// GetFieldByName supplies the column index of the Count field, and row idx is then read at
    /// that column.
    /// </summary>
    int GetLuckyItemCount( int idx )
    {
        int colIndex = 0;
        WDBData mTigerWDB = CDataMgr.TigerMachine;
        if (mTigerWDB != null)
        {
            mTigerWDB.GetFieldByName("Count", out colIndex);
        }

        // When TigerMachine is null the count falls back to 0.
        return mTigerWDB != null ? mTigerWDB.GetDataByNumber<int>(idx, colIndex) : 0;
    }

    /// <summary>
    /// With the defaults H 182 and R 12, t is (182 - 48) / 3 ≈ 44.67 and the spacing len is ≈
    /// 68.67. This puts image 0 at y ≈ 68.67, image 1 at y 0 (the centre) and image 2 at y ≈
    /// -68.67.
    /// </summary>
    public void InitGroupPosition()
    {
        t = (H - 4 * R) / 3;
        float len = 2 * R + t;

        Vector3 pos = mImages[0].transform.localPosition;
        pos.y = 2 * R + t;
        mImages[0].transform.localPosition = pos;

        for (int i = 1; i < 3; ++i)
        {
            Vector3 p = mImages[i].transform.localPosition;
            p.y = mImages[i - 1].transform.localPosition.y - len;

            mImages[i].transform.localPosition = p;
        }
    }

    /// <summary>
    /// The speed is updated before the images are moved, so this frame's movement already uses the
    /// new speed.
    /// </summary>
    void Update()
    {
        UpdateState();
        UpdateSprites();
    }

    void UpdateSprites()
    {
        // Nothing moves while stopped, so mImages stays in the layout set when the last roll
        // ended.
        if (mState != State.Stop)
        {
            for (int i = 0; i < 3; ++i)
            {
                Vector3 pos = mImages[i].transform.localPosition;
                pos.y += mSpeed * Time.deltaTime;
                mImages[i].transform.localPosition = pos;
            }

            // During End the speed is held at LimitEnd until the end target reaches the centre.
            if (mState == State.End)
            {
                // The centre slot is at y 0. The test uses >= because each frame's step can jump
                // past 0.
                if (mEndTarget != null)
                    if (mEndTarget.transform.localPosition.y >= 0)
                    {
                        mSpeed = 0;
                        mState = State.Stop;
                        mEndTarget = null;

                        //位置矫正
                        InitGroupPosition();

                        // After the snap, whichever object now sits at index 1 is at y 0, so it is
                        // set to the target cell again.
                        mImages[1] = this.RandomSpriteCell(mImages[1], mTargetSpriteId); //强制

                        // BeginRoll sets MessageFlag to true on each roll. When it is true, Notice
                        // gets a RollStop message, and having no receiver is allowed; otherwise
                        // Client.DoTigerStopRoll is called.
                        if (MessageFlag)
                        {
                            if (Notice != null)
                                Notice.SendMessage("RollStop", SendMessageOptions.DontRequireReceiver);
                        }
                        else
                        {
                            Client.DoTigerStopRoll();
                        }

                        if (StopSound != null)
                            NGUITools.PlaySound(StopSound, Helper.GetMusicEffectVal());

                        // Returning here skips the recycle check for this frame.
                        return;
                    }
            }

            // Only the top image is tested, so at most one image is recycled per frame.
            Vector3 vec = mImages[0].transform.localPosition;

            // With the defaults, 182 / 2 + 12 = 103, so image 0 is recycled once its y exceeds
            // 103. It is then placed one spacing (2R + t) below the lowest image.
            float len = H / 2 + R;
            if (vec.y > len)
            {
                //处理坐标值并扔到后面
                vec.y = mImages[2].transform.localPosition.y - 2 * R - t;
                mImages[0].transform.localPosition = vec;

                mImages[0] = RandomSpriteCell(mImages[0], -1);

                // Rotating the array makes the recycled image index 2, which keeps the
                // top-to-bottom order.
                GameObject tmp = mImages[0];

                for (int j = 0; j < 2; ++j)
                    mImages[j] = mImages[j + 1];

                mImages[2] = tmp;

                // Only the first image recycled at or below LimitEnd becomes the target; once
                // mEndTarget is set, no other image is chosen.
                if (mSpeed <= LimitEnd && mEndTarget == null)
                {
                    mImages[2] = this.RandomSpriteCell(mImages[2], mTargetSpriteId);
                    mEndTarget = mImages[2];
                }

            }
        }
    }

    /// <summary>
    /// A negative spriteIdx draws a key from 0 to 10, because Unity's integer Random.Range excludes
    /// its maximum. If the key is missing, cell keeps its default: label "0" and a null sprite
    /// name. The object is changed in place and the same reference is returned.
    /// </summary>
    GameObject RandomSpriteCell(GameObject go, int spriteIdx )
    {
        KeyValuePair<int, string> cell = new KeyValuePair<int, string>();

        if (spriteIdx < 0)
        {
            mSpriteCells.TryGetValue(Random.Range(0, 11), out cell);
        }
        else
        {
            mSpriteCells.TryGetValue(spriteIdx, out cell);
        }

        TigerSpriteController controller = go.GetComponent<TigerSpriteController>();

        controller.spriteLable.text = cell.Key.ToString();
        controller.spriteCell.spriteName = cell.Value;

        return go;
    }

    /// <summary>
    /// Stop, Loop and End leave the speed unchanged; only the two ramp states move it, and each
    /// clamps and advances the state.
    /// </summary>
    void UpdateState()
    {
        switch (mState)
        {
            case State.AddSpeed:
                mSpeed += ASpeed;
                if (mSpeed >= MaxSpeed)
                {
                    mSpeed = MaxSpeed;
                    mState = State.Loop;
                }
                break;
            case State.DecSpeed:
                mSpeed -= DesSpeed;
                if (mSpeed <= LimitEnd)
                {
                    mSpeed = LimitEnd;
                    mState = State.End;
                }
                break;
        }
    }

    /// <summary>
    /// Ignored unless the reel is stopped.
    /// </summary>
    public void BeginRoll()
    {
        if (IsStop())
        {
            mState = State.AddSpeed;
            MessageFlag = true;
        }
    }

    public bool IsStop()
    {
        return mState == State.Stop;
    }

    /// <summary>
    /// Accepted only in Loop, so a call made while the reel is still speeding up is dropped and the
    /// reel keeps spinning.
    /// </summary>
    public void StopRoll()
    {
        if (CanStopMove())
        {
            mState = State.DecSpeed;
        }
    }

    public bool CanStopMove()
    {
        return mState == State.Loop;
    }

    /// <summary>
    /// Sets the cell key that the reel ends on; it has to be set before the speed falls to LimitEnd
    /// to affect the current roll.
    /// </summary>
    void StopTargetUISprite( int targetIdx )
    {
        this.mTargetSpriteId = targetIdx;   
    }
}
