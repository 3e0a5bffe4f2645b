// Menu screens from the title menu: level map, level info, options, help, about, collection, tips (jobs 3-8).
using System.IO.Compression;
using System.Text.Json;
using System.Text.RegularExpressions;

/// <summary>
/// Drives a fresh GameRun through the title menu's screens with scripted commands and checks the
/// text each "show" prints along with the files the game writes.
/// </summary>
public class MenuTests
{
    // a save with MaxLevelPass and, per level (1-based), stars, the final treasure and hidden items, written
    // as the game's DataManager keeps them: HNNSavedData1 ints v*1000+10000, HNNSavedData2 floats v*0.001
    static GameRun Saved(int maxLevelPass, int[] stars = null, int[] treasures = null, (int level, int item)[] hidden = null)
    {
        GameRun game = new GameRun();
        game.PastComic(maxLevelPass);
        // Both save files get the same layout, one value per slot; only the encoding differs, ints
        // in the first file and floats in the second.
        for (int file = 1; file <= 2; file++)
        {
            // The buffer holds a 160-byte lead and then 32 bytes per level. (3360 - 160) / 32
            // gives room for 100 levels of 8 four-byte slots each.
            byte[] data = new byte[3360];
            void Set(int level, int slot)
            {
                // Under the encodings above, both constants stand for the value 1: (11000 - 10000)
                // / 1000 = 1, and 0.001 / 0.001 = 1. So every marked slot reads as set.
                byte[] v = file == 1 ? BitConverter.GetBytes(11000) : BitConverter.GetBytes(0.001f);
                // Example: level 2, slot 3 lands at 160 + 1 * 32 + 3 * 4 = 204, so bytes 204 to
                // 207 are written.
                v.CopyTo(data, 160 + (level - 1) * 32 + slot * 4);
            }
            // Level l + 1 gets its first stars[l] slots set, so stars { 3, 1 } sets slots 0 to 2
            // of level 1 and slot 0 of level 2.
            for (int l = 0; stars != null && l < stars.Length; l++)
                for (int s = 0; s < stars[l]; s++) Set(l + 1, s);
            foreach (int l in treasures ?? new int[0]) Set(l, 7);
            // Hidden item i of a level goes to slot 2 + i, so (2, 1) marks slot 3 of level 2.
            foreach ((int l, int i) in hidden ?? new (int, int)[0]) Set(l, 2 + i);
            MemoryStream mem = new MemoryStream();
            // Disposing the ZLibStream flushes the last compressed block into mem. ToArray must
            // come after the using block, and it still works on the closed MemoryStream.
            using (ZLibStream z = new ZLibStream(mem, CompressionLevel.Fastest)) z.Write(data);
            // Before the file is written, bytes 0-1 and bytes 2-3 of the compressed stream swap
            // places.
            byte[] d = mem.ToArray();
            (d[0], d[1], d[2], d[3]) = (d[2], d[3], d[0], d[1]);
            File.WriteAllBytes(Path.Combine(game.DataDir, "HNNSavedData" + file + ".xml"), d);
        }
        return game;
    }

    // whether a line of the block starts (after its indent) with `text`, e.g. "Lock3 " but not "Lock30"
    static bool Line(string block, string text)
    {
        // Multiline makes ^ match at each line start. Ending `text` with a space or "\n" stops
        // "Lock3 " from matching "Lock30".
        return Regex.IsMatch(block, "^ *" + Regex.Escape(text), RegexOptions.Multiline);
    }

    [Fact]
    public void LevelMapOpensUpToTheNextLevelShowsStarsAndTheRedManWalksToTheLevelThatThenOpensItsInfo()
    {
        using GameRun game = Saved(2, stars: new[] { 3, 1 });
        // With MaxLevelPass 2 the map opens up to level 3. The double click and the first single
        // click must leave the red man waiting, and only the click after he arrives opens level
        // 3's info.
        string o = game.Play("wait 1", "call StartForm OnStart", "wait 1", "show",
            "call Level3 OnClick", "wait 0.2", "call Level3 OnClick", "wait 1",    // a double click does nothing
            "call Level3 OnClick", "show LevelForm/Scale/Map/Level0",             // a click waits 0.4 s for a second one
            "wait 1.5", "show LevelForm/Scale/Map/Level3", "show LevelForm/Scale/Map/Level0",
            "call Level3 OnClick", "wait 1", "show",
            "call LevelInfoForm OnReturn", "wait 0.5", "show", "call LevelForm OnReturn", "show", "quit");
        string map = Shown(o, 1);
        // The "\n" ends the match at the name, so "Level3\n" cannot match Level30 or similar.
        Assert.True(Line(map, "Level3\n") && !Line(map, "Level4\n"));
        Assert.True(Line(map, "House2 ") && !Line(map, "House3 ") && Line(map, "BlackHouse3 "));
        Assert.True(!Line(map, "Lock3 ") && Line(map, "Lock4 ") && Line(map, "Nopass4 "));
        Assert.True(Line(map, "Star2 ") && !Line(map, "Star3 "));
        // Four star sprites come from the save: 3 for level 1 plus 1 for level 2.
        Assert.Equal(4, Regex.Matches(map, "^ *Sprite[123] ", RegexOptions.Multiline).Count);
        Assert.Contains("redman_wait", Shown(o, 2));
        Assert.Contains("redman_wait", Shown(o, 3));
        Assert.DoesNotContain("redman", Shown(o, 4));
        string info = Shown(o, 5);
        Assert.Contains("LevelInfoForm", info);
        Assert.Contains("Text3", info);
        Assert.DoesNotContain("Text2", info);
        Assert.False(Line(info, "LevelForm"));
        Assert.Contains("TalkingData: EnterLevel 3关", o);
        Assert.True(Line(Shown(o, 6), "LevelForm") && !Line(Shown(o, 6), "LevelInfoForm"));
        Assert.True(Line(Shown(o, 7), "StartForm") && !Line(Shown(o, 7), "LevelForm"));
    }

