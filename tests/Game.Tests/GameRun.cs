// Test helper: runs the start (example/, built beside the tests) as a user would, with its own data folder
// and scene folder, feeding the commands on standard input and returning what it prints.
using System.Diagnostics;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

public sealed class GameRun : IDisposable
{
    /// <summary>
    /// Each GameRun has fresh folders, so runs never share a save or scenes. Dispose deletes both.
    /// </summary>
    public readonly string DataDir = Directory.CreateTempSubdirectory("thief-data").FullName;
    public readonly string ScenesDir = Directory.CreateTempSubdirectory("thief-scenes").FullName;
    public readonly Dictionary<string, string> Settings = new Dictionary<string, string>(); // more settings

    // writes a scene view (e.g. "GameScene/1-1") into the scene folder
    public void Scene(string path, string view)
    {
        // For example, "GameScene/1-1" becomes ScenesDir/GameScene/1-1_Android.unity3d. The
        // subfolder is created first.
        string file = Path.Combine(ScenesDir, path + "_Android.unity3d");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, view);
    }

    public string Play(params string[] commands)
    {
        ProcessStartInfo info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Example.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            WorkingDirectory = Root(),
        };
        info.Environment["GAME_DATA_DIR"] = DataDir;
        info.Environment["GAME_SCENES"] = ScenesDir;
        // Applied after the two folders, so a setting with the same key replaces them.
        foreach (var s in Settings) info.Environment[s.Key] = s.Value;
        using Process p = Process.Start(info);
        // Reading starts before input is written, so a child that fills the output pipe cannot
        // block both processes.
        Task<string> output = p.StandardOutput.ReadToEndAsync();
        p.StandardInput.Write(string.Join("\n", commands) + "\n");
        // Closing gives the game end of input after the last command.
        p.StandardInput.Close();
        // 120000 ms is two minutes. A hung game fails the test instead of blocking it.
        Assert.True(p.WaitForExit(120000), "the game did not end");
        string text = output.Result;
        // Any exception text in the output fails every test that uses Play.
        Assert.DoesNotContain("Exception:", text);
        return text;
    }

    // the newbie guide's first step (the intro comic) already seen, so a start opens the title menu
    public const string Guide = "011020030040050060070080090100110120130140150160170180190200210220230240250260270280290300";

    // PlayerPrefs.txt of a save past the intro comic with `maxLevelPass` levels passed
    public static void PastComic(string dir, int maxLevelPass) => File.WriteAllText(Path.Combine(dir, "PlayerPrefs.txt"),
        "{\"MaxLevelPass\": \"i:" + maxLevelPass + "\", \"Guide\": \"s:" + Guide + "\"}");

    public void PastComic(int maxLevelPass) => PastComic(DataDir, maxLevelPass);

    // runs `body` in-process with GAME_DATA_DIR = dir and the repository as the current folder (where Resources
    // are found), then puts both back
    public static void InDataDir(string dir, Action body)
    {
        // The environment variable and current folder are process-wide, so any code running at the
        // same time sees the changed values too.
        string before = Environment.GetEnvironmentVariable("GAME_DATA_DIR"), cwd = Directory.GetCurrentDirectory();
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        Directory.SetCurrentDirectory(Root());
        try { body(); }
        finally
        {
            // Restoring null removes the variable when it was not set before.
            Environment.SetEnvironmentVariable("GAME_DATA_DIR", before);
            Directory.SetCurrentDirectory(cwd);
        }
    }

    // the game's DataManager on this run's data folder
    public void InData(Action<DataManager> use) => InDataDir(DataDir, () => use(new DataManager()));

    // title menu -> map -> level n (the red man walks there) -> level info -> start; the caller waits for the loading
    public static string[] ToLevel(int n) => new[] { "wait 1", "call StartForm OnStart", "wait 1", $"call LevelForm OnLevelClick {n}",
        "wait 3", $"call LevelForm OnLevelClick {n}", "wait 1", "call LevelInfoForm OnStart" };

    // the part of the output after the n-th "> show"
    public static string Shown(string output, int n) => output.Split("> show")[n];

    // the first position "at (x, y, z)" in a `show` block
    public static float[] At(string shown)
    {
        Match m = Regex.Match(shown, @"at \(([-\d.]+), ([-\d.]+), ([-\d.]+)\)");
        Assert.True(m.Success, shown);
        // Parsed invariantly because the positions are printed with '.' as the decimal point.
        return new[] { 1, 2, 3 }.Select(i => float.Parse(m.Groups[i].Value, CultureInfo.InvariantCulture)).ToArray();
    }

    // the repository (where src/Assets is), from where this file was compiled
    public static string Root([CallerFilePath] string file = "")
    {
        // For example, .../tests/Game.Tests/GameRun.cs goes two folders up to the repository.
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));
    }

    public void Dispose()
    {
        Directory.Delete(DataDir, true);
        Directory.Delete(ScenesDir, true);
    }
}
