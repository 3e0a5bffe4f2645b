// Jobs 19-21: keys and doors, teleports, hidden treasure, chest and steal game, final treasure, exit and win.
// Each test writes its own small rooms (8x8, the camera stands at (1.2, 2.4), so world (x, y) is on screen at
// (400 + 100(x - 1.2), 240 + 100(y - 2.4))); the thief starts on grid (1,1) = world (0, 0.82).
using System.Text.Json;

public class ObjectiveTests
{
    // a trigger diamond of one grid cell around the object's own position
    const string Cell = "PolygonCollider2D(isTrigger=true, points=[(0,-0.2), (0.35,0), (0,0.2), (-0.35,0)])";

    /// <summary>
    /// Every line is indented two spaces under the room's own object.
    /// </summary>
    static string Room(string id, params string[] lines) =>
        $"# {id}: 测试房间\n{id}: SceneMsg(map=(8,8))\n" + string.Concat(lines.Select(l => "  " + l + "\n"));

    /// <summary>
    /// The listed cells around the start are removed from the room.
    /// </summary>
    const string Start = "Start: MapEnterance(eventType=起点, position=(1,1), delete=[(0,0), (1,0), (0,1)])";

    // a save past the intro comic, nothing passed
    static GameRun Game()
    {
        GameRun game = new GameRun();
        game.PastComic(0);
        return game;
    }

    // title menu -> level 1 -> loadout -> GO, then `more`, then quit
    static string Play(GameRun game, params string[] more) =>
        game.Play(ToLevel(1).Concat(new[] { "wait 3", "call GoodsForm OnStart", "wait 1" }).Concat(more).Append("quit").ToArray());

    [Fact]
    public void AKeyOpensTheLockedDoorToTheNextRoomAFakeDoorTricksAndTheTeleportKeepsTheKeys()
    {
        using GameRun game = Game();
        game.Scene("GameScene/1-1", Room("1-1", Start,
            "Key at (-0.35,1.02,0): MapEnterance(eventType=钥匙, aim=\"key1\", position=(2,1)), " + Cell,
            "Fake at (0.35,0.62,0): FakeDoor, " + Cell,
            "Door at (0.7,1.22,0): MapEnterance(eventType=锁着的门, aim=\"1-2\", NeedID=\"key1\", position=(2,2))",
            "  DoorArea: PolygonCollider2D(isTrigger=true, points=[(-0.6,-0.3), (0.6,-0.3), (0.6,0.3), (-0.6,0.3)])",
            "  Area2: PolygonCollider2D(isTrigger=true, points=[(-0.15,0.35), (0.15,0.35), (0.15,0.7), (-0.15,0.7)])",
            "  Enter: CircleCollider2D(isTrigger=true, radius=0.1)",
            "  Effect: Animator"));
        game.Scene("GameScene/1-2", Room("1-2",
            "Tele at (0,1.22,0): MapEnterance(eventType=传送门, aim=\"1-3\", position=(3,3)), " + Cell));
        game.Scene("GameScene/1-3", Room("1-3",
            "Key1 at (0.35,1.42,0): MapEnterance(eventType=钥匙, aim=\"key1\", position=(2,3)), " + Cell,
            "Key2 at (-0.35,1.42,0): MapEnterance(eventType=钥匙, aim=\"key2\", position=(3,2)), " + Cell));
        // The clicks follow the screen mapping. 315 62 is world (0.35, 0.62), the fake door; 350
        // 174 is (0.7, 1.74), inside the door's Area2; 245 102 is (-0.35, 1.02), the key.
        string o = Play(game,
            "joystick 0.5 -0.25 0.3", "click 315 62", "show TipsForm", "call TipsForm OnClickNo",      // fake door
            "click 315 62", "show TipsForm", "call TipsForm OnClickOK",                                 // cancelled: again
            "joystick 0 1 0.3", "click 350 174", "show TipsForm", "call TipsForm OnClickNo",            // door, no key
            "click 350 174", "show TipsForm", "call TipsForm OnClickOK",
            "joystick -1 0 0.5", "click 245 102", "show MovingObj", "wait 2", "show MovingObj",        // the key
            "joystick 1 0 0.5", "click 350 174", "joystick 1 0 0.3", "wait 1",                          // open, go in
            "show MainObject/GameObject", "show",
            "joystick 0 1 0.25", "wait 1", "show MainObject/GameObject", "show RoleModel");             // teleport

        Assert.Contains("label=\"你被骗了 假门噢！\"", Shown(o, 1));
        Assert.Contains("label=\"你被骗了 假门噢！\"", Shown(o, 2));
        Assert.Contains("label=\"需要钥匙哦！\"", Shown(o, 3));
        Assert.Contains("label=\"需要钥匙哦！\"", Shown(o, 4));
        // At one decimal, the key's cell (-0.35, 1.02) is shown as (-0.3, 1.0).
        Assert.Contains("  8 at (-0.3, 1.0, 0.0)", Shown(o, 5));     // from the key's cell to the thief, then gone
        Assert.DoesNotContain("8", Shown(o, 6));
        Assert.Contains("1-2", Shown(o, 7));
        string hud = Shown(o, 8);
        Assert.Contains("MainForm", hud);                            // the same level goes on: no loadout again
        Assert.DoesNotContain("GoodsForm", hud);
        string room3 = Shown(o, 9);
        Assert.Contains("1-3", room3);
        Assert.DoesNotContain("Key1", room3);                        // key1 was kept: not shown again
        Assert.Contains("Key2", room3);
        // The thief lands at (0, 1.62), the cell (3,3) named by the teleport. The Replace folds a
        // printed negative zero into "0.0".
        Assert.StartsWith(" RoleModel\nRoleModel at (0.0, 1.6,", Shown(o, 10).Replace("-0.0", "0.0"));

        // a sliding door (LockedDoor): clicked with the key it opens once, one height up, however often it is clicked
        using GameRun slide = Game();
        slide.Scene("GameScene/1-1", Room("1-1", Start,
            "Key at (-0.35,1.02,0): MapEnterance(eventType=钥匙, aim=\"key1\", position=(2,1)), " + Cell,
            "Door at (0.7,1.22,0): MapEnterance(eventType=锁着的门, aim=\"1-2\", NeedID=\"key1\", position=(2,2)), LockedDoor, " +
            "PolygonCollider2D(isTrigger=true, points=[(-0.6,-0.3), (0.6,-0.3), (0.6,0.3), (-0.6,0.3)])",
            "  door2", "  DoorArea", "  Area2", "  Enter"));
        // 350 122 is world (0.7, 1.22), the door itself. It is clicked three times to show that
        // the slide happens only once.
        o = Play(slide, "joystick 0.5 -0.25 0.3", "joystick 0 1 0.3", "joystick -1 0 0.5", "click 245 102", "wait 2", "joystick 1 0 0.5",
            "click 350 122", "wait 1", "click 350 122", "wait 3", "show MainObject/GameObject", "click 350 122", "wait 3", "show MainObject/GameObject");
        Assert.Contains("door2 at (0.0, 1.4, 0.0)", Shown(o, 1));
        Assert.Contains("door2 at (0.0, 1.4, 0.0)", Shown(o, 2));
    }

