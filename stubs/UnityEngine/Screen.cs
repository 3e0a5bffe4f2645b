// Stand-in for Unity's Screen: the screen size in pixels, from the setting GAME_SCREEN ("WxH", default 800x480).
using System;

namespace UnityEngine
{
    public static class Screen
    {
        static int w, h;

        static void Read()
        {
            if (w != 0) return;
            w = 800;
            h = 480;
            string s = Environment.GetEnvironmentVariable("GAME_SCREEN");
            if (string.IsNullOrEmpty(s)) return;
            string[] p = s.ToLowerInvariant().Split('x');
            int a, b;
            if (p.Length == 2 && int.TryParse(p[0].Trim(), out a) && int.TryParse(p[1].Trim(), out b) && a > 0 && b > 0)
            {
                w = a;
                h = b;
            }
        }

        public static int width { get { Read(); return w; } }
        public static int height { get { Read(); return h; } }
    }
}
