// Stand-in for Unity's Resources: Load reads src/Assets/Resources/<path> plus an extension. Asked for a TextAsset:
// <path>.bytes or <path>.txt as data; otherwise <path>.prefab (or .txt) as a view, giving its template
// GameObject (or, for Load<SomeComponent>, that component of the template). null when there is no such file.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type systemTypeInstance)
        {
            string basePath = Path.Combine(Application.dataPath, "Resources", path);
            bool wantsText = systemTypeInstance == typeof(TextAsset);
            if (!wantsText)
            {
                foreach (string ext in new[] { ".prefab", ".txt" })
                {
                    if (!File.Exists(basePath + ext)) continue;
                    GameObject template = ViewLoader.Load(basePath + ext);
                    if (typeof(Component).IsAssignableFrom(systemTypeInstance)) return template.GetComponent(systemTypeInstance);
                    return template;
                }
            }
            if (wantsText || systemTypeInstance == typeof(Object))
            {
                foreach (string ext in new[] { ".bytes", ".txt" })
                    if (File.Exists(basePath + ext))
                        return new TextAsset(Path.GetFileName(path), File.ReadAllBytes(basePath + ext));
            }
            return null;
        }

        public static void UnloadUnusedAssets() { }
    }
}
