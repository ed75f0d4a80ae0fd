    /// <summary>
    /// 数据库代理基类
    /// </summary>
    public class DBProtoBase
    {
        /// <summary>
        /// The single table row this proxy reads from; null until an InitDB overload sets it, and
        /// null again after UnInitDB.
        /// </summary>
        protected WDBSheetLine lineData = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public DBProtoBase()
        {

        }

        /// <summary>
        /// 初始化数据库
        /// </summary>
        /// <param name="id">要打开的数据库索引</param>
        /// <param name="data">数据</param>
        /// <returns>是否成功</returns>
        public bool InitDB(int id, WDBData data)
        {
            // The row found for id, or null, replaces any previous row, so a failed lookup also
            // drops the row loaded before and InitDB returns false.
            lineData = data.GetData(id);
            return (lineData != null);
        }

        /// <summary>
        /// 初始化库
        /// </summary>
        public void InitDB(WDBSheetLine line_data)
        {
            lineData = line_data;
        }

        /// <summary>
        /// 卸载库
        /// </summary>
        public void UnInitDB()
        {
            lineData = null;
        }

        /// <summary>
        /// 取得数据
        /// </summary>
        /// <param name="field">数据字段索引</param>
        public object GetData(int field)
        {
            if (lineData == null)
            {
                UnityEngine.Debug.Log("Null Line:" + field);

                return null;
            }

            return lineData.GetData(field);
        }
		
		/// <summary>
        /// 取得数据
        /// </summary>
        /// <param name="field">数据字段索引</param>
        public T GetData<T>(int field)
        {
            object ret = GetData(field);
            if(null == ret)
            {
                UnityEngine.Debug.LogWarning("lineData.GetData:" + field + " error!");
                // When the row is missing or the field value is null, a value from
                // WDBData.createInstance<T> is returned instead of throwing; in the missing-row
                // case the non-generic overload has already logged "Null Line" too.
                return WDBData.createInstance<T>();
            }

            // A stored value whose runtime type is not T makes this cast throw
            // InvalidCastException, for example a boxed int read as long.
            return (T)ret;
        }


    }
