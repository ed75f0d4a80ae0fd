    /// <summary>
    /// Static settings read by field name from the ExchangeGoldCost table when the class is first
    /// used: quality, level range, money amount and minimum diamonds. If the table is null, every
    /// field stays 0. Readonly static fields can only be set in the static constructor, so the
    /// values can't change later.
    /// </summary>
    public static class WDB_ExchangeGoldCost
    {
        #region Field
        public static readonly int Quality;

        public static readonly int MinLv;

        public static readonly int MaxLv;

        public static readonly int MoneyNum;

        public static readonly int MinDiamond;
        #endregion

        static WDB_ExchangeGoldCost()
        {
            WDBData data = CDataMgr.ExchangeGoldCost;
            if (data == null)
            {
                return;
            }
            data.GetFieldByName("Quality", out Quality);

            data.GetFieldByName("MinLv", out MinLv);

            data.GetFieldByName("MaxLv", out MaxLv);

            data.GetFieldByName("MoneyNum", out MoneyNum);

            data.GetFieldByName("MinDiamond", out MinDiamond);
        }
    }
