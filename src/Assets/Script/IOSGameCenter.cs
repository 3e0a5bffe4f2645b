/// <summary>
/// Keeps a static flag that AuthenticateLocalPlayer sets on its first call. Every reporting and
/// display method except UseItme calls it first, and none of them does anything with its argument.
/// </summary>
public class IOSGameCenter
{
    private static bool IsInit = false;

    public static void AuthenticateLocalPlayer()
    {
        if (!IsInit)
        {
            IsInit = true;
        }
    }

    public static void SetPassScore(int Score)
    {
        AuthenticateLocalPlayer();
    }

    public static void SetPassNPC(int PassNPCCount)
    {
        AuthenticateLocalPlayer();
    }

    public static void UseItme(int ItmeCount)
    {
    }

    public static void SetHaveStar(int HaveStars)
    {
        AuthenticateLocalPlayer();
    }

    public static void SetHaveTreasure(int Treasures)
    {
        AuthenticateLocalPlayer();
    }

    public static void ShowGameCenterAchievements()
    {
        AuthenticateLocalPlayer();
    }

    public static void ShowGameCenter()
    {
        AuthenticateLocalPlayer();
    }
}
