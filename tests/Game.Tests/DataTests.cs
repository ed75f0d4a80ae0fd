using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DataTests
{
    static string AssetsRoot()
    {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(Path.Combine(dir, "assets", "StreamingAssets")))
        {
            dir = Path.GetDirectoryName(dir);
        }
        return Path.Combine(dir, "assets");
    }

    static WDBData LoadShippedTable(string name)
    {
        string cache = Path.Combine(Path.GetTempPath(), "data-tests-" + Guid.NewGuid().ToString("N"));
        AssetPacker.Pack(AssetsRoot(), cache);

        string dataUrl = Path.Combine(cache, "data.as");
        Seven7z.DeCompressLzmaFile(dataUrl, dataUrl + ".as", false);
        Singleton<DataLoader>.Instance.InitData(AssetBundle.CreateFromFile(dataUrl + ".as"));
        Directory.Delete(cache, true);

        TextAsset ndb = Singleton<DataLoader>.Instance.LoadData("Data/" + name + ".ndb") as TextAsset;
        WDBData table = new WDBData();
        Assert.True(table.LoadNDB(ndb.bytes, null));
        return table;
    }

    [Fact]
    public void ShippedTextsGiveTheProfessionNameTheCreateRoleScreenShows()
    {
        LoadShippedTable("Texts");
        Singleton<CDataMgr>.Instance.InitText();

        Assert.Equal("Boxer", CDataMgr.GetText(0 + 1030));
        // each profession's attributes as OnChooseProfession splits them: a title and three "name,value"
        for (int profession = 0; profession < 4; profession++)
        {
            Assert.Equal(4, CDataMgr.GetText(profession + 1016).Split(';').Length);
        }
    }

    [Fact]
    public void AColumnATableLacksReadsAsTheDefault()
    {
        WDBData players = LoadShippedTable("Players");

        int missing;
        Assert.False(players.GetFieldByName("NoSuchColumn", out missing));
        Assert.Null(players.GetData(1, missing));
        Assert.Equal(0, players.GetData<int>(1, missing));
        Assert.Equal(string.Empty, players.GetData<string>(99, 1));
    }

    [Fact]
    public void AShippedTreeSavedAndLoadedAgainKeepsEachStatesAnimationAndBeforeWait()
    {
        AnimationTree tree = new AnimationTree();
        tree.LoadXML(System.Xml.XmlReader.Create(Path.Combine(AssetsRoot(), "data", "CommonData", "AnimationTree", "Fighter.xml")));
        AnimationStatus stand = (AnimationStatus)tree.m_AnimationNodes[0];
        stand.m_AnimationName = "Stand01";
        stand.m_fBeforeWaitTime = 0.25f;

        StringWriter text = new StringWriter();
        using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(text))
        {
            tree.SaveXML(writer);
        }
        AnimationTree loaded = new AnimationTree();
        loaded.LoadXML(System.Xml.XmlReader.Create(new StringReader(text.ToString())));

        AnimationStatus again = (AnimationStatus)loaded.m_AnimationNodes[0];
        Assert.Equal("Stand01", again.m_AnimationName);
        Assert.Equal(0.25f, again.m_fBeforeWaitTime);
        Assert.Equal(tree.m_AnimationNodes.Count, loaded.m_AnimationNodes.Count);
    }
}
