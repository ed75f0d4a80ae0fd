/*
 * Orders GemCell objects ascending by m_gemLv, so a non-generic sort puts lower-level gems first.
 */
using System.Collections;
using System.Collections.Generic;

public class GemCompare : IComparer
{
	public GemCompare()
    {

    }

    /// <summary>
    /// 比较两个宝石的等级。
    /// </summary>
    public int Compare(object x, object y)
    {
	    // Both arguments must be GemCell, because the as cast yields null otherwise and reading
	    // the field then throws.
	    int xlv = (x as GemCell).m_gemLv;
	    int ylv = (y as GemCell).m_gemLv;
	    if (xlv > ylv)
	    {
	        return 1;
	    } 
	    else if (xlv < ylv)
	    {
	        return -1;
	    }else
	    {
	        return 0;
	    }
    }
}
