// Job 18: tools from the in-level toolbar: throwing a tool onto a tapped floor tile, picking it back up, the
// cardboard box, the makeup box and the potion; bought tools are taken off the save data.
public class ToolTests
{
    // a room with the thief starting on grid (1,1): 6x6 and empty, or 10x10 with a guard walking the `guard` path
    static string Level(string id, string guard = null) =>
        $"# {id}: 测试关卡\n" +
        $"{id}: SceneMsg(map=({(guard == null ? 6 : 10)},{(guard == null ? 6 : 10)}))\n" +
        "  Start: MapEnterance(eventType=起点, position=(1,1), delete=[(0,0), (1,0), (0,1)])\n" +
        (guard == null ? "" : $"  Guard: NpcMsg(path=[{guard}]), NpcBase(m_npcType=normal, moveSpeed=1.4, pursueSpeed=1.8, isMoneyEffective=true, " +
        "isBoxEffective=true, isNeedleEffective=true, isFlowerEffective=true, isPoisonEffective=true, isPretendEffective=true, isMedicineEffective=true)\n");

    // a save past the intro comic with `maxPass` levels passed and the given tools owned (bought)
    static void Save(GameRun game, int maxPass, params (GoodsType type, int count)[] tools)
    {
        game.PastComic(maxPass);
        game.InData(dm =>
        {
            foreach ((GoodsType type, int count) in tools) dm.IM.AddItme(count, (int)type);
            // The added tools are written to the save data before the level is played.
            dm.SaveData();
        });
    }

    // how many of a tool the save data holds
    static int Owned(GameRun game, GoodsType type)
    {
        int n = 0;
        // The count is copied out through the captured local.
        game.InData(dm => n = dm.IM.ItmeValue[(int)type]);
        return n;
    }

    // level 27 (all tools known; its free tool in Grid0 is one vertigo nail), `loadout` taken into Grid1-3, GO
    static string[] Play(params string[] loadout) => ToLevel(27).Append("wait 3")
        .Concat(loadout.Select(o => $"call Own/{o} OnPress true")).Concat(new[] { "call GoodsForm OnStart", "wait 1" }).ToArray();

    // open the toolbar and press a slot of it
    static string[] Use(int grid) => new[] { "call MainForm OpenBag", "wait 0.3", $"call Grid{grid} OnPress true", $"call Grid{grid} OnPress false", "wait 0.5" };

    // The camera of a 6x6 room stands at (1.9, 2.4), 100 pixels a unit, so grid cell (x,y) is at screen
    // (400 + 100 (-0.35 (x-y) - 1.9), 240 + 100 (0.42 + 0.2 (x+y) - 2.4)); taps clear of the joystick (lower left).
    const string Cell13 = "touch 280 122";

    /// <summary>
    /// Every script ends with quit, and the Owned checks after a Run read the counts saved on quit.
    /// </summary>
    static string Run(GameRun game, params string[][] parts) => game.Play(parts.SelectMany(p => p).Append("quit").ToArray());

    [Fact]
    public void AThrownToolFliesToTheTappedTileAndThePickedUpToolGoesBackToItsSlot()
    {
        using GameRun game = new GameRun();
        Save(game, 26, (GoodsType.money, 3));
        game.Scene("GameScene/27-1", Level("27-1"));
        // Cell13 works out as x = 400 + 100 (0.7 - 1.9) = 280 and y = 240 + 100 (0.42 + 0.8 - 2.4)
        // = 122.
        string o = Run(game, Play("Money"), Use(1), new[] { "pinch in", "pinch in", "wait 1.2", "pinch out", "wait 0.3",   // zoomed out and back
            Cell13, "wait 0.2", "show cash", "wait 1", "show cash", "show Tools",
            "joystick 1 0.57 0.45", "show PickUp", "call MainForm OnPickUp", "show Tools", "show cash" });

        // About 0.2 s after the tap, the cash is still in flight between x 0 and its target x 0.7.
        Assert.Matches(@"cash at \(0\.[2-5]", Shown(o, 1));                    // on its way from the thief at (0, 0.8)
        Assert.Contains("cash at (0.7, 0.8, 2004.0)", Shown(o, 2));            // on the floor tile of cell (1,3)
        // One of the three was thrown, so the slot shows 2 until the pickup.
        Assert.Matches(@"Grid1\s+Icon sprite=money\s+Num label=""2""", Shown(o, 3));
        Assert.Contains("PickUp sprite=pickup", Shown(o, 4));                 // the thief walked onto it
        Assert.Matches(@"Grid1\s+Icon sprite=money\s+Num label=""3""", Shown(o, 5));
        Assert.Contains("error: no active object cash", Shown(o, 6));
        Assert.Equal(3, Owned(game, GoodsType.money));                         // picked up again, saved on quit
    }