    [Fact]
    public void AStarGateWithoutTheStarsAnswersWithATipAndALockedLevelCannotBeClicked()
    {
        // Level12 is past the open range, so its click reports an error. Level10 is clicked twice,
        // 1.5 s apart, so the second click comes after the first one's walk.
        string[] commands = { "wait 1", "call StartForm OnStart", "wait 1", "call Level12 OnClick",
            "call Level10 OnClick", "wait 1.5", "call Level10 OnClick", "wait 1", "show", "call TipsForm OnClickOK", "show", "quit" };
        using (GameRun game = Saved(10, stars: new[] { 3, 3, 3 }))
        {
            string o = game.Play(commands);
            Assert.Contains("error: no active object Level12", o);
            string tip = Shown(o, 1);
            // The tip counts stars from the save: 3 + 3 + 3 = 9 of the 20 the gate needs. It
            // offers only an OK button.
            Assert.Contains("label=\"集齐20颗星星，立即开启关卡！\\n星星：9/20\"", tip);
            Assert.Contains("Ok label=\"确定\"", tip);
            Assert.DoesNotContain("No label", tip);
            Assert.DoesNotContain("LevelInfoForm", o);
            Assert.False(Line(Shown(o, 2), "TipsForm"));
            Assert.True(Line(Shown(o, 2), "LevelForm"));
        }
        // Ten levels with 2 stars each give exactly 20, so the gate lets the second click through
        // to level 10's info.
        using (GameRun game = Saved(10, stars: new[] { 2, 2, 2, 2, 2, 2, 2, 2, 2, 2 }))
        {
            string o = game.Play(commands);
            Assert.False(Line(Shown(o, 1), "TipsForm"));
            Assert.True(Line(Shown(o, 1), "Text10\n"));
        }
    }

