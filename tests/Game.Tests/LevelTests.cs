// Jobs 13-15: play a level from the level map: loading, the loadout (GoodsForm), the HUD (MainForm), moving the
// thief with the joystick, the camera and the zoom, pause. Each test writes its own small level view.
using System.Text.RegularExpressions;

public class LevelTests
{
    // a W x H room: the start entrance at grid `start`, the exit in the far corner, one guard patrolling far away
    // (from grid (W-1,0) to (W-1,`to`))
    static string Level(string id, int w, int h, string start, int to = 1) =>
        $"# {id}: 测试关卡\n" +
        $"{id}: SceneMsg(map=({w},{h}))\n" +
        $"  Start: MapEnterance(eventType=起点, position={start}, delete=[(0,0), (1,0), (0,1)])\n" +
        $"  Exit: MapEnterance(eventType=出口, position=({w - 1},{h - 1})), PolygonCollider2D(isTrigger=true, points=[(0,0.22), (0.35,0.42), (0,0.62), (-0.35,0.42)])\n" +
        $"  Guard: NpcMsg(path=[({w - 1},0), ({w - 1},{to})]), NpcBase(m_npcType=normal, moveSpeed=1.4, pursueSpeed=1.8, isMoneyEffective=true, " +
        "isBoxEffective=true, isNeedleEffective=true, isFlowerEffective=true, isPoisonEffective=true, isPretendEffective=true, isMedicineEffective=true)\n";

    // title menu -> level n -> start -> loaded (the loading screen seen on the way), then `more`, then quit
    static string[] Cmds(int n, params string[] more) =>
        ToLevel(n).Concat(new[] { "wait 0.1", "show LoadingForm", "wait 3" }).Concat(more).Append("quit").ToArray();

    [Fact]
    public void StartingALevelLoadsItAndTheLoadoutGoesIntoTheHud()
    {
        using GameRun game = new GameRun();
        game.PastComic(0);
        // InData changes the save before Play; SaveData writes it so that the loadout sees 3
        // money.
        game.InData(dm => { dm.IM.AddItme(3, (int)GoodsType.money); dm.SaveData(); });   // 3 of the money tool owned
        game.Scene("GameScene/1-1", Level("1-1", 6, 4, "(1,1)"));
        string o = game.Play(Cmds(1, "joystick 1 0 1", "show GoodsForm", "show MainObject/BG", "show RoleModel", "show NPC_Nor",
            "call Own/Money OnPress true", "show GoodsForm", "call GoodsForm OnStart", "wait 1.2", "show MainForm", "show EasyTouchForm"));

        // At 0.1 s the bar is mid-way, so only the two-decimal form of the fill is fixed.
        Assert.Matches(@"ProgressBar sprite=loading_bar fill=0\.\d\d", Shown(o, 1));
        // The joystick command fails because no joystick exists while the loadout is open.
        Assert.Contains("error: no active joystick", o);      // no moving while choosing the loadout
        string goods = Shown(o, 2);
        Assert.Matches(@"Own\s+Money\s+Icon sprite=money\s+Num label=""3""", goods);
        // The text before "ToolBox" is the owned row only.
        Assert.DoesNotContain("Box", goods.Split("ToolBox")[0]);        // the box is not yet known at level 1
        Assert.Matches(@"Fix\s+Icon sprite=money\s+Num label=""1""", goods);   // Data/ITEM: level 1 gives 1 money

        // 6 x 4 floor tiles, the corners and edges of their kinds, the thief on grid (1,1), the guard loaded
        string bg = Shown(o, 3);
        // A 6 x 4 room gives 24 floor tiles.
        Assert.Equal(24, Regex.Matches(bg, @"^  Floor\d", RegexOptions.Multiline).Count);
        foreach (string kind in new[] { "Floor1", "Floor3", "Floor5", "Floor7", "Floor9" }) Assert.Contains(kind, bg);
        // Grid (1,1) lands at world (0, 0.8); grid (2,2) in the pause test lands at y 1.2.
        Assert.Equal(new[] { 0f, 0.8f }, At(Shown(o, 4)).Take(2).Select(v => (float)Math.Round(v, 1)));
        Assert.Contains("NPC_Nor", Shown(o, 5));

        string chosen = Shown(o, 6);
        Assert.Matches(@"Slot1\s+Icon sprite=money\s+Num label=""3""", chosen);
        Assert.DoesNotContain("label=\"3\"", chosen.Split("ToolBox")[0]);   // taken out of the owned row

        string hud = Shown(o, 7);
        Assert.Matches(@"Grid0\s+Icon sprite=money\s+Num label=""1""", hud);
        Assert.Matches(@"Grid1\s+Icon sprite=money\s+Num label=""3""", hud);
        Assert.Matches(@"S1 sprite=1", hud);                  // the timer counts seconds
        Assert.DoesNotContain("SpeedUp", hud);                 // speed-up only from level 11
        Assert.Contains("New joystick", Shown(o, 8));
    }

