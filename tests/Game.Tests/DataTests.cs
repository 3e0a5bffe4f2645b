// Job 9 (save data: DataManager and the HNNSavedData1/2/3.xml files) and job 12 (the ITEM table, CDataManager).
// In-process tests point GAME_DATA_DIR (Application.persistentDataPath) at their own folder and put it back.
public class DataTests
{
    // level 3 (index 2): stars 1 and 2, hidden item 4, final treasure; 1234 gold and 5 of item 2
    static void SaveSome()
    {
        DataManager dm = new DataManager();
        dm.ModefyStar(2, 0, 1);
        dm.ModefyStar(2, 1, 1);
        dm.ModefyHideItemData(2, 3);
        dm.ModefySuccess(2);
        dm.IM.AddMoney(1234);
        dm.IM.AddItme(5, 2);
        dm.SaveData();
    }

    static string Read()
    {
        DataManager dm = new DataManager();
        LevelSavedData l = dm.GetSavedData().LData[2];
        return "stars " + string.Concat(l.Star) + " hidden " + string.Concat(l.HideItem) + " treasure " + l.BaoWu
            + " gold " + dm.IM.MoneyValue + " item2 " + dm.IM.ItmeValue[2];
    }

    // changes the 4 bytes of level 3's star `star` in save file `name` (ints in file 1, floats in file 2)
    static void Patch(string dir, string name, int star, byte[] value)
    {
        DataManager dm = new DataManager();
        string path = Path.Combine(dir, name + ".xml");
        byte[] plain = new byte[0];
        dm.DecodingAndDecompress(File.ReadAllBytes(path), ref plain);
        // For star 2 the offset is 20*8 + 2*32 + 2*4 = 232.
        value.CopyTo(plain, 20 * 8 + 2 * 32 + star * 4);
        byte[] packed = dm.Compress(plain, 1);
        (packed[0], packed[1], packed[2], packed[3]) = (packed[2], packed[3], packed[0], packed[1]);
        File.WriteAllBytes(path, packed);
    }

    [Fact]
    public void SaveDataSurvivesTheStartQuittingAndARestart()
    {
        using GameRun game = new GameRun();
        // The save is written in-process before any launch. The two launches below must leave it
        // as it was.
        InDataDir(game.DataDir, SaveSome);
        game.Play("wait 1", "quit");
        game.Play("wait 1", "quit");
        // Star index 2 was never set, so it reads 0. Hidden item index 3 gives the fourth digit.
        InDataDir(game.DataDir, () => Assert.Equal("stars 110 hidden 0001 treasure 1 gold 1234 item2 5", Read()));
        // Exact and sorted, so any extra file the start writes into the data folder fails the
        // test.
        Assert.Equal(new[] { "HNNSavedData1.xml", "HNNSavedData2.xml", "HNNSavedData3.xml", "PlayerPrefs.txt" },
            Directory.GetFiles(game.DataDir).Select(Path.GetFileName).Order());
        Assert.False(new IMSaveData().CanDelItme(1, (int)GoodsType.box));   // a new save has no item to use
    }

    [Fact]
    public void AValueChangedInOnlyOneOfFiles1And2IsRejected()
    {
        // This folder is the test's own and is deleted in finally, even when an assertion fails.
        string dir = Directory.CreateTempSubdirectory("thief-data").FullName;
        try
        {
            InDataDir(dir, () =>
            {
                SaveSome();
                Patch(dir, "HNNSavedData1", 2, BitConverter.GetBytes(11000)); // star 3 claimed in file 1 only
                Patch(dir, "HNNSavedData1", 0, BitConverter.GetBytes(13000)); // star 1 changed in file 1 only
                // Star 1 now reads 0 instead of its saved 1, and star 3 is not granted. A star
                // counts only when both files agree.
                Assert.StartsWith("stars 010 hidden 0001 treasure 1", Read());

                Patch(dir, "HNNSavedData2", 2, BitConverter.GetBytes(0.001f)); // file 2 now agrees on star 3
                // With file 2 patched too, star 3 counts, while star 1 stays rejected.
                Assert.StartsWith("stars 011 hidden 0001 treasure 1", Read());
            });
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void TheItemTableGivesEachLevelItsFreeItem()
    {
        CDataManager table = null;
        // Built inside InDataDir so the current folder is the repository, where the table is read.
        // The temp folder only stands in as the data folder.
        InDataDir(Path.GetTempPath(), () => table = new CDataManager());
        // (level, item, count) as make_item.py writes them: level 16 gets one pin (3); the table ends at level 30
        RItemData r = table.GetItemDataByLevelID(16);
        Assert.Equal((16, 3, 1), ((int)r.LevelID, (int)r.ItemId, (int)r.ItemNum));
        // A level past the table's end gives an entry with item 0 rather than throwing.
        Assert.Equal(0, table.GetItemDataByLevelID(31).ItemId);
    }
}
