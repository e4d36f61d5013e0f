/*
 * Drives the game only through Program's host commands, then checks Show's text and the EndTimer's
 * fields. Each test starts from Program.Load, which kills every object and resets the static
 * Engine, so state from an earlier test does not carry over. The stock row lies at y = -2 in kind
 * order, so Drag(0, -2, …) takes a Horizontal, Drag(1, -2, …) a Vertical and Drag(6, -2, …) the
 * Cross. Slots span x 0 to 2 and rows 0 and 1.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: the tests in this one class run one at a time, each from Program.Load.
public class GameTests
{
    /// <summary>
    /// The first click goes from MainMenu to HowToPlay and the second from HowToPlay to Game.
    /// </summary>
    static void StartGame()
    {
        Program.Load();
        Program.Click("PlayGame");
        Program.Click("PlayGame");
    }

    /// <summary>
    /// First throws when no EndTimer is alive, that is, outside the Game scene.
    /// </summary>
    static EndTimer Timer() => Engine.objects.Select(o => o.GetComponent<EndTimer>()).First(t => t != null);

    // Horizontal, the stock tile at x middle and the stock's fresh Horizontal across the start row, then the
    // frames the light takes.
    static void CompletePath(int row, int middle)
    {
        Program.Drag(0, -2, 0, row);
        Program.Drag(middle, -2, 1, row);
        Program.Drag(0, -2, 2, row);
        // Five frames at 0.1 s each.
        Program.Wait(0.5f);
    }

    [Fact]
    public void MenuPlayOpensHowToPlayWithTheMusicThenTheGame()
    {
        Program.Load();
        Assert.Contains("Music: volume 1\n", Program.Show());
        Program.Click("PlayGame");
        Assert.Equal("Scene: HowToPlay\nMusic: volume 0.3\n", Program.Show());
        Program.Click("PlayGame");
        Assert.StartsWith("Scene: Game\nGame Music: volume 1\nHorizontal (0, -2)", Program.Show());
    }

    [Fact]
    public void TileSnapsOntoAFreeSlotAndElseGoesBack()
    {
        StartGame();
        Program.Drag(0, -2, 0, 0);
        Program.Drag(0, 0, 1, 0);
        Program.Drag(1, -2, 0, 0);
        // (5, 5) lies on no slot, so the Vertical must return to x 1 of the stock.
        Program.Drag(1, -2, 5, 5);
        var show = Program.Show();
        Assert.Contains("Horizontal (0, 0): Horizontal\n", show);
        Assert.Single(show.Split('\n'), l => l == "Horizontal (0, -2): Horizontal");
        Assert.Contains("Vertical (1, -2): Vertical\n", show);
        Assert.DoesNotContain("Vertical (0, 0)", show);
        Assert.DoesNotContain("(5, 5)", show);
        Assert.DoesNotContain("(1, 0)", show);
    }

    [Fact]
    public void TileLightsOnlyWhereOpenSidesMeetTheLight()
    {
        StartGame();
        Program.Drag(0, -2, 0, 1);
        Program.Drag(1, -2, 1, 1);
        var show = Program.Show();
        Assert.Contains("Horizontal (0, 1): Horizontal lit\n", show);
        Assert.Contains("Vertical (1, 1): Vertical\n", show);
    }

    [Fact]
    public void CompletedPathMovesThePointsClearsTheTilesAndShortensTheCountdown()
    {
        StartGame();
        CompletePath(1, 6);
        var show = Program.Show();
        Assert.Contains("Horizontal (0, 1): Horizontal dim\n", show);
        Assert.Contains("Cross (1, 1): Cross dim\nPug (0, 0): Pug\nPlayer (-2, 0): Player\nStart (-1, 0): Start\nEnd (3, 0): End\n", show);
        Assert.Contains("Horizontal (2, 1): Horizontal dim\n", show);
        // 30 minus decreaseTimer 5.
        Assert.Equal(25, Timer().playTime);
        Assert.InRange(Timer().endTimer, 24, 25);
        Program.Wait(1.4f);
        show = Program.Show();
        Assert.DoesNotContain("Horizontal (0, 1)", show);
        Assert.DoesNotContain("Horizontal (2, 1)", show);
        Assert.Contains("Cross (1, 1): Cross dim\nPug", show);
        Program.Wait(0.5f);
        Assert.DoesNotContain("Pug", Program.Show());
    }

    [Fact]
    public void TimeUpOpensGameOverWhosePlayOpensTheGameWithOneMusic()
    {
        StartGame();
        // 290 frames, just short of the 30-second countdown; the next 1.5 s passes it.
        Program.Wait(29);
        Assert.StartsWith("Scene: Game\n", Program.Show());
        Program.Wait(1.5f);
        Assert.StartsWith("Scene: GameOver\n", Program.Show());
        Program.Click("PlayGame");
        Assert.StartsWith("Scene: Game\n", Program.Show());
        // Engine.objects holds only living objects, since Kill removes them, so this counts the
        // singletons that survived the reload.
        Assert.Single(Engine.objects, o => o.GetComponent<MyUnitySingleton>() != null);
    }

    [Fact]
    public void CancelInTheGameAndQuitOnGameOverQuit()
    {
        // hasQuit is static and Program.Load does not reset it, so it is cleared before and after
        // this test.
        Application.hasQuit = false;
        StartGame();
        Assert.False(Application.hasQuit);
        Program.Press("Cancel");
        Assert.True(Application.hasQuit);
        Application.hasQuit = false;
        // 31 s passes the 30-second countdown, so the GameOver scene is open for the QuitGame
        // click.
        Program.Wait(31);
        Program.Click("QuitGame");
        Assert.True(Application.hasQuit);
        Application.hasQuit = false;
    }

    [Fact]
    public void CountdownStaysWhenItWouldFallBelowTheThreshold()
    {
        StartGame();
        // 12 - 5 = 7 is below minThreshold 10, so the countdown must stay unchanged.
        Timer().playTime = 12;
        CompletePath(1, 6);
        Assert.Equal(12, Timer().playTime);
    }

    [Fact]
    public void SecondRoundTakesLightFromTheOtherStartAndShowsThePugAgain()
    {
        StartGame();
        CompletePath(1, 6);
        Program.Wait(2);
        CompletePath(0, 0);
        var show = Program.Show();
        Assert.Contains("Pug (0, 0): Pug\nPlayer (-2, 1): Player\n", show);
        Assert.Contains("End (3, 1)", show);
        // Two completed paths: 30 - 5 - 5.
        Assert.Equal(20, Timer().playTime);
    }
}
