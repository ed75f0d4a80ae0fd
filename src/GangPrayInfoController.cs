/*
 * Formats one prayer record as a text line showing how long ago the prayer was made, as days,
 * hours or a smaller unit, along with the praying member's name.
 */
using UnityEngine;

public class GangPrayInfoController : MonoBehaviour
{
    public UILabel lbl;

    void Awake()
    {

    }

    public void SetData(string Name, int PrayTime)
    {
        string time = string.Empty;
        long mTime = Client.GetServerTimeMills()/1000;
        // s is elapsed seconds; e.g. s = 7300 gives d = 0 and h = 2, so text 9025 is used; under
        // 60 seconds the last branch shows 1 rather than 0.
        long s = mTime - PrayTime;
        long d = s/(60*60*24);
        if (d <= 0)
        {
            long h = s/(60*60);
            if (h <= 0)
            {
                long m = s/60;
                if (m <= 0)
                    time = "1" + CDataMgr.GetText(9026);
                else
                    time = (s/60).ToString() + CDataMgr.GetText(9026);
            }
            else
                time = h.ToString() + CDataMgr.GetText(9025);
        }
        else
            time = d.ToString() + CDataMgr.GetText(9024);
        lbl.text = string.Format(CDataMgr.GetText(8239), time, Name);
    }
}
