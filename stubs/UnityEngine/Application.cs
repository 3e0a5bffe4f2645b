// Stand-in for Unity's Application: dataPath is the repo's src/Assets, persistentDataPath a folder from the
// setting GAME_DATA_DIR (default <repo>/save), platform WindowsPlayer; Quit sends OnApplicationQuit.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, Android, IPhonePlayer }

    public static class Application
    {
        static string root;

        // set by Quit, so the host knows the game asked to end
        public static bool isQuitting { get; private set; }

        public static int targetFrameRate = -1;

        public static RuntimePlatform platform { get { return RuntimePlatform.WindowsPlayer; } }

        // the folder that holds src/Assets, searched upwards from the current folder and from the program's folder
        internal static string RepoRoot
        {
            get
            {
                if (root != null) return root;
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                {
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    {
                        if (Directory.Exists(Path.Combine(d.FullName, "src", "Assets")))
                        {
                            root = d.FullName;
                            return root;
                        }
                    }
                }
                throw new DirectoryNotFoundException("no folder with src/Assets above " + Directory.GetCurrentDirectory());
            }
        }

        public static string dataPath { get { return Path.Combine(RepoRoot, "src", "Assets").Replace('\\', '/'); } }

        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir)) dir = Path.Combine(RepoRoot, "save");
                dir = Path.GetFullPath(dir);
                Directory.CreateDirectory(dir);
                return dir.Replace('\\', '/');
            }
        }

        public static void Quit()
        {
            if (isQuitting) return;
            isQuitting = true;
            foreach (GameObject go in GameObject.all.ToArray())
            {
                if (!go.inScene || go.destroyed) continue;
                foreach (Component c in go.components.ToArray())
                    if (c is MonoBehaviour && !c.destroyed) Messages.Call(c, "OnApplicationQuit", null);
            }
        }
    }
}
