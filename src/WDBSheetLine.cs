/*
 * Wraps one table row as an object array and reads a cell by column index.
 */
using UnityEngine;

public class WDBSheetLine
{
  public object[] m_Line;

  public object GetData(int field)
  {
    if (field >= 0 && field < this.m_Line.Length)
      return this.m_Line[field];
    return null;
  }

  public T GetData<T>(int field)
  {
    if (field >= 0 && field < this.m_Line.Length)
      return (T) this.m_Line[field];
    Debug.LogWarning("lineData.GetData:" + field + " error!");
    // An out-of-range index logs a warning and returns a fresh default instance instead of
    // throwing.
    return WDBData.createInstance<T>();
  }
}
