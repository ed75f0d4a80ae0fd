/*
 * Holds one second-level achievement category: an AchiType built from both type numbers, plus its
 * display name.
 */
using UnityEngine;

public class CAchiType2UIData
{
    public AchiType type2_value;
    public string type2_name;
    public void SetData(int type1_value,int type2_value,string type2_name)
    {
        this.type2_value = new AchiType(type1_value, type2_value);
        this.type2_name = type2_name;
    }
}
