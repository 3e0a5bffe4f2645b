// Stand-in for Unity's immediate-mode GUI: nothing is drawn. The player loop calls OnGUI once a frame; a Button
// answers true in the OnGUI after the host pressed a button drawn with its text in the frame before (Press).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static readonly HashSet<string> drawn = new HashSet<string>(), drawing = new HashSet<string>();
        static string pressed;

        public static bool Button(Rect position, string text)
        {
            drawing.Add(text);
            return text == pressed;
        }

        // host side: presses the button with this text for the next OnGUI; false when the last OnGUI drew none
        public static bool Press(string text)
        {
            if (!drawn.Contains(text)) return false;
            pressed = text;
            return true;
        }

        internal static void EndFrame()
        {
            pressed = null;
            drawn.Clear();
            drawn.UnionWith(drawing);
            drawing.Clear();
        }
    }
}
