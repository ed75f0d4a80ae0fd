/// <summary>
/// Resolves column indices of CDataMgr.TitleClient. Scalar columns get single fields, while the
/// numbered title name color, picture, picture size and picture color columns fill fixed-size
/// arrays.
/// </summary>
public class WDB_Title_Client
{
    public static readonly int Id;
    public static readonly int TitleName;
    public static readonly int Pro;
    public static readonly int TitleHalfHeight;
    public static readonly int TitleHalfHeight1;
    public static readonly int Offset;
    public static readonly int ParticleName;
    public static readonly int Particle_Color;
    public static readonly int ParticleOffset;
    public static readonly int[] TitleName_Color;
    public static readonly int TitleName_Outline;
    public static readonly int[] Picture;
    public static readonly int Picture_Offset;
    public static readonly int[] Picture_Size;
    public static readonly int[] Picture_Color;

    public WDB_Title_Client() { }

    static WDB_Title_Client()
    {
        // The arrays are allocated before the null check, so they exist with all-zero entries even
        // without the table. Their lengths fix how many numbered columns are read.
        TitleName_Color = new int[3];
        Picture = new int[2];
        Picture_Size = new int[2];
        Picture_Color = new int[2];

        WDBData data = CDataMgr.TitleClient;
        if (data != null)
        {
            data.GetFieldByName("Id", out Id);
            data.GetFieldByName("TitleName", out TitleName);
            data.GetFieldByName("Pro", out Pro);
            data.GetFieldByName("TitleHalfHeight", out TitleHalfHeight);
            data.GetFieldByName("TitleHalfHeight1", out TitleHalfHeight1);
            data.GetFieldByName("Offset", out Offset);
            data.GetFieldByName("ParticleName", out ParticleName);
            data.GetFieldByName("Particle_Color", out Particle_Color);
            data.GetFieldByName("ParticleOffset", out ParticleOffset);

            data.GetFieldByName("TitleName_Outline", out TitleName_Outline);

            data.GetFieldByName("Picture_Offset", out Picture_Offset);

            for (int i = 0; i < TitleName_Color.Length; ++i)
            {
                // The index is appended with no separator, so TitleName_Color0 to TitleName_Color2
                // are read.
                data.GetFieldByName("TitleName_Color" + i, out TitleName_Color[i]);
            }

            // One loop bounded by Picture.Length fills all three picture arrays, so Picture_Size
            // and Picture_Color must be at least as long as Picture.
            for (int i = 0; i < Picture.Length; ++i)
            {
                data.GetFieldByName("Picture" + i, out Picture[i]);
                data.GetFieldByName("Picture_Size" + i, out Picture_Size[i]);
                data.GetFieldByName("Picture_Color" + i, out Picture_Color[i]);
            }
        }
    }
}
