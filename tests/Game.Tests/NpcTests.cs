// Jobs 16, 17 and 22: NPCs patrol their paths with a sweeping view, see or touch the thief, chase him and catch him
// (FailedTipsForm: retry with +20 s, or back to the map); the dog, the woman, the robot, the surveillance camera and
// the TV. Each test writes a 10 x 10 level with the thief at (1,1) (world (0, 0.82)) and the NPCs of its case.
using System.Globalization;
using System.Text.RegularExpressions;

public class NpcTests
{
    /// <summary>
    /// The dog test turns tools off by replacing the text "isMoneyEffective=true,
    /// isBoxEffective=true", so these two entries must stay first and in this order.
    /// </summary>
    const string AllTools = "isMoneyEffective=true, isBoxEffective=true, isNeedleEffective=true, isFlowerEffective=true, " +
        "isPoisonEffective=true, isPretendEffective=true, isMedicineEffective=true";

    // grid (x,y) at world (-0.35(x-y), 0.42+0.2(x+y)); NPC paths are sampled 0.05 lower
    static string Level(string id, params string[] objects) =>
        $"# {id}: NPC 测试关卡\n{id}: SceneMsg(map=(10,10))\n" +
        "  Start: MapEnterance(eventType=起点, position=(1,1), delete=[(0,0), (1,0), (0,1)])\n" +
        "  Exit: MapEnterance(eventType=出口, position=(9,9)), PolygonCollider2D(isTrigger=true, points=[(0,0.22), (0.35,0.42), (0,0.62), (-0.35,0.42)])\n" +
        string.Concat(objects.Select(o => "  " + o + "\n"));

    /// <summary>
    /// `more` goes straight after pursueSpeed, so it must start with ", ".
    /// </summary>
    static string Npc(string name, string kind, string path, string more = "") =>
        $"{name}: NpcMsg(path=[{path}]), NpcBase(m_npcType={kind}, moveSpeed=1.4, pursueSpeed=1.8{more}, {AllTools})";

    // the guard walks back and forth along world y = 2.77, x from 1.4 to -1.4, high above the thief
    static readonly string Guard = Npc("Guard", "normal", "(4,8), (8,4)");

    /// <summary>
    /// The save is set just past level `level` - 1, and only room "{level}-1" is written, so a test
    /// of level n plays a one-room level.
    /// </summary>
    static GameRun Game(int level, params string[] objects)
    {
        GameRun game = new GameRun();
        game.PastComic(level - 1);
        game.Scene($"GameScene/{level}-1", Level($"{level}-1", objects));
        return game;
    }

    // title menu -> map -> level -> loadout -> GO, then the commands
    static string Play(GameRun game, int level, params string[] more) => game.Play(ToLevel(level)
        .Concat(new[] { "wait 3", "call GoodsForm OnStart", "wait 0.5" }).Concat(more).Append("quit").ToArray());

