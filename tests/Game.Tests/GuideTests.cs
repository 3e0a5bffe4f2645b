// Job 23: the newbie guide. Dialogs (NewbieGuide/Dialog) that type their text out and answer a tap; the intro card
// that a level shows on its first visit (MainForm.GuideDialog); the tutorial level "0-1" (GuideForm01, TreasureGuide).
public class GuideTests
{
    // a small room; "0-1" also has the hidden item at grid (5,8) and the tutorial's TreasureGuide
    static string Level(string id) =>
        $"# {id}: 测试关卡\n" +
        $"{id}: SceneMsg(map=(12,12))\n" +
        "  Start: MapEnterance(eventType=起点, position=(3,3), delete=[(0,0), (1,0), (0,1)])\n" +
        (id != "0-1" ? "" :
        "  HideItem at (1.05,3.02,0): MapEnterance(eventType=隐藏物品, aim=\"0-1\", position=(5,8)), PolygonCollider2D(enabled=false, isTrigger=true, points=[(0,0.22), (0.35,0.42), (0,0.62), (-0.35,0.42)])\n" +
        "  Guide: TreasureGuide(HideTreasure2D=@HideItem, HidePos=@HidePos, HidePosition=@HideItem)\n" +
        "    HidePos !inactive at (1.05,3.02,0): SpriteRenderer\n");

    // title menu -> map -> level n -> level info -> start (and the loadout's GO, except for the tutorial)
    static string[] Enter(int n) => ToLevel(n).Append("wait 3")
        .Concat(n == 0 ? new string[0] : new[] { "call GoodsForm OnStart", "wait 1" }).ToArray();

    [Fact]
    public void ANewSaveStartsTheTutorialLevelAndItsGuideLeadsToTheHiddenItem()
    {
        using GameRun game = new GameRun();
        game.Scene("GameScene/0-1", Level("0-1"));
        string o = game.Play(new[] { "wait 1", "call CartoonForm OnClickTexture3" }.Concat(Enter(0)).Concat(new[] {
            "show",                                                     // 1: step 1, the buttons cut out
            "call MaimForm/Tap OnPress true", "show Dialog",            // 2: typing
            "call RightUp/Tap OnPress true", "show Dialog",             // 3: the whole text
            "call RightUp/Tap OnPress true", "wait 0.5", "show Guide1", // 4: two hands show the pinch
            "pinch in", "wait 1.2", "show", "touch 400 240", "wait 0.5", "show",   // 5, 6: step 5
            "joystick 0 1 1.5", "wait 4", "show", "quit" }).ToArray());   // 7: walked to the hidden item

        string step1 = Shown(o, 1);
        Assert.Contains("Guide1", step1);
        Assert.Matches(@"Dialog at .*\n    MaimForm\n      Texture\n      Tap", step1.Replace("\r", ""));  // holes, no plain dim
        Assert.Matches(@"RightUp\s+Background\s+Label label=""唔""", Shown(o, 2));
        Assert.Contains("label=\"唔,大侠?先学最基本的吧!\"", Shown(o, 3));
        string pinch = Shown(o, 4);
        Assert.Contains("SceneScale", pinch);
        Assert.Contains("HandLeft", pinch);
        Assert.Matches(@"LeftUp\s+Background\s+Label label=""点击任意", Shown(o, 5));   // the note after the pinch
        string step5 = Shown(o, 6);
        Assert.Matches(@"EasyTouch\s+Hand sprite=hand", step5);
        Assert.Contains("New joystick", step5);
        Assert.Matches(@"RightUp\s+Texture\s+Label label=""现在", step5);
        string hidden = Shown(o, 7);
        Assert.DoesNotContain("Guide1", hidden);                   // the tutorial form is gone after the first push
        Assert.Matches(@"MiddleDown\s+Texture\s+Label label=""隐藏物品~好东西当然要拿走~""", hidden);
        Assert.Contains("HandsClick", hidden);
        Assert.DoesNotContain("New joystick", hidden);
    }

    [Fact]
    public void AnIntroCardShowsOnTheFirstVisitOnlyAndTheJoystickWaitsForIt()
    {
        using GameRun game = new GameRun();
        game.PastComic(17);
        game.Scene("GameScene/18-1", Level("18-1"));
        string o = game.Play(Enter(18).Concat(new[] { "show",
            "call ToolsAny/Tap OnPress true", "show Dialog", "call ToolsAny/Tap OnPress true", "wait 0.2", "show Dialog",
            "call ToolsAny/Tap OnPress true", "call ToolsAny/Tap OnPress true", "show",
            "call MainForm OnPause", "call PauseForm OnReStart", "wait 3", "call GoodsForm OnStart", "wait 1", "show", "quit" }).ToArray());

        string card = Shown(o, 1);
        Assert.Matches(@"ToolsSprite sprite=npc5.*\s+ToolsName label=""狗"".*\s+Label label=""速度[^""]*\|""", card);
        Assert.DoesNotContain("New joystick", card);
        Assert.Matches(@"Label label=""速度:慢\\n视野范围:短且宽\\n能力:[^|]*""", Shown(o, 2));  // a tap shows it all
        Assert.Matches(@"ToolsName label=""狗骨头"".*\s+Label label=""类型", Shown(o, 3));     // the dog's card leads to the bone's
        string playing = Shown(o, 4);
        Assert.DoesNotContain("ToolsAny", playing);
        Assert.Contains("New joystick", playing);
        string again = Shown(o, 5);                                // restarted: no card the second time
        Assert.DoesNotContain("ToolsAny", again);
        Assert.Contains("New joystick", again);
        Assert.Contains("\"s:011020030040050060070081090", File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.txt")));
    }

    [Fact]
    public void ALevelAlreadyPassedShowsNoCard()
    {
        using GameRun game = new GameRun();
        game.PastComic(17);
        game.Scene("GameScene/16-1", Level("16-1"));
        string o = game.Play(Enter(16).Append("show").Append("quit").ToArray());

        Assert.DoesNotContain("ToolsAny", Shown(o, 1));
        Assert.Contains("New joystick", Shown(o, 1));
        Assert.Contains("\"s:" + Guide + "\"", File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.txt")));
    }
}