    [Fact]
    public void OptionsKeepTheSlidersInPlayerPrefsSwitchTheJoystickChoiceAndReturnToTheMenu()
    {
        using GameRun game = Saved(0);
        // The second OnMove is expected to leave Move selected, not to toggle back. Only OnFix
        // restores Fix.
        string o = game.Play("wait 1", "call StartForm OnOption", "show OptionForm",
            "set OptionForm.musicSlider.value 0.3", "set OptionForm.soundSlider.value 0.7", "call OptionForm OnMove",
            "show OptionForm", "call OptionForm OnMove", "show OptionForm", "call OptionForm OnFix", "show OptionForm",
            "call OptionForm OnReturn", "show", "quit");
        Assert.Contains("Fix sprite=fix_btn_2", Shown(o, 1));
        Assert.Contains("Black", Shown(o, 1));
        Assert.DoesNotContain("Grey", Shown(o, 1));
        Assert.Contains("Music slider=0.30", Shown(o, 2));
        Assert.Contains("Fix sprite=fix_btn_1", Shown(o, 2));
        Assert.Contains("Move sprite=move_btn_2", Shown(o, 2));
        Assert.Contains("Fix sprite=fix_btn_1", Shown(o, 3));
        Assert.Contains("Fix sprite=fix_btn_2", Shown(o, 4));
        Assert.Contains("Move sprite=move_btn_1", Shown(o, 4));
        Assert.DoesNotContain("OptionForm", Shown(o, 5));
        Assert.Contains("StartForm", Shown(o, 5));
        JsonElement prefs = JsonDocument.Parse(File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.txt"))).RootElement;
        // PlayerPrefs.txt is JSON whose values carry a type prefix, here "f:" for floats.
        Assert.Equal("f:0.3", prefs.GetProperty("music").GetString());
        Assert.Equal("f:0.7", prefs.GetProperty("sound").GetString());

        // A second Play on the same GameRun reopens the options, and the sliders show the values
        // stored in the prefs file.
        string again = game.Play("wait 1", "call StartForm OnOption", "show OptionForm", "quit");
        Assert.Contains("Music slider=0.30", again);
        Assert.Contains("Sound slider=0.70", again);
    }

    [Fact]
    public void HelpUnlocksPagesByTheLevelReachedTurnsComicPagesShowsCreditsAndReturns()
    {
        using GameRun game = Saved(9);
        // The save has MaxLevelPass 9, which decides how many help entries are unlocked. The comic
        // page gets three down clicks, one more than it needs, then one up click.
        string o = game.Play("wait 1", "call StartForm OnHelp", "wait 0.5",
            "call HelpForm OnClickFrame1", "wait 3", "show HelpForm/InfoFrame", "call HelpForm OnClickReturnBtn", "wait 3",
            "call HelpForm OnClickFrame2", "wait 3", "show HelpForm/InfoFrame", "call HelpForm OnClickReturnBtn", "wait 3",
            "call HelpForm OnClickFrame3", "wait 3", "show HelpForm/InfoFrame", "call HelpForm OnClickDownBtn",
            "call HelpForm OnClickDownBtn", "call HelpForm OnClickDownBtn", "show HelpForm/InfoFrame",
            "call HelpForm OnClickUpBtn", "show HelpForm/InfoFrame", "call HelpForm OnClickReturnBtn", "wait 3",
            "call HelpForm OnClickFrame4", "wait 3", "show HelpForm/InfoFrame", "call HelpForm OnClickReturnBtn", "wait 3",
            "call HelpForm OnClickReturnBtn", "show", "quit");
        string npcs = Shown(o, 1);
        Assert.Contains("name label=\"摄像机\"", npcs);
        Assert.DoesNotContain("name label=\"侦察兵\"", npcs);
        // Splitting on the locked label yields one more piece than there are matches, so Length -
        // 1 counts the locked entries.
        Assert.Equal(4, npcs.Split("text label=\"未解锁\"").Length - 1);
        string items = Shown(o, 2);
        Assert.Contains("name label=\"伪装\"", items);
        Assert.Equal(5, items.Split("text label=\"未解锁\"").Length - 1);
        Assert.Contains("Manhua sprite=manhua_1", Shown(o, 3));
        Assert.Contains("UpBlack", Shown(o, 3));
        // Starting from page 1, three down clicks stop at page 3; the last click changes nothing,
        // and at the end the down button is replaced by DownBlack.
        Assert.Contains("Manhua sprite=manhua_3", Shown(o, 4));
        Assert.Contains("DownBlack", Shown(o, 4));
        Assert.DoesNotContain("DownBtn", Shown(o, 4));
        Assert.Contains("Manhua sprite=manhua_2", Shown(o, 5));
        Assert.Contains("UpBtn", Shown(o, 5));
        Assert.Contains("DownBtn", Shown(o, 5));
        Assert.Contains("ProductionInfo label=\"制作人", Shown(o, 6));
        Assert.DoesNotContain("HelpForm", Shown(o, 7));
        Assert.Contains("StartForm", Shown(o, 7));
    }

    [Fact]
    public void AboutClosesAndTheCollectionLightsTheTreasuresTakenInTheSave()
    {
        using GameRun game = Saved(3, treasures: new[] { 1 }, hidden: new[] { (2, 1) });
        // The save marks level 1's final treasure (slot 7) and level 2's hidden item 1 (slot 3).
        // These should appear as the lit entries "1-0" and "2-1".
        string o = game.Play("wait 1", "call StartForm OnAbout", "show", "call AboutForm OnClickReturnBtn", "show",
            "call StartForm OnShow", "wait 0.5", "show", "call ShowForm OnClose", "show", "quit");
        Assert.Contains("AboutForm", Shown(o, 1));
        Assert.Contains("StartForm", Shown(o, 1));
        Assert.DoesNotContain("AboutForm", Shown(o, 2));
        string show = Shown(o, 3);
        Assert.DoesNotContain("StartForm", show);
        Assert.Contains("level label=\"第30关\"", show);
        const string grey = " color=RGBA(0.235, 0.235, 0.235, 1.000)";
        // Lit entries print an empty sprite and no colour, while their neighbours "1-1" and "2-0"
        // stay grey.
        Assert.True(Line(show, "1-0 sprite=\n") && Line(show, "2-1 sprite=\n"));
        Assert.True(Line(show, "1-1 sprite=" + grey) && Line(show, "2-0 sprite=" + grey));
        // Only the two marked entries lose the grey tint; the count of grey colour strings pins
        // every other collection entry as unlit.
        Assert.Equal(148, show.Split(grey).Length - 1);
        Assert.Contains("StartForm", Shown(o, 4));
        Assert.DoesNotContain("ShowForm", Shown(o, 4));
    }
}
