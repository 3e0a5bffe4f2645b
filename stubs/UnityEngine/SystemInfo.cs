// Stand-in for Unity's SystemInfo: only the device id the game sends with its web requests, this machine's id as the
// analytics stand-in (TalkingDataGA, stubs/Services/TalkingData.cs) derives it.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return TalkingDataGA.GetDeviceId(); } }
    }
}