    [Fact]
    public void TheJoystickMovesTheThiefWithSpeedUpTheCameraFollowsAndPinchZooms()
    {
        using GameRun game = new GameRun();
        game.PastComic(10);
        game.Scene("GameScene/11-1", Level("11-1", 16, 16, "(7,7)"));
        string o = game.Play(Cmds(11, "call GoodsForm OnStart", "wait 1", "show RoleModel",
            "joystick 1 0 1", "show RoleModel", "show \"Main Camera\"",
            "call MainForm OnPressSpeedUpBtn", "call MainForm OnReleaseSpeedUpBtn", "joystick 1 0 1", "show RoleModel",
            "show EasyTouchForm", "joystick 0 1 0.5", "show RoleModel",
            "pinch in", "wait 1", "show \"Main Camera\"", "show MainForm", "pinch out", "show \"Main Camera\"", "show"));

        float[] start = At(Shown(o, 2)), walked = At(Shown(o, 3)), cam = At(Shown(o, 4));
        float step = walked[0] - start[0];
        // One second of plain walking covers about 1.5 world units.
        Assert.InRange(step, 1.4f, 1.6f);                        // 1 s of plain walking to the right
        // The third argument is the number of decimal places compared.
        Assert.Equal(start[1], walked[1], 2);
        Assert.Equal(walked[0], cam[0], 1);                      // the camera keeps the thief in the middle
        Assert.Equal(walked[1], cam[1], 1);

        float fast = At(Shown(o, 5))[0] - walked[0];
        Assert.InRange(fast, step * 1.4f, step * 1.6f);          // speed-up: 1.5 times as fast
        // One second of speed-up leaves the radial fill just above 0.9.
        Assert.Matches(@"RadialSprite sprite=speed_radial fill=0\.9[0-9]", Shown(o, 6));  // and it drains

        float[] up = At(Shown(o, 7));
        // Walking up raises both y and z, so the z coordinate follows depth.
        Assert.True(up[1] > walked[1] && up[2] > walked[2], Shown(o, 7));                // further up is deeper

        string zoomed = Shown(o, 8), hud = Shown(o, 9);
        // 6.00 is the size for the whole 16 x 16 map; 2.40 is the size while following.
        Assert.Contains("size=6.00", zoomed);                    // the whole map
        Assert.DoesNotContain("Pause", hud);
        Assert.DoesNotContain("Tools", hud);
        Assert.Contains("size=2.40", Shown(o, 10));
        Assert.Equal(up[1], At(Shown(o, 10))[1], 1);            // following again
        Assert.Contains("New joystick", Shown(o, 11));
        Assert.Contains("Pause", Shown(o, 11));
    }

    [Fact]
    public void PauseStopsTheLevelThenContinuesRestartsOrGoesBackToTheMap()
    {
        using GameRun game = new GameRun();
        game.PastComic(0);
        game.Scene("GameScene/1-1", Level("1-1", 10, 10, "(2,2)", 6));
        string o = game.Play(Cmds(1, "call Own/Money OnPress true", "show ToolBox", "call GoodsForm OnStart", "wait 2",
            "call MainForm OnPause", "show NPC_Nor", "wait 3", "show", "show NPC_Nor",
            "call PauseForm OnContinue", "wait 1", "show", "show NPC_Nor", "call MainForm OpenOption", "wait 0.3", "show OptionForm",
            "call OptionForm OnReturn", "joystick 0 1 0.5", "show RoleModel",
            "call MainForm OnPause", "call PauseForm OnReStart", "wait 3", "show", "show RoleModel",
            "call GoodsForm OnStart", "wait 1", "call MainForm OnPause", "call PauseForm OnReTurn", "wait 1", "show", "show RoleModel"));

        // This save owns no money, so the chosen slot stays empty.
        Assert.Matches(@"Slot1\s+Icon sprite=\s+Num label=""""", Shown(o, 2));   // none owned: nothing goes in
        string paused = Shown(o, 4);
        Assert.Contains("PauseForm", paused);
        Assert.DoesNotContain("New joystick", paused);
        // 2 s of play plus 3 s paused still reads 2.
        Assert.Matches(@"S1 sprite=2", paused);                  // the timer stood still for the 3 s of pause
        // At() compares the guard's whole position, before and after the pause.
        Assert.Equal(At(Shown(o, 3)), At(Shown(o, 5)));         // and so did the patrolling guard
        string going = Shown(o, 6);
        Assert.DoesNotContain("PauseForm", going);
        Assert.Contains("New joystick", going);
        Assert.Matches(@"S1 sprite=3", going);
        Assert.NotEqual(At(Shown(o, 5)), At(Shown(o, 7)));      // the guard walks on
        Assert.Contains("Music", Shown(o, 8));                   // options from the HUD
        float[] moved = At(Shown(o, 9));
        Assert.True(moved[1] > 1.3f, Shown(o, 9));

        string again = Shown(o, 10);                             // restart: the loadout again, the thief at the start
        Assert.Contains("GoodsForm", again);
        Assert.DoesNotContain("MainForm", again);
        // Grid (2,2), the start of this room, sits at y 1.2.
        Assert.Equal(1.2f, (float)Math.Round(At(Shown(o, 11))[1], 1));

        string map = Shown(o, 12);
        Assert.Contains("LevelForm", map);
        Assert.DoesNotContain("MainForm", map);
        // Removing \r makes the \n in the search match on any line ending.
        Assert.DoesNotContain("EasyTouchForm\n    New joystick", map.Replace("\r", ""));
        Assert.Contains("error: no active object RoleModel", Shown(o, 13));    // the level is taken down
    }
}
