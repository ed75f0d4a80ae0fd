/*
 * Resolves the column indices of the board table CDataMgr.Board and wraps single rows of it in
 * BoardLine for typed reading. WDB_Board's static constructor fills the indices once, on first
 * use, and only if the table is loaded. BoardLine then passes each index to its row's GetData on
 * every property get, with nothing cached between calls. Position and rotation columns hold
 * comma-separated text that ConvertToVector3 turns into a Vector3.
 */
using System;

/// <summary>
/// 木板探测,39
/// 手动
/// </summary>
public class WDB_Board
{
    public const int InvalidBoardID = -1;
    public static readonly int ID;
    public static readonly int Sprite_forward;
    public static readonly int Sprite_midlle;
    public static readonly int Sprite_midlle2;
    public static readonly int Sprite_end;
    public static readonly int Rotation;
    public static readonly int RelativePos;
    public static readonly int Rotation_2;
    public static readonly int RelativePos_2;
    public static readonly int RelativePos_3;
    public static readonly int ExtraWidth;
    public static readonly int UpHeight;
    public static readonly int DownHeight;
    public static readonly int MinLadderPoint;
    
    static WDB_Board()
    {
        WDBData db = CDataMgr.Board;
        if (db != null)
        {
            db.GetFieldByName("ID", out ID);
            db.GetFieldByName("Sprite_forward", out Sprite_forward);
            db.GetFieldByName("Sprite_midlle", out Sprite_midlle);
            db.GetFieldByName("Sprite_midlle2", out Sprite_midlle2);
            db.GetFieldByName("Sprite_end", out Sprite_end);
            // Several columns are lowercase or renamed: Rotation reads "rotation", RelativePos
            // reads "position", and UpHeight and DownHeight read "extra_up_height" and
            // "extra_down_height".
            db.GetFieldByName("rotation", out Rotation);
            db.GetFieldByName("position", out RelativePos);
            db.GetFieldByName("rotation_2", out Rotation_2);
            db.GetFieldByName("position_2", out RelativePos_2);
            db.GetFieldByName("position_3", out RelativePos_3);
            db.GetFieldByName("extra_width", out ExtraWidth);
            db.GetFieldByName("extra_up_height", out UpHeight);
            db.GetFieldByName("extra_down_height", out DownHeight);
            db.GetFieldByName("MinLadderPoint", out MinLadderPoint);
        }
    }
}

public class BoardLine
{
    /// <summary>
    /// The row this wrapper reads; it is set once in the constructor and exposed unchanged through
    /// Line.
    /// </summary>
    WDBSheetLine mLine;

    public BoardLine(WDBSheetLine line)
    {
        mLine = line;
    }

    public WDBSheetLine Line
    {
        get { return mLine; }
    }

    public string Sprite_forward
    {
        get { return mLine.GetData<string>(WDB_Board.Sprite_forward); }
    }

    public string Sprite_midlle
    {
        get { return mLine.GetData<string>(WDB_Board.Sprite_midlle); }
    }

    public string Sprite_midlle2
    {
        get { return mLine.GetData<string>(WDB_Board.Sprite_midlle2); }
    }

    public string Sprite_end
    {
        get { return mLine.GetData<string>(WDB_Board.Sprite_end); }
    }

    public UnityEngine.Vector3 RelativePos
    {
        // Each get fetches the string again and parses it anew; nothing is stored between calls.
        get { return ConvertToVector3(mLine.GetData<string>(WDB_Board.RelativePos)); }
    }

    public UnityEngine.Vector3 Rotation
    {
        get { return ConvertToVector3(mLine.GetData<string>(WDB_Board.Rotation)); }
    }

    public UnityEngine.Vector3 RelativePos_2
    {
        get { return ConvertToVector3(mLine.GetData<string>(WDB_Board.RelativePos_2)); }
    }

    public UnityEngine.Vector3 Rotation_2
    {
        get { return ConvertToVector3(mLine.GetData<string>(WDB_Board.Rotation_2)); }
    }

    public UnityEngine.Vector3 RelativePos_3
    {
        get { return ConvertToVector3(mLine.GetData<string>(WDB_Board.RelativePos_3)); }
    }

    public int ExtraWidth
    {
        get { return mLine.GetData<int>(WDB_Board.ExtraWidth); }
    }

    public int UpHeight
    {
        get { return mLine.GetData<int>(WDB_Board.UpHeight); }
    }

    public int DownHeight
    {
        get { return mLine.GetData<int>(WDB_Board.DownHeight); }
    }

    public int MinLadderPoint
    {
        get { return mLine.GetData<int>(WDB_Board.MinLadderPoint); }
    }

    /// <summary>
    /// Splits on commas and drops empty pieces, then needs exactly three numbers: "1,2,3" gives (1,
    /// 2, 3), "1,,2,3" also gives (1, 2, 3), and "1,2" or "1,2,3,4" gives Vector3.zero.
    /// </summary>
    UnityEngine.Vector3 ConvertToVector3(string str)
    {
        char[] sep = { ',' };
        string[] numArray = str.Split(sep, StringSplitOptions.RemoveEmptyEntries);
        if (numArray.Length == 3)
        {
            // Convert.ToSingle parses with the current culture and throws FormatException on a
            // non-numeric part such as "a"; spaces around a number, as in "1, 2, 3", are accepted.
            var ret = new UnityEngine.Vector3(Convert.ToSingle(numArray[0]), Convert.ToSingle(numArray[1]), Convert.ToSingle(numArray[2]));
            return ret;
        }

        return UnityEngine.Vector3.zero;
    }
}
