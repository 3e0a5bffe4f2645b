// Stand-in for Unity's immediate-mode GUI: nothing is drawn and OnGUI is not called, so a GUI.Button is never pressed.
namespace UnityEngine
{
    public static class GUI
    {
        public static bool Button(Rect position, string text) { return false; }
    }
}
