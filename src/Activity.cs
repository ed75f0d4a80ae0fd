/*
 * Holds activity configuration records, orders them by descending Sort through a non-generic
 * comparer, and keeps the per-period monster-attack-city state. The comparer casts both arguments
 * to Activity, so it only fits collections holding Activity objects.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//*******活动排序比较器**********
public class ActivityComparer : IComparer
{
    //实现IComparer.Compare()
    int IComparer.Compare(object obj1, object obj2)
    {
        int ret = 0;

        // A non-Activity argument throws InvalidCastException here, and a null argument throws
        // when Sort is read.
        Activity ac1 = (Activity)obj1;
        Activity ac2 = (Activity)obj2;

        // The result is inverted, so higher Sort values come first: for Sort 5 against 2 it
        // returns -1, placing 5 ahead of 2.
        if (ac1.Sort == ac2.Sort)
            ret = 0;
        else if (ac1.Sort < ac2.Sort)
            ret = 1;
        else if (ac1.Sort > ac2.Sort)
            ret = -1;

        return ret;
    }
}

public class Activity
{
	public int ID;
	public string Name;
    public int Sort;
	public string Desc;
	public string LvExplanation;
    public int Lv;
	public string time;
	public string award;
	public int Type;
    public int Show;
    public int Number;
    public int InterfaceType; // 界面中对应的活动类型
    public string InterfaceNum; //在活动中对应几(用于ui面板中对应的控制id号)
    public string Day; //活动开始日期
    public string Hour; // 指定活动的开始时
    public int Minute; // 指定活动的开始分钟
    public string Hour1; // 指定 活动的结束时
    public int Minute1; // 指定活动的结束分钟
	public string icon;
	public int ShowArea;

    public enum EActivityOpenType
    {
        ExpectToOpen,    //尚不可开启
        SpecificTimeOpen,    //指定时间开启
        WholeDayOpen,    //全天开启
        SpecificDayOpen,    //指定日期（日）开启
    }

    /// <summary>
    /// Each new Activity starts as WholeDayOpen unless the type is set.
    /// </summary>
    public EActivityOpenType EOpenType = EActivityOpenType.WholeDayOpen;    //安开启时间类型,默认为全天开启
    public string OpenDay = null;    //开启日期，1\2..31
}

//妖王攻城信息
public class MonsterAttackCity
{
    public bool m_bDoing = false;   //当前日，当时段是否开启妖王攻城,默认为不开启
    public bool m_bInitActivityNpc = false; //是否初次出现逃跑的妖王
    /// <summary>
    /// Stays at -1 until MonsterID is assigned.
    /// </summary>
    private int mMonsterID = -1;    //妖王的类型,按场景服来区分，场景服中存储的是场景物体的配置路径id,小场景服存储的id为怪物数据表中的id

    public bool BDoing
    {
        get { return m_bDoing; }
        set { m_bDoing = value; }
    }

    public bool BInitActivityNpc
    {
        get { return m_bInitActivityNpc; }
        set { m_bInitActivityNpc = value; }
    }

    public int MonsterID
    {
        get { return mMonsterID; }
        set { mMonsterID = value; }
    }
}