    [Fact]
    public void EachToolThrownAtTheThiefsFeetGoesBackToItsOwnSlotButTheFlowerStays()
    {
        using GameRun game = new GameRun();
        Save(game, 26, (GoodsType.bone, 1), (GoodsType.snail, 1), (GoodsType.flower, 1));
        game.Scene("GameScene/27-1", Level("27-1"));
        // Grid0 is thrown third and the flower in Grid3 last, so the three throws before it must
        // each bring up PickUp, and the flower, which stays, is checked only after the others are
        // back.
        string[] ThrowAndPick(int grid) => Use(grid).Concat(new[] { Cell13, "wait 1", "show PickUp", "call MainForm OnPickUp" }).ToArray();
        string o = Run(game, Play("Bone", "Snail", "Flower"), new[] { "joystick 1 0.57 0.45" },     // to cell (1,3)
            ThrowAndPick(1), ThrowAndPick(2), ThrowAndPick(0), ThrowAndPick(3), new[] { "show Tools", "show flower" });

        for (int n = 1; n <= 3; n++) Assert.Contains("PickUp sprite=pickup", Shown(o, n));
        // The flower thrown last can't be picked up again.
        Assert.Contains("error: no active object PickUp", Shown(o, 4));
        Assert.Matches(@"Grid0\s+Icon sprite=needle\s+Num label=""1""\s+Grid1\s+Icon sprite=bone\s+Num label=""1""\s+" +
            @"Grid2\s+Icon sprite=snail\s+Num label=""1""\s+Grid3\s+Icon sprite=flower\s+Num label=""0""", Shown(o, 5));
        Assert.Contains("flower at (0.7, 0.8", Shown(o, 6));
        // Bone and snail came back; the flower was used up.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { GoodsType.bone, GoodsType.snail, GoodsType.flower }.Select(t => Owned(game, t)));
    }

    [Fact]
    public void TheBoxHidesTheThiefForFifteenSeconds()
    {
        using GameRun game = new GameRun();
        Save(game, 26, (GoodsType.box, 2));
        game.Scene("GameScene/27-1", Level("27-1"));
        // The first press uses one of two boxes. The second press comes while the thief is inside
        // and must not use another.
        string o = Run(game, Play("Box"), Use(1), new[] { "show RoleModel", "show Bag" }, Use(1),
            new[] { "show Tools", "wait 11", "show RoleModel", "wait 6", "show RoleModel", "show Bag" });

        Assert.Matches(@"RoleModel at .*\s+BoxModel[^\n]*\s+Body", Shown(o, 1));    // in the box
        Assert.Contains("Camera size=0.42", Shown(o, 1));
        Assert.Contains("Icon sprite=box", Shown(o, 2));
        Assert.Matches(@"Grid1\s+Icon sprite=box\s+Num label=""1""", Shown(o, 3));   // a second press while in it: nothing
        // At about 11 s the thief is still inside, short of the 15 s.
        Assert.Contains("BoxModel", Shown(o, 4));
        // About 17 s have passed by now, past the 15 s.
        Assert.Matches(@"RoleModel at .*\s+Model[^\n]*\s+Body", Shown(o, 5));       // out again after 15 s
        Assert.Contains("Icon sprite=boxon", Shown(o, 6));
        // Only the first press cost a box.
        Assert.Equal(1, Owned(game, GoodsType.box));
    }

    [Fact]
    public void TheMakeupBoxLastsUntilTheThiefMovesThePotionForTheRoom()
    {
        using GameRun game = new GameRun();
        Save(game, 26, (GoodsType.makeup, 1), (GoodsType.medicine, 1));
        game.Scene("GameScene/27-1", Level("27-1"));
        string o = Run(game, Play("Makeup", "Medicine"), Use(1), new[] { "wait 3", "show RoleModel", "joystick 1 0 0.3", "show RoleModel", "show Bag" },
            Use(2), new[] { "wait 30", "show Bag" }, Use(2), new[] { "show Tools" });

        Assert.Contains("PowderBox", Shown(o, 1));                             // disguised while standing still
        Assert.DoesNotContain("PowderBox", Shown(o, 2));
        Assert.Contains("Icon sprite=boxon", Shown(o, 3));
        Assert.Contains("Icon sprite=medicine", Shown(o, 4));                  // the potion still works after 30 s
        Assert.Matches(@"Grid1\s+Icon sprite=makeup\s+Num label=""0""\s+Grid2\s+Icon sprite=medicine\s+Num label=""0""", Shown(o, 5));
        Assert.Equal(0, Owned(game, GoodsType.makeup));
        Assert.Equal(0, Owned(game, GoodsType.medicine));
    }

    // With the guard (10x10 room) the camera stands at (0.5, 2.4). The guard walks to and fro along world y = 2.82
    // (cells (4,8) to (8,4)); cell (4,7) lies just below its way, cell (5,7) on it.
    const string Guard = "(4,8), (8,4)", Cell47 = "touch 455 262", Cell57 = "touch 420 282";
    /// <summary>
    /// While a guard reacts to a tool, a clone with this name stands in for it; once the clone is
    /// gone, the guard is back on its round.
    /// </summary>
    const string StandIn = "show \"NPC_Nor(Clone)(Clone)\"";

