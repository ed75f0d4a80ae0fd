/*
 * Pools and animates floating damage numbers. Play takes a DamageNum from m_Cache, or reuses the
 * oldest one on screen, and places it near a target's sprite. It writes the number through the
 * m_Nums glyph table, colors it by DamageEffectType and adds it to m_Damages. Update moves each
 * entry through three timed phases: shrink, hold, then rise and fade. A finished entry is parked
 * in mWaitingCacheList and goes back to m_Cache at the start of the next frame, and timings and
 * sizes come from CPlayerConfig, with separate values for MyBaoJi and MyPoJia.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 飘血挂载
/// </summary>
public class DamageEffect : MonoBehaviour
{
    public GameObject m_DamgePrefab;                       //飘血显示预设
    /// <summary>
    /// Index is the digit value, so the table must hold exactly ten entries, one per decimal digit.
    /// </summary>
    private string[] m_Nums = {"a", "b", "c","d","e","f","g","h","i","j"};      //飘血显示格式        
    private List<DamageNum> m_Damages=new List<DamageNum>();          //当前正在显示的飘血队列  
    private Queue<DamageNum> m_Cache=new Queue<DamageNum>();         //飘血缓存队列
    /// <summary>
    /// Play removes a reused entry from this list, so it is not cached while it is being shown
    /// again.
    /// </summary>
    private List<DamageNum> mWaitingCacheList = new List<DamageNum>();//等待放进缓存队列数组
    /// <summary>
    /// Only this newest entry sits at its type's base depth, and Play raises the previous one by
    /// one level when a new number arrives.
    /// </summary>
    private DamageNum mMostTopNum = null;                            //当前最上层显示的飘血数字
    private Color[] mTopColorArray;//顶部颜色表
    private Color[] mBottomColorArray;//底部颜色表

    //DamageNum的更新
    void Update()
    {
        // Finished entries are moved out here instead of inside the loop below, because removing
        // from m_Damages while indexing it would skip the element after each removal.
        for (int i = 0; i < mWaitingCacheList.Count; ++i)
        {
            m_Damages.Remove(mWaitingCacheList[i]);
            Cache(mWaitingCacheList[i]);
        }
        mWaitingCacheList.Clear();

        for (int i = 0; i < m_Damages.Count; i++)
        {
            DamageNum damage = m_Damages[i];
			damage.fCurrentTime += Time.deltaTime; 	
			// Shrink phase: the scale falls linearly from max to min over the scale time. For
			// example, max 2, min 1 and 0.5 s give 2 units per second, or 0.032 in a 0.016 s
			// frame, floored at min.
			if(damage.fCurrentTime < GetScaleTime(damage.EffectType))
			{
                float minScaleTimes = GetMinScaleTimes(damage.EffectType);
			    float downAdjust = (GetMaxScaleTimes(damage.EffectType)-minScaleTimes)/GetScaleTime(damage.EffectType)*Time.deltaTime;
			    Vector3 ls = damage.obj.transform.localScale;
			    ls.x-=downAdjust;
			    ls.y-=downAdjust;
				ls.x = Mathf.Max(minScaleTimes, ls.x);
				ls.y = Mathf.Max(minScaleTimes, ls.y);
			    damage.obj.transform.localScale = ls;
			}
			else if(damage.fCurrentTime < GetScaleTime(damage.EffectType) + damage.WaitTimeAfterScale)//每个Damage缩放后保持的时间，如果绩效了，这个时间会减少
			{
			    // The scale stays where the shrink phase left it, and only depth and alpha change
			    // while the number holds.
			    damage.renderer.depth = GetInitDepth(damage.EffectType) + 1;
				damage.renderer.color.a = Singleton<CPlayerConfig>.Instance.DamageNumWaitTimeAlpha;//缩放后，显示完毕放往上飘，就降低亮度防止遮住显示。
			}
			else
			{
				// Rise phase, which starts once both the scale time and WaitTimeAfterScale have
				// passed, at two levels above base depth.
				float moveAdjust = GetMoveUpSpeed(damage.EffectType)*Time.deltaTime;
				Vector3 lp = damage.obj.transform.position;
				lp.y+=moveAdjust;
				damage.obj.transform.position = lp;

				damage.renderer.depth = GetInitDepth(damage.EffectType) + 2;
				// For example, with hold alpha 0.8, a move time of 1 s and 0.25 s into this phase,
				// alpha is 0.8 × 0.75 = 0.6, falling to 0 at the end.
				damage.renderer.color.a = Singleton<CPlayerConfig>.Instance.DamageNumWaitTimeAlpha * (1f - (damage.fCurrentTime - GetScaleTime(damage.EffectType) - damage.WaitTimeAfterScale) / GetMoveUpTime(damage.EffectType));//逐渐变透明

			    if (damage.fCurrentTime > GetScaleTime(damage.EffectType) + GetMoveUpTime(damage.EffectType) + damage.WaitTimeAfterScale)
			    {
			        // The entry only joins mWaitingCacheList here, and the next Update removes it
			        // from m_Damages.
			        mWaitingCacheList.Add(damage);
			    }
			}
    	}
    
	}

	/// <summary>
	/// Prefills m_Cache so that early Play calls reuse instances instead of instantiating them.
	/// </summary>
	public void InitCount(int count)
	{
		for (int i = 0; i < count; i++)
		{
			CreateDamageNum();
		}
	}

    /// <summary>
    /// Each new instance goes straight into the cache hidden and inactive, and Play activates it
    /// when it is taken.
    /// </summary>
    private void CreateDamageNum()
    {
        DamageNum damage = new DamageNum();
		damage.obj = (GameObject)Instantiate(m_DamgePrefab);
		damage.renderer=damage.obj.GetComponent<EasyMotion2D.BitmapFontTextRenderer>();
        damage.renderer.text = "1";
        Cache(damage);
    }

    //播放飘血
    public void Play(int damgeNum,GameObject obj,DamageEffectType type )
	{
		DamageNum d=null;
        if (m_Cache.Count <= 0 && m_Damages.Count <= 0)//缓存和正在使用的都没有则创建新的，一般发生在进入场景的时候
        {
            CreateDamageNum();
        }
		// If the pool is empty but numbers are on screen, the first entry in m_Damages, the
		// oldest, is taken over for the new number.
		if(m_Cache.Count>0)
		{
            d = m_Cache.Dequeue();
		    d.obj.SetActive(true);
		    d.renderer.visible = true;
		}
		else
		{
			d = m_Damages[0];
		    m_Damages.RemoveAt(0);
		    mWaitingCacheList.Remove(d);
		}

		d.EffectType = type;

		EasyMotion2D.SpriteRenderer spr=obj.GetComponent<EasyMotion2D.SpriteRenderer>();
		// The anchor is the sprite transform looked up by the "xiong" key on the target's
		// SpriteRenderer, plus the target's own position.
		Vector3 pos=(Vector3)spr.GetSpriteTransform("xiong").position;

        // Random.Range with int arguments excludes its upper bound, so the factor is -1 or 0. The
        // number lands either at the anchor or one full width to the left, and the same holds
        // vertically below.
        pos.x += GetRandomWidth(type) * Random.Range(-1, 1) + obj.transform.position.x;//位置随机偏移一个范围
	    pos.y += GetRandomHeight(type) * Random.Range(-1, 1) + obj.transform.position.y;

        float minY = d.renderer.textAreaSize.y + SceneControl.mSelf.CurrentOrderMoveRange.bottom;//不能超出可见范围
        float maxY = SceneControl.mSelf.SceneCamera2D.screenHeight - 100;
	    // Y is kept between the text height above the bottom of the move range and 100 units under
	    // the top of the camera's screen.
	    pos.y = Mathf.Clamp(pos.y, minY, maxY);
		d.obj.transform.position = pos;
		// It starts at the maximum scale so that the first phase in Update can shrink it toward
		// the minimum.
		d.obj.transform.localScale=new Vector3(GetMaxScaleTimes(type),GetMaxScaleTimes(type),1);
		d.renderer.text = TransNumToString(damgeNum);
        d.renderer.colorLT = GetTopColor(type);
        d.renderer.colorRT = GetTopColor(type);
        d.renderer.colorLB = GetBottomColor(type);
        d.renderer.colorRB = GetBottomColor(type);
	    d.renderer.color.a = 1;//飘血可见度默认是全显示，避免出现半透明的残留
		d.fCurrentTime=0;//从零开始

        d.WaitTimeAfterScale = GetWaitTimeAfterScale(type);//显示停顿时间从表中读取
        if (m_Damages.Count > 0)//存在当前正在使用的飘血时，需要根据当前数量对旧的显示手号减少，以避免新的飘血显示绩效堆积繁杂
        {
            // For example, with a wait of 1 s and three numbers on screen, adjustTime is 1/4 =
            // 0.25 s. Each existing entry loses 0.25 s from its hold window and its elapsed time,
            // both floored at 0, while the new entry keeps the full wait.
            float adjustTime = GetWaitTimeAfterScale(type) / (m_Damages.Count + 1);
            for (int i = 0; i < m_Damages.Count; ++i)
            {
                m_Damages[i].WaitTimeAfterScale = Mathf.Max(m_Damages[i].WaitTimeAfterScale - adjustTime, 0);
                m_Damages[i].fCurrentTime = Mathf.Max(m_Damages[i].fCurrentTime - adjustTime, 0);
            }
        }

        //处于同一位置的飘血需要按时间顺序显示，后显示的应该在最上层
        if (mMostTopNum != null)//将之前的显示调整到只比初始深度高1的层级
        {
            mMostTopNum.renderer.depth = GetInitDepth(mMostTopNum.EffectType) + 1;
        }
        mMostTopNum = d;//赋值新的数字
        d.renderer.depth = GetInitDepth(type);//将底色设置为底层；

        m_Damages.Add(d);
	}

    //进行转化
    private string TransNumToString(int damgeNum)
    {
        StringBuilder builder = new StringBuilder();

        // damgeNum must not be negative, or the remainder indexes outside m_Nums. Digits are
        // taken lowest first and each put in front: 120 gives m_Nums[1], m_Nums[2], m_Nums[0].
        builder.Append(m_Nums[damgeNum % 10]);
        // For 0 the loop never runs, so the result is the single m_Nums[0].
        for (int i = damgeNum / 10; i != 0; i /= 10)
        {
            builder.Insert(0, m_Nums[i % 10]);
        }

        return builder.ToString();
    }

    /// <summary>
    /// Shared by CreateDamageNum and Update. Resetting fCurrentTime here means a cached entry
    /// always restarts its animation from zero.
    /// </summary>
    private void Cache(DamageNum damage)
    {
        damage.renderer.visible = false;
        damage.obj.SetActive(false);
        damage.fCurrentTime = 0;

        m_Cache.Enqueue(damage);
    }
    
    //删除全部
    public void DestoryAll()
    {
		// Entries still in mWaitingCacheList are also in m_Damages until the next Update, so they
		// are destroyed here too.
		if(m_Damages!=null)
		{
			for(int i=0;i<m_Damages.Count;i++)
			{
				DamageNum num=m_Damages[i];
				DestroyImmediate(num.obj);
                num = null;
				m_Damages[i]=null;
			}
			
			m_Damages.Clear();
			m_Damages=null;
		}
		
		if(m_Cache!=null)
		{
			while(m_Cache.Count>0)
			{
				DamageNum num=m_Cache.Dequeue();
                if (num != null)
                {
				    DestroyImmediate(num.obj);
				    num=null;
                }
			}
			
			m_Cache.Clear();
			m_Cache=null;
		}
		// The component's own GameObject is destroyed last, after every pooled number object.
		DestroyImmediate(gameObject);
    }

    Color GetTopColor(DamageEffectType type)
    {
        // The index is the enum value minus one, so the type values must run from 1 to 9 to match
        // the nine entries Awake builds.
        return mTopColorArray[(int)type - 1];
    }

    Color GetBottomColor(DamageEffectType type)
    {
        return mBottomColorArray[(int)type - 1];
    }

    //每次飘血的随机偏移距离
    private float GetRandomWidth(DamageEffectType type)
    {
        // Like the getters below, this returns the shared config value, swapped for its Special
        // counterpart for MyBaoJi and MyPoJia.
        float width = Singleton<CPlayerConfig>.Instance.DamageNumRandomWidth;
        switch (type)
        {
            case DamageEffectType.MyBaoJi:
            case DamageEffectType.MyPoJia:
                width = Singleton<CPlayerConfig>.Instance.SpecialDamageNumRandomWidth;
                break;
        }
        return width;
    }

    private float GetRandomHeight(DamageEffectType type)
    {
        float height = Singleton<CPlayerConfig>.Instance.DamageNumRandomHeight;
        switch (type)
        {
            case DamageEffectType.MyBaoJi:
            case DamageEffectType.MyPoJia:
                height = Singleton<CPlayerConfig>.Instance.SpecialDamageNumRandomHeight;
                break;
        }
        return height;
    }

    private float GetMoveUpSpeed(DamageEffectType type)
    {
        float speed = Singleton<CPlayerConfig>.Instance.DamageNumMoveUpSpeed;
        switch (type)
        {
            case DamageEffectType.MyBaoJi:
            case DamageEffectType.MyPoJia:
                speed = Singleton<CPlayerConfig>.Instance.SpecialDamageNumMoveUpSpeed;
                break;
        }
        return speed;
    }

    private float GetMoveUpTime(DamageEffectType type)
    {
        float time = Singleton<CPlayerConfig>.Instance.DamageNumMoveUpTime;
        switch (type)
        {
            case DamageEffectType.MyBaoJi:
            case DamageEffectType.MyPoJia:
                time = Singleton<CPlayerConfig>.Instance.SpecialDamageNumMoveUpTime;
                break;
        }
        return Mathf.Max(time, 0.1f);//避免除0
    }

    private float GetMinScaleTimes(DamageEffectType type)
    {
        float times = Singleton<CPlayerConfig>.Instance.DamageNumMinScaleTimes;
        switch (type)
        {
            case DamageEffectType.MyBaoJi:
            case DamageEffectType.MyPoJia:
                times = Singleton<CPlayerConfig>.Instance.SpecialDamageNumMinScaleTimes;
                break;
        }
        return times;
    }

    private float GetMaxScaleTimes(DamageEffectType type)
    {
        float times = Singleton<CPlayerConfig>.Instance.DamageNumMaxScaleTimes;
        switch (type)
        {
            case DamageEffectType.MyBaoJi:
            case DamageEffectType.MyPoJia:
                times = Singleton<CPlayerConfig>.Instance.SpecialDamageNumMaxScaleTimes;
                break;
        }
        return times;
    }

    private float GetScaleTime(DamageEffectType type)
    {
        float time = Singleton<CPlayerConfig>.Instance.DamageNumScaleTime;
        switch (type)
        {
            case DamageEffectType.MyBaoJi:
            case DamageEffectType.MyPoJia:
                time = Singleton<CPlayerConfig>.Instance.SpecialDamageNumScaleTime;
                break;
        }
        return time;
    }

    private float GetWaitTimeAfterScale(DamageEffectType type)
    {
        float time = Singleton<CPlayerConfig>.Instance.DamageNumWaitTimeAfterScale;
        switch (type)
        {
            case DamageEffectType.MyBaoJi:
            case DamageEffectType.MyPoJia:
                time = Singleton<CPlayerConfig>.Instance.SpecialDamageNumWaitTimeAfterScale;
                break;
        }
        return time;
    }

    private int GetInitDepth(DamageEffectType type)
    {
        // The base depth is 3, or 0 for MyBaoJi and MyPoJia, and Update raises it by 1 while
        // holding and by 2 while rising.
        int depth = 3;
        switch (type)
        {
            case DamageEffectType.MyBaoJi:
            case DamageEffectType.MyPoJia:
                depth = 0;
                break;
        }
        return depth;
    }

    void Awake()
    {
        // Entries 0 to 5 come from the config, while 6 to 8 are fixed colors, and the bottom table
        // uses white for both 7 and 8.
        mTopColorArray = new Color[9];
        mTopColorArray[0] = Singleton<CPlayerConfig>.Instance.FireElementTopColor;
        mTopColorArray[1] = Singleton<CPlayerConfig>.Instance.IceElementTopColor;
        mTopColorArray[2] = Singleton<CPlayerConfig>.Instance.LightElementTopColor;
        mTopColorArray[3] = Singleton<CPlayerConfig>.Instance.DarkElementTopColor;
        mTopColorArray[4] = Singleton<CPlayerConfig>.Instance.BaoJiTopColor;
        mTopColorArray[5] = Singleton<CPlayerConfig>.Instance.PoJiaTopColor;
        mTopColorArray[6] = Color.green;
        mTopColorArray[7] = Color.red;
        mTopColorArray[8] = new Color(1, 0.87f, 0);

        mBottomColorArray = new Color[9];
        mBottomColorArray[0] = Singleton<CPlayerConfig>.Instance.FireElementBottomColor;
        mBottomColorArray[1] = Singleton<CPlayerConfig>.Instance.IceElementBottomColor;
        mBottomColorArray[2] = Singleton<CPlayerConfig>.Instance.LightElementBottomColor;
        mBottomColorArray[3] = Singleton<CPlayerConfig>.Instance.DarkElementBottomColor;
        mBottomColorArray[4] = Singleton<CPlayerConfig>.Instance.BaoJiBottomColor;
        mBottomColorArray[5] = Singleton<CPlayerConfig>.Instance.PoJiaBottomColor;
        mBottomColorArray[6] = Color.green;
        mBottomColorArray[7] = mBottomColorArray[8] = Color.white;
    }
}