    /// <summary>
    /// This takes the first line with `name` followed on the same line by " at (x, y, z)", and
    /// returns only x and y. With the default empty name, that is the first positioned object in
    /// `shown`. A failed match fails the test and prints the whole text.
    /// </summary>
    static float[] At(string shown, string name = "")
    {
        Match m = Regex.Match(shown, Regex.Escape(name) + @"[^\n]*? at \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
        Assert.True(m.Success, shown);
        // The game prints with a dot, so the numbers are parsed with the invariant culture
        // whatever the machine's locale is.
        return new[] { 1, 2 }.Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
    }

    /// <summary>
    /// Each round is one wait and then the shows, so with one show per round the i-th sample,
    /// counted from 1, comes after i waits. For example, 0.5 s x 12 gives samples from 0.5 s to 6
    /// s.
    /// </summary>
    static string[] Every(float seconds, int times, params string[] shows) =>
        Enumerable.Range(0, times).SelectMany(_ => new[] { $"wait {seconds.ToString(CultureInfo.InvariantCulture)}" }.Concat(shows)).ToArray();

    [Fact]
    public void AGuardPatrolsItsPathBackAndForthTurningAndSweepingItsView()
    {
        using GameRun game = Game(1, Guard);
        // Twelve samples over 6 s are enough to see the guard at both ends of its line.
        string o = Play(game, 1, Every(0.5f, 12, "show NPC_Nor"));
        float[] x = Enumerable.Range(1, 12).Select(i => At(Shown(o, i))[0]).ToArray();
        // The line lies at 0.42 + 0.2 x 12 - 0.05 = 2.77, which is 2.8 at one decimal on every
        // sample.
        Assert.All(Enumerable.Range(1, 12), i => Assert.Equal(2.8f, At(Shown(o, i))[1], 1));
        // The ends are at x = +1.4 and -1.4; the margin of 0.2 allows for samples that fall just
        // short of a turn.
        Assert.Contains(x, v => v > 1.2f);
        Assert.Contains(x, v => v < -1.2f);
        Assert.Contains("anim=\"Take walk\"", Shown(o, 1));
        string[] faces = Enumerable.Range(1, 12).Select(i => Regex.Match(Shown(o, i), @"View rot=\(0, 0, (\d+)\)").Groups[1].Value).ToArray();
        Assert.Contains("90", faces);                                   // turned to walk right
        Assert.Contains("270", faces);                                  // and left
        // Only the distinct angles are kept; four or more of them mean the cone moved between
        // samples, not just once.
        string[] sweep = Enumerable.Range(1, 12).Select(i => Regex.Match(Shown(o, i), @"Shake at [^\n]*rot=\(0, 180, (\d+)\)").Groups[1].Value).Distinct().ToArray();
        Assert.True(sweep.Length >= 4, string.Join(",", sweep));        // the view cone swings to and fro
        Assert.DoesNotContain("FailedTipsForm", o);
    }

    [Fact]
    public void WalkingIntoTheGuardsViewGetsTheThiefCaughtThenRetryAddsTwentySecondsAndReturnGoesToTheMap()
    {
        using GameRun game = Game(1, Guard);
        // The shows in order are: the chaser, the caught screen, the retried room, the thief, the
        // guard, the missing chaser, and the map after the second catch.
        string o = Play(game, 1, "joystick 0 1 1", "wait 0.5", "show \"NPC_Nor(Clone)(Clone)\"", "wait 1", "show",
            "call FailedTipsForm OnReStart", "wait 5", "show", "show RoleModel", "show NPC_Nor", "show \"NPC_Nor(Clone)(Clone)\"",
            "joystick 0 1 1", "wait 1.5", "call FailedTipsForm OnReTurn", "wait 1", "show");

        Assert.Contains("anim=\"Take run\"", Shown(o, 1));          // the guard's stand-in chases
        string caught = Shown(o, 2);
        Assert.Contains("FailedTipsForm", caught);
        Assert.DoesNotContain("New joystick", caught);
        Assert.Matches(@"S10 sprite=0\s+S1 sprite=[12]\s", caught);

        string again = Shown(o, 3);                                    // the room again, 20 s later on the clock
        Assert.DoesNotContain("FailedTipsForm", again);
        Assert.Contains("New joystick", again);
        Assert.Matches(@"S10 sprite=2\s", again);
        // The start cell (1,1) is at y 0.82, which is 0.8 at one decimal.
        Assert.Equal(0.8f, At(Shown(o, 4))[1], 1);                     // the thief back at the start
        Assert.Equal(2.8f, At(Shown(o, 5))[1], 1);                     // the guard patrolling again, its stand-in gone
        // The host reports a missing object with this error line, so the test relies on its exact
        // wording.
        Assert.Contains("error: no active object NPC_Nor(Clone)(Clone)", Shown(o, 6));

        string map = Shown(o, 7);                                     // caught again: back to the level map
        Assert.Contains("LevelForm", map);
        Assert.DoesNotContain("MainForm", map);
    }

    [Fact]
    public void TheGuardDoesNotSeeTheThiefThroughAWall()
    {
        // a wall (untagged collider) across the thief's way up, just under the guard's line
        using GameRun game = Game(1, Guard, "Wall: EdgeCollider2D(points=[(-2,2.45), (2,2.45)])");
        // The wall at y 2.45 lies between the thief's way up and the guard's line at 2.77.
        string o = Play(game, 1, "joystick 0 1 0.9", "wait 6", "show", "show RoleModel");
        Assert.DoesNotContain("FailedTipsForm", o);
        Assert.Equal(2.2f, At(Shown(o, 2))[1], 1);                     // right under the guard's way
    }

    // stands at (7,3), world (-1.4, 2.37), looking down; the thief walks up-left under it, to (-1.4, 1.6)
    static string Watcher(string kind, string more = "") => Npc("Watcher", kind, "(7,3), (6,2), (6,2)", more);

    [Fact]
    public void TheRobotShootsDartsThatCatchTheThief()
    {
        using GameRun game = Game(1, Watcher("robot"));
        // The direction (-0.87, 0.5) is (-1.4, 0.78) / 1.6, from the thief at (0, 0.82) towards
        // (-1.4, 1.6). The watcher's path runs straight down world x = -1.4, from y 2.37 to 1.97.
        // The first show is taken before any movement, so it shows the robot itself at rest.
        string o = Play(game, 1, "show NPC_Robot", "joystick -0.87 0.5 1.07", "wait 0.3", "show \"NPC_Robot(Clone)(Clone)\"", "show \"Dart(Clone)(Clone)\"", "wait 2", "show");
        Assert.Contains("anim=\"Take stand\"", Shown(o, 1));
        Assert.Contains("anim=\"Take shoot\"", Shown(o, 2));          // its stand-in stands and shoots
        Assert.Contains("ShootArea", Shown(o, 2));
        Assert.Contains("Sprite", Shown(o, 3));
        Assert.Contains("FailedTipsForm", Shown(o, 4));
    }

    [Fact]
    public void TheDogBarksAndTracksButNeverCatchesTheWomanTracksAndCatches()
    {
        using GameRun dog = Game(1, Watcher("dog", ", isAcrossWall=true").Replace("isMoneyEffective=true, isBoxEffective=true", "isMoneyEffective=false, isBoxEffective=false"));
        string d = Play(dog, 1, "joystick -0.87 0.5 1.07", "wait 0.5", "show \"NPC_Dog(Clone)(Clone)\"", "wait 5", "show \"NPC_Dog(Clone)(Clone)\"", "show");
        Assert.Contains("shout", Shown(d, 1));
        float[] near = At(Shown(d, 2));
        // The tolerance is 0.2 in both x and y, because the dog stops near the thief rather than
        // on him.
        Assert.Equal(-1.4f, near[0], 0.2f);                            // it came down to the thief
        Assert.Equal(1.6f, near[1], 0.2f);
        Assert.DoesNotContain("FailedTipsForm", Shown(d, 3));

        using GameRun woman = Game(1, Watcher("woman"));
        string w = Play(woman, 1, "joystick -0.87 0.5 1.07", "wait 0.5", "show \"NPC_Woman(Clone)(Clone)\"", "wait 5", "show");
        Assert.Contains("anim=\"Take run\"", Shown(w, 1));
        Assert.Contains("FailedTipsForm", Shown(w, 2));
    }

    [Fact]
    public void ASurveillanceCameraWakesItsNpcWhenTheThiefWalksIntoIt()
    {
        using GameRun game = Game(1, Npc("Runner", "normal", "(4,8), (8,4)", ", CameraId=1"),
            "Cam at (1.5,0.9,0): CameraID(NpcCameraId=1, ShakeAngle=20, ShakeSpeed=1)",
            "  NpcCamera",
            "    Head: TweenRotation(enabled=false)",
            "      View #View: PolygonCollider2D(isTrigger=true, points=[(-0.3,-0.3), (0.3,-0.3), (0.3,0.3), (-0.3,0.3)]), NPCCameraBox(target=@Cam/NpcCamera)");
        // CameraId=1 on the NPC pairs it with NpcCameraId=1 on the camera. The view box, ±0.3
        // around the camera, lies on the thief's row, y 0.6 to 1.2, so walking right reaches it.
        string o = Play(game, 1, "wait 2", "show NPC_Nor", "show Cam", "joystick 1 0 1", "wait 0.5", "show NPC_Nor", "wait 1", "show NPC_Nor");
        Assert.Contains("error: no active object NPC_Nor", Shown(o, 1));
        Assert.Matches(@"Head rot=\(0, 0, \d+\)", Shown(o, 2));       // the camera swings
        string woke = Shown(o, 3);
        Assert.Contains("anim=\"Take run\"", woke);
        float[] a = At(woke), b = At(Shown(o, 4));
        Assert.Equal(2.8f, a[1], 1);
        // The NPC must cover at least 0.5 to the left in the second between the two shows.
        Assert.True(b[0] < a[0] - 0.5f, woke);                         // running its path
    }

    [Fact]
    public void ATvTheThiefSwitchesOnDrawsTheGuardToSitAndWatchUntilItGoesOffThenHePatrolsAgain()
    {
        // the thief starts inside Open (the click area wakes); Press is at screen (420,140); the seat (3,6) is world (1, 2.22)
        const string Area = "PolygonCollider2D(isTrigger=true, enabled=false, points=[(-0.2,0), (0.2,0), (0.2,0.4), (-0.2,0.4)])";
        using GameRun game = Game(1, Guard, "TV1 at (0.7,1.2,0): TV(NpcPosition=[(3,6)])", "  Television",
            "    Effect #TV: SpriteRenderer, " + Area, "    TvTime_daojishi: SpriteRenderer, Animator", "    Tvshengbo: SpriteRenderer",
            "    Press #TV: TVPress(target=@TV1/Television), " + Area,
            "    Open #TV: TVOpen(target=@TV1/Television), PolygonCollider2D(isTrigger=true, points=[(-1,-0.6), (1,-0.6), (1,0.6), (-1,0.6)])",
            "    ResponseArea #TV: CircleCollider2D(isTrigger=true, radius=2.5)");
        string o = Play(game, 1, "wait 0.5", "click 420 140", "wait 6", "show \"NPC_Nor(Clone)(Clone)\"",
            "wait 52", "show \"NPC_Nor(Clone)(Clone)\"", "show NPC_Nor");
        string watching = Shown(o, 1);                                 // 3 s countdown, then the guard's stand-in sits
        Assert.Equal(1f, At(watching)[0], 1);
        Assert.Equal(2.2f, At(watching)[1], 1);
        Assert.Contains("anim=\"Take stand\"", watching);
        // A sitting guard has no view to catch the thief with.
        Assert.DoesNotContain("View", watching);
        Assert.Contains("error: no active object NPC_Nor(Clone)(Clone)", Shown(o, 2));   // 50 s later the TV is off
        Assert.Contains("anim=\"Take walk\"", Shown(o, 3));           // and the guard walks his path
        Assert.Equal(2.8f, At(Shown(o, 3))[1], 1);
        Assert.DoesNotContain("FailedTipsForm", o);

        using GameRun plain = Game(1, Guard, "TV1 at (0.7,1.2,0): TV(NpcPosition=[(3,6)])", "  Television",   // a TV without the countdown
            "    Effect #TV: SpriteRenderer, " + Area, "    Press #TV: TVPress(target=@TV1/Television), " + Area,
            "    ResponseArea #TV: CircleCollider2D(isTrigger=true, radius=2.5)");
        // Without the countdown and sound children, the level must still load with the guard on
        // its path.
        Assert.Contains("NPC_Nor at", Play(plain, 1, "show NPC_Nor"));      // the level still loads
    }
}
