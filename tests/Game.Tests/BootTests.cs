/// <summary>
/// Runs the game twice on one save: the first run shows the comic, whose three taps lead to the
/// title menu, and the second goes straight to the menu.
/// </summary>
public class BootTests
{
    [Fact]
    public void NewSaveShowsTheComicThenTheTitleMenuAndALaterLaunchOpensTheMenu()
    {
        using GameRun game = new GameRun();
        string first = game.Play("wait 1", "show", "call CartoonForm OnClickTexture1", "call CartoonForm OnClickTexture2",
            "call CartoonForm OnClickTexture3", "show", "quit");
        // Index 1 is the output after the first show, and index 2 is after the second.
        string[] shows = first.Split("> show");
        Assert.Contains("CartoonForm", shows[1]);
        Assert.DoesNotContain("StartForm", shows[1]);
        Assert.Contains("StartForm", shows[2]);
        Assert.DoesNotContain("CartoonForm", shows[2]);

        string second = game.Play("wait 1", "show", "quit");
        Assert.Contains("StartForm", second);
        Assert.DoesNotContain("CartoonForm", second);
        Assert.Contains("EasyTouchForm", second);
    }
}
