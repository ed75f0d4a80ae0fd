using System.Xml.Serialization;
using System;



/// <summary>
/// Speech line record; fields are filled from the table as they stand.
/// </summary>
public class ModelSpeek : ModelBase
{
    public int Type;
    public string Talk;
    public int Duration;
    public int Probability;
    public int Check_Time;
}
