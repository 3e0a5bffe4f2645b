// Job 23: the newbie guide. Dialogs (NewbieGuide/Dialog) that type their text out and answer a tap; the intro card
// that a level shows on its first visit (MainForm.GuideDialog); the tutorial level "0-1" (GuideForm01, TreasureGuide);
// the tools guide of 2-1's first loadout (GoodsForm.ChooseToolsGuide -> the shop's guide -> back to the loadout).
public class GuideTests
{
    /// <summary>
    /// The diamond trigger shape shared by the chest, the treasure and the exit; the hidden item
    /// uses the same points but starts with its collider disabled.
    /// </summary>
    const string Cell = "PolygonCollider2D(isTrigger=true, points=[(0,-0.2), (0.35,0), (0,0.2), (-0.35,0)])";

    // a small room; "0-1" also has what the tutorial's TreasureGuide leads to: the hidden item at grid (5,8) where
    // the guide walks the thief (aim "1": the tutorial has no place in the collection; "0-1" would index -1), a guard
    // far off, the chest with the final treasure in it at (8,9), the exit at (1,3) and the road signs
    static string Level(string id) =>
        $"# {id}: 测试关卡\n" +
        $"{id}: SceneMsg(map=(12,12))\n" +
        "  Start: MapEnterance(eventType=起点, position=(3,3), delete=[(0,0), (1,0), (0,1)])\n" +
        (id != "0-1" ? "" :
        "  HideItem at (1.05,3.02,0): MapEnterance(eventType=隐藏物品, aim=\"1\", position=(5,8)), " +
        "PolygonCollider2D(enabled=false, isTrigger=true, points=[(0,-0.2), (0.35,0), (0,0.2), (-0.35,0)])\n" +
        $"  Chest at (-0.35,3.82,0): MapEnterance(eventType=宝箱, aim=\"\", position=(8,9)), {Cell}\n" +
        $"  Treasure at (-0.35,3.82,0): MapEnterance(eventType=通过物品, aim=\"\", position=(8,9)), {Cell}\n" +
        $"  ExitDoor at (0.7,1.22,0): MapEnterance(eventType=出口, position=(1,3)), {Cell}\n" +
        "    door1: SpriteRenderer\n    door2 !inactive: SpriteRenderer\n" +
        "  Guard: NpcMsg(path=[(11,2), (11,4), (11,4)]), NpcBase(m_npcType=normal, moveSpeed=1.4, pursueSpeed=1.8, isMoneyEffective=true)\n" +
        "  Guide: TreasureGuide(HideTreasure2D=@HideItem, HidePos=@HidePos, HidePosition=@HideItem, TreasurePosition=@Chest, " +
        "BaoxiangPosition=@Chest, BaowuPosition=@Treasure, RoadSignObj=@Signs, SignItem=[@Signs/Sign], RoadSignBackObj=@Back, SignBackItem=[@Back/Sign])\n" +
        "    HidePos !inactive at (1.05,3.02,0): SpriteRenderer\n" +
        "    Signs !inactive\n      Sign at (0,3.42,0): SpriteRenderer, RoadSignItem\n" +
        "    Back !inactive\n      Sign at (0.35,1.82,0): SpriteRenderer, RoadSignItem\n");

    // title menu -> map -> level n -> level info -> start (and the loadout's GO, except for the tutorial)
    static string[] Enter(int n) => ToLevel(n).Append("wait 3")
        .Concat(n == 0 ? new string[0] : new[] { "call GoodsForm OnStart", "wait 1" }).ToArray();