    // one room: hidden item "1-1", the chest, the final treasure "1-0" and the exit door; the steal stage of level 1
    // has its goal 200 to the right of the chest that the player drags
    static GameRun TreasureLevel()
    {
        GameRun game = Game();
        game.Scene("GameScene/1-1", Room("1-1", Start,
            "Hide at (0.35,1.02,0): MapEnterance(eventType=隐藏物品, aim=\"1-1\", position=(1,2)), " + Cell,
            "Chest at (-0.35,1.02,0): MapEnterance(eventType=宝箱, aim=\"1-0\", position=(2,1)), " + Cell,
            "Treasure at (0,1.62,0): MapEnterance(eventType=通过物品, aim=\"1-0\", position=(3,3)), " + Cell,
            "ExitDoor at (0,2.42,0): MapEnterance(eventType=出口, position=(5,5)), " + Cell,
            "  door1: SpriteRenderer",
            "  door2 !inactive: SpriteRenderer"));
        game.Scene("Prefabs/Steal/1", "# 1: 偷宝箱舞台\n1: StealStage, UISprite\n" +
            "  Goal at (200,0,0): StealGoal, BoxCollider2D(isTrigger=true, size=(60,60))\n");
        return game;
    }

    // at the chest: open the steal game and drag the chest 80 pixels to the right onto the goal
    static readonly string[] Steal = { "click 245 102", "wait 1", "show StealForm", "click 100 400",
        "call StealForm OnPress", "click 180 400", "wait 0.5" };

    [Fact]
    public void TheHiddenTreasureAndTheFinalTreasureFromTheChestAreSavedAndOpenTheExitDoor()
    {
        using GameRun game = TreasureLevel();
        // 315 102 is (0.35, 1.02), the hidden item, and 280 162 is (0, 1.62), the final treasure.
        string o = Play(game, new[] {
            "joystick 1 0.57 0.25", "touch 315 102", "wait 2", "show 1-1",                     // hidden treasure
            "joystick -0.5 0.87 0.45", "touch 280 162", "show 1-1",                             // treasure: chest first
            "joystick -0.5 -0.87 0.45" }.Concat(Steal).Concat(new[] { "show",
            "joystick 0.5 0.87 0.45", "touch 280 162", "wait 2", "show 1-1" }).ToArray());

        Assert.DoesNotContain("Hide", Shown(o, 1));
        Assert.Contains("Treasure", Shown(o, 2));                    // the chest is not yet stolen
        Assert.Contains("Goal at (200.0, 0.0, 0.0)", Shown(o, 3));   // the level's stage in the steal game
        string back = Shown(o, 4);
        Assert.DoesNotContain("StealForm", back);
        Assert.Contains("New joystick", back);
        string room = Shown(o, 5);
        Assert.DoesNotContain("Chest", room);
        Assert.DoesNotContain("Treasure", room);
        Assert.Contains("door2", room);                              // the exit door is open
        Assert.DoesNotContain("door1", room);

        // This second run reuses the same data folder, so it sees what the first run saved. An
        // empty sprite with no colour means lit; never-found 1-2 stays grey.
        string again = game.Play("wait 1", "call StartForm OnShow", "wait 0.5", "show ShowForm/box1", "quit");
        const string grey = " color=RGBA(0.235, 0.235, 0.235, 1.000)";
        Assert.Contains("1-0 sprite=\n", again);                     // the collection lights both
        Assert.Contains("1-1 sprite=\n", again);
        Assert.Contains("1-2 sprite=" + grey, again);
    }