    [Fact]
    public void AGuardWhoSeesThrownMoneyRunsToItAndTakesIt()
    {
        using GameRun game = new GameRun();
        Save(game, 26, (GoodsType.money, 3));
        game.Scene("GameScene/27-1", Level("27-1", Guard));
        string o = Run(game, Play("Money"), Use(1), new[] { Cell47, "wait 2.3", StandIn, "show cash", "wait 1.2", StandIn, "show cash",
            "wait 10", StandIn, "show NPC_Nor" });

        Assert.Contains("anim=\"Take run\"", Shown(o, 1));                  // it saw the money and runs to it
        // In cell (4,7), world x = -0.35 (4 - 7) = 1.05, shown as 1.0; on screen that is 400 + 100
        // (1.05 - 0.5) = 455.
        Assert.Contains("cash at (1.0, 2.2", Shown(o, 2));
        Assert.Matches(@"NPC_Nor at \(1\.0, 2\.2, [^\n]*\s+Model anim=""Take happy""", Shown(o, 3));   // got it
        Assert.Contains("error: no active object cash", Shown(o, 4));
        Assert.Contains("error: no active object NPC_Nor(Clone)(Clone)", Shown(o, 5));   // back to its round
        Assert.Contains("Take walk", Shown(o, 6));
        Assert.DoesNotContain("FailedTipsForm", o);
        // The guard kept the money, so only the two unthrown remain.
        Assert.Equal(2, Owned(game, GoodsType.money));
    }

    [Fact]
    public void AGuardWhoStepsOnANeedleFaintsAndOnAVertigoNailJoinsTheThief()
    {
        using GameRun game = new GameRun();
        Save(game, 26, (GoodsType.snail, 1));
        game.Scene("GameScene/27-1", Level("27-1", Guard));
        // Waits of 1.6, 4 and 6 s check the faint right away, still at 5.6 s, and ended by 11.6 s.
        string o = Run(game, Play("Snail"), Use(1), new[] { Cell57, "wait 1.6", "show needle", StandIn, "wait 4", StandIn, "wait 6", StandIn });
        Assert.Contains("error: no active object needle", Shown(o, 1));
        Assert.Contains("anim=\"Take faint\"", Shown(o, 2));
        Assert.Contains("anim=\"Take faint\"", Shown(o, 3));                  // for 5 s, then back on its round
        Assert.Contains("error: no active object NPC_Nor(Clone)(Clone)", Shown(o, 4));

        // The same GameRun is played a second time with no loadout, so Use(0) throws the free
        // vertigo nail from Grid0 onto the guard's path at cell (5,7).
        o = Run(game, Play(), Use(0), new[] { Cell57, "wait 2.5", "show vertigoNail", StandIn, "joystick 1 0 1", "wait 1", StandIn, "show RoleModel" });
        Assert.Contains("error: no active object vertigoNail", Shown(o, 1));
        // The ally stands at the thief's x of 0; -0.0 is how a small negative value prints.
        Assert.Contains("NPC_Nor at (-0.0, 0.8", Shown(o, 2));                 // with the thief
        float[] ally = At(Shown(o, 3)), thief = At(Shown(o, 4));
        Assert.InRange(thief[0] - ally[0], 0.1f, 0.6f);                        // following him
        Assert.DoesNotContain("FailedTipsForm", o);
    }

    [Fact]
    public void AGuardWhoWalksIntoAFlowerIsBesetByBeesForFiveSecondsAndTheFlowerIsUsedUp()
    {
        using GameRun game = new GameRun();
        Save(game, 26, (GoodsType.flower, 1));
        game.Scene("GameScene/27-1", Level("27-1", Guard));
        // Bees are checked at 2 and 5 s, then the guard and flower after 13 s, past the five
        // seconds.
        string o = Run(game, Play("Flower"), Use(1), new[] { Cell57, "wait 2", StandIn, "wait 3", StandIn, "show flower",
            "wait 8", StandIn, "show flower", "show NPC_Nor" });

        Assert.Contains("anim=\"Take mifeng\"", Shown(o, 1));                 // its stand-in fights the bees
        Assert.Contains("anim=\"Take mifeng\"", Shown(o, 2));
        Assert.Contains("flower at (0.7, 2.4", Shown(o, 3));                  // cell (5,7)
        Assert.Contains("error: no active object NPC_Nor(Clone)(Clone)", Shown(o, 4));   // the original is back
        Assert.Contains("error: no active object flower", Shown(o, 5));
        Assert.Contains("Take walk", Shown(o, 6));
        Assert.DoesNotContain("FailedTipsForm", o);
        Assert.Equal(0, Owned(game, GoodsType.flower));
    }
}
