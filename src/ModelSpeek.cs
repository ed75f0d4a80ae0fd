using System.Xml.Serialization;
using System;



/// <summary>
/// Speech line record; fields are filled from the table as they stand.
/// </summary>
public class ModelSpeek : ModelBase
{
    public const int TYPE_TALK_SPEEK = 1;
    public const int TYPE_TALK_SKILL = 2;
    // The least total the speech probabilities are drawn against.
    public const int MAX_FENMU = 100;

    public int Type;
    public string Talk;
    public int Duration;
    public int Probability;
    public int Check_Time;
}