    [Fact]
    public void TheExitOpensTheWinScreenWhoseScoreAndStarsAreSavedAndShownOnTheMap()
    {
        using GameRun game = TreasureLevel();
        string o = Play(game, new[] { "joystick -1 0.57 0.25" }.Concat(Steal).Concat(new[] {
            "joystick 0.5 0.87 0.45", "touch 280 162", "joystick 0 1 0.55", "show", "wait 8", "show WinForm",
            "call WinForm OnClickTime", "show WinForm/Info", "call WinForm OnClickTime", "call WinForm OnReTurn", "wait 1", "show" }).ToArray());

        string counting = Shown(o, 2);
        Assert.Contains("WinForm", counting);
        Assert.DoesNotContain("MainForm", counting);
        Assert.Matches(@"Score label=""\d+""", counting);
        string win = Shown(o, 3);
        Assert.Contains("Star2", win);                               // two stars for about 27000
        Assert.DoesNotContain("Star3", win);
        Assert.Contains("Next", win);
        Assert.Contains("Restart", win);
        Assert.Contains("Info label=\"", Shown(o, 4));
        Assert.Contains("LevelForm", Shown(o, 5));

        Dictionary<string, string> prefs = JsonSerializer.Deserialize<Dictionary<string, string>>(
            File.ReadAllText(Path.Combine(game.DataDir, "PlayerPrefs.txt")));
        Assert.Equal("i:1", prefs["MaxLevelPass"]);
        // [2..] drops the "i:" type prefix that the prefs file puts before each value.
        Assert.InRange(int.Parse(prefs["Score1"][2..]), 20001, 31998);
        Assert.StartsWith("s:011", prefs["NpcPassedCount"]);          // level 1 counted as passed

        string again = game.Play("wait 1", "call StartForm OnStart", "wait 1", "show LevelForm/Scale/Map/Star1", "quit");
        Assert.Contains("Sprite1", again);
        Assert.Contains("Sprite2", again);
        Assert.DoesNotContain("Sprite3", again);
    }

    [Fact]
    public void TheWinScreenKeepsEachLevelsOwnBestScoreAndALowerScoreLeavesItAsItIs()
    {
        using GameRun game = TreasureLevel();
        string prefs = Path.Combine(game.DataDir, "PlayerPrefs.txt"), scenes = game.ScenesDir;
        // Every "{" gets the Score1 entry, so this needs the prefs file to be a flat object.
        File.WriteAllText(prefs, File.ReadAllText(prefs).Replace("{", "{\"Score1\": \"i:99999\", ")
            .Replace(GameRun.Guide, "011021" + GameRun.Guide[6..]));           // the tools guide of level 2 already seen
        // This renames every "1-" in level 1's room, which gives level 2 its own aims ("2-1",
        // "2-0") and its own room id.
        game.Scene("GameScene/2-1", File.ReadAllText(Path.Combine(scenes, "GameScene/1-1_Android.unity3d")).Replace("1-", "2-"));
        game.Scene("Prefabs/Steal/2", File.ReadAllText(Path.Combine(scenes, "Prefabs/Steal/1_Android.unity3d")));
        string[] win = new[] { "wait 3", "call GoodsForm OnStart", "wait 1", "joystick -1 0.57 0.25" }.Concat(Steal).Concat(new[] {
            "joystick 0.5 0.87 0.45", "touch 280 162", "joystick 0 1 0.55", "wait 8", "call WinForm OnClickTime",
            "show WinForm/Info", "call WinForm OnNext", "wait 0.6", "show LevelForm/Scale/Map", "wait 3" }).ToArray();
        // After the first win, OnNext leaves the player on the map. LevelInfoForm OnStart then
        // plays the next level with the same steps.
        string o = game.Play(ToLevel(1).Concat(win).Append("call LevelInfoForm OnStart").Concat(win).Append("quit").ToArray());

        Assert.Contains("最佳成绩:99999\\n", Shown(o, 2));           // level 1's stored best stays
        Assert.Matches(@"通关成绩:(\d+)\\n最佳成绩:\1\\n", Shown(o, 5));  // level 2's own best: this first win
        Assert.Contains("BlackHouse2 sprite= at (0.0, 18.0, 0.0)", Shown(o, 3));   // next: the map, the next house grows in
        Assert.Contains("BlackHouse3 sprite= at (0.0, 18.0, 0.0)", Shown(o, 6));   // and so does the one after
        Assert.Contains("\"Score1\": \"i:99999\"", File.ReadAllText(prefs));
        Assert.Matches("\"Score2\": \"i:[1-9]", File.ReadAllText(prefs));
    }
}
