// Stand-in for Unity's SystemInfo: only the device id the game sends with its web requests (a fixed text here).
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "standin-device"; } }
    }
}