    [Fact]
    public void ANewSaveStartsTheTutorialLevelAndItsGuideLeadsToTheWinScreen()
    {
        using GameRun game = new GameRun();
        // The scene must be registered before Play, so that loading level 0 finds this view under
        // "GameScene/0-1".
        game.Scene("GameScene/0-1", Level("0-1"));
        // The steal stage at "Prefabs/Steal/0" is what the chest opens in the tutorial; its goal
        // at x=200 is checked at step 12.
        game.Scene("Prefabs/Steal/0", "# 0: 偷宝箱舞台\n0: StealStage, UISprite\n  Goal at (200,0,0): StealGoal, BoxCollider2D(isTrigger=true, size=(60,60))\n");
        // There is no PastComic call, so the save is new: the comic shows first and its tap is the
        // way into level 0.
        string o = game.Play(new[] { "wait 1", "call CartoonForm OnClickTexture3" }.Concat(Enter(0)).Concat(new[] {
            "show",                                                     // 1: step 1, the buttons cut out
            "call MaimForm/Tap OnPress true", "show Dialog",            // 2: typing
            "call RightUp/Tap OnPress true", "show Dialog",             // 3: the whole text
            "call RightUp/Tap OnPress true", "wait 0.5", "show Guide1", // 4: two hands show the pinch
            "pinch in", "wait 1.2", "show", "touch 400 240", "wait 0.5", "show",   // 5, 6: step 5
            "joystick 0 1 1.5", "wait 4", "show",                     // 7: walked to the hidden item
            "touch 485 242", "wait 0.5", "show" }).Concat(Tap("MiddleDown", 2)).Concat(new[] { "show" })   // 8, 9: taken; the guard
            .Concat(Tap("MiddleDown", 1)).Concat(Tap("NpcNormal", 1)).Concat(Tap("RightUp", 1)).Concat(new[] { "call MainForm OpenBag", "wait 0.5" })
            .Concat(Tap("LeftUp", 1)).Concat(new[] { "call Grid0 OnPress true", "call Grid0 OnPress false", "wait 0.3" })
            .Concat(Tap("ThrowMoney", 1)).Concat(Tap("RightUp", 1)).Concat(new[] { "wait 2", "call MainForm OnPickUp", "wait 0.3",
            "call MainForm OpenBag", "wait 0.5", "call Grid0 OnPress true", "call Grid0 OnPress false", "wait 0.3" })
            .Concat(Tap("ThrowMoney", 1)).Concat(new[] { "show", "wait 2.5",                            // 10: the money lures him
            "joystick 0 1 0.3", "wait 0.5", "show", "click 385 262", "wait 1", "show" })                // 11, 12: chest, steal game
            .Concat(Tap("LeftUp", 1)).Concat(new[] { "click 100 400", "call StealForm OnPress", "click 180 400", "wait 0.5", "show",
            "touch 385 262", "wait 0.5", "show" }).Concat(Tap("MiddleDown", 1))                        // 13, 14: final treasure
            .Concat(new[] { "joystick 0.37 -0.93 1.8", "wait 8", "show", "quit" }).ToArray());   // 15: out through the exit

        // Shown(o, n) is the n-th "show" of the script, numbered as in the comments above.
        string step1 = Shown(o, 1);
        Assert.Contains("Guide1", step1);
        // Dropping \r lets the \n in the pattern match whatever line ending the output uses.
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
        Assert.Contains("label=\"拿取了隐", Shown(o, 8));
        Assert.Matches(@"MiddleDown\s+Texture\s+Label label=""在", Shown(o, 9));   // typing, the guard cut out
        Assert.Contains("label=\"干的漂", Shown(o, 10));
        Assert.Contains("label=\"这就是最终", Shown(o, 11));
        string steal = Shown(o, 12);
        Assert.Contains("Goal at (200.0, 0.0, 0.0)", steal);        // the tutorial's stage, the hand showing the way
        Assert.Matches(@"LeftUp\s+Texture\s+Label label=""小心的移出来", steal);
        Assert.Matches(@"HandsToPos\s+Hand", steal);
        Assert.Contains("label=\"点WOW!", Shown(o, 13));
        Assert.Contains("label=\"撤退吧", Shown(o, 14));
        string win = Shown(o, 15);
        Assert.Contains("WinForm", win);
        Assert.Contains("Next sprite=next", win);
        Assert.DoesNotContain("MainForm", win);                    // the HUD is closed behind the win screen
        // PlayerPrefs.txt keeps each value with a type prefix: "s:" for strings, "f:" for floats
        // (see MenuTests).
        Assert.Contains("\"NpcPassedCount\": \"s:010020030", File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.txt")));
    }

    // `n` dialogs of this type, each tapped twice: the text shown whole, then its answer
    static IEnumerable<string> Tap(string type, int n) => Enumerable.Range(0, n).SelectMany(_ =>
        new[] { $"call {type}/Tap OnPress true", $"call {type}/Tap OnPress true", "wait 0.3" });

    [Fact]
    public void AnIntroCardShowsOnTheFirstVisitOnlyAndTheJoystickWaitsForIt()
    {
        using GameRun game = new GameRun();
        // MaxLevelPass 17 makes 18 the next open level, not yet visited, so its card is due.
        game.PastComic(17);
        game.Scene("GameScene/18-1", Level("18-1"));
        string o = game.Play(Enter(18).Concat(new[] { "wait 0.1", "show",       // a moment the typing cursor shows
            "call ToolsAny/Tap OnPress true", "show Dialog", "call ToolsAny/Tap OnPress true", "wait 0.2", "show Dialog",
            "call ToolsAny/Tap OnPress true", "call ToolsAny/Tap OnPress true", "show",
            "call MainForm OnPause", "call PauseForm OnReStart", "wait 3", "call GoodsForm OnStart", "wait 1", "show", "quit" }).ToArray());

        string card = Shown(o, 1);
        // While the text is still typing, the label ends in the cursor "|"; after one tap the full
        // text has no "|".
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
        // With 17 passed, 16-1 counts as already passed, so no card.
        game.PastComic(17);
        game.Scene("GameScene/16-1", Level("16-1"));
        string o = game.Play(Enter(16).Append("show").Append("quit").ToArray());

        Assert.DoesNotContain("ToolsAny", Shown(o, 1));
        Assert.Contains("New joystick", Shown(o, 1));
        Assert.Contains("\"s:" + Guide + "\"", File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.txt")));
    }

    [Fact]
    public void TheFirstLoadoutOf21GuidesABoxPurchaseWithTheGivenGoldOnce()
    {
        using GameRun game = new GameRun();
        game.PastComic(1);
        game.Scene("GameScene/2-1", Level("2-1"));
        // ToLevel without the GO, so the loadout stays open and its guide runs there.
        string o = game.Play(ToLevel(2).Concat(new[] { "wait 3", "show" }).Concat(Tap("LeftUp", 3))     // 1: the loadout's guide
            .Concat(new[] { "call TipsForm OnClickOK", "wait 1", "show" }).Concat(Tap("LeftUp", 1))      // 2: 去商城
            .Concat(Tap("MiddleDown", 3)).Concat(Tap("LeftUp", 2)).Concat(new[] { "wait 1", "show GoodsForm/Own" })  // 3: bought, back
            .Concat(Tap("LeftUp", 4)).Concat(new[] { "wait 1", "show", "quit" }).ToArray());           // 4: GO

        Assert.Matches(@"GoodsForm[\s\S]*LeftUp\s+Texture\s+Label label=""箭头指向的道具", Shown(o, 1));
        // 300 is the gold the guide hands out for the purchase.
        Assert.Matches(@"LeftUp\s+Texture\s+Label label=""一分[\s\S]*HaveMoney label=""300""", Shown(o, 2));
        // The box costs 148 of the 300, which leaves the 152 checked in the save below.
        Assert.Contains("TalkingData: MoneyBuyItme 箱子 1 148 2-1关", o);
        Assert.Matches(@"Box\s+Icon sprite=box\s+Num label=""1""", Shown(o, 3));
        Assert.Matches(@"LeftUp\s+Texture\s+Label label=""手[\s\S]*MainForm[\s\S]*Grid1\s+Icon sprite=box", Shown(o, 4));  // HUD, box guide
        // 152 = 300 − 148 gold left, then the one box bought.
        Assert.Equal(new[] { 152, 1, 0, 0, 0, 0, 0, 0, 0 }, ShopTests.Saved(game.DataDir));
        // A second Play on the same GameRun keeps its DataDir, so the guide's "seen" mark carries
        // over.
        string again = game.Play(ToLevel(2).Concat(new[] { "wait 3", "show", "quit" }).ToArray());
        Assert.Contains("GoodsForm", again);
        Assert.DoesNotContain("LeftUp", again);                    // seen once: no guide the second time
    }
}
