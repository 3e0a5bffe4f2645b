// Test helper: runs the start (example/, built beside the tests) as a user would, with its own data folder
// and scene folder, feeding the commands on standard input and returning what it prints.
using System.Diagnostics;
using System.Runtime.CompilerServices;

public sealed class GameRun : IDisposable
{
    public readonly string DataDir = Directory.CreateTempSubdirectory("thief-data").FullName;
    public readonly string ScenesDir = Directory.CreateTempSubdirectory("thief-scenes").FullName;

    // writes a scene view (e.g. "GameScene/1-1") into the scene folder
    public void Scene(string path, string view)
    {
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
        using Process p = Process.Start(info);
        Task<string> output = p.StandardOutput.ReadToEndAsync();
        p.StandardInput.Write(string.Join("\n", commands) + "\n");
        p.StandardInput.Close();
        Assert.True(p.WaitForExit(120000), "the game did not end");
        string text = output.Result;
        Assert.DoesNotContain("Exception:", text);
        return text;
    }

    // the repository (where src/Assets is), from where this file was compiled
    public static string Root([CallerFilePath] string file = "")
    {
        return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", ".."));
    }

    public void Dispose()
    {
        Directory.Delete(DataDir, true);
        Directory.Delete(ScenesDir, true);
    }
}
