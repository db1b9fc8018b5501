/*
 * Drives the mobile build through the Play helpers, where cells are 100 units and turns come from
 * on-screen buttons. Mobile(level, seed) clicks a menu button and runs the first frame, leaving
 * the head on (100,0,0) heading right. Asserted scenes are the menu 0, the game 1 and the
 * game-over screen 2.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MobileTests
{
    [Fact]
    public void EachMenuButtonStoresItsLevelAndOpensTheGame()
    {
        for (int level = 1; level <= 6; level++)
        {
            Host.Start("mobile");
            Run("click " + Buttons[level - 1]);
            Assert.Equal((1, level), (Engine.scene, PlayerPrefs.GetInt("Level")));
        }
    }

    [Fact]
    public void TheExitButtonOrTwoEscapesWithinHalfASecondQuit()
    {
        Host.Start("mobile");
        // Escapes 0.5 s apart do not quit; the third press, right after the second, does.
        Run("key Escape", "wait 0.5", "key Escape");
        Assert.False(Engine.quit);
        Run("key Escape");
        Assert.True(Engine.quit);
        Host.Start("mobile");
        Run("click ButtonExitPressed");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheHeadStepsEverySecondAndTheBodyTakesTurnAndTailSprites()
    {
        Mobile(1);
        Assert.Equal(new Vector3(100, 0, 0), At("SnakeHead"));
        // The up click 0.96 s in is taken by the step at one second.
        Run("wait 0.96", "click ButttonUp");
        Assert.Equal(new Vector3(100, 0, 0), At("SnakeHead"));
        Run("wait 0.02");
        Assert.Equal(new Vector3(100, 100, 0), At("SnakeHead"));
        // The cell left behind shows the corner sprite and the tail the rightward one.
        Assert.Equal("Body Turn Right", Sprite(new Vector3(100, 0, 0)));
        Assert.Equal("Tail Right", Sprite(new Vector3(0, 0, 0)));
        Run("wait 1");
        Assert.Equal("Body Vertical", Sprite(new Vector3(100, 100, 0)));
        Assert.Equal("Tail Up", Sprite(new Vector3(100, 0, 0)));
    }

    [Fact]
    public void AReverseTurnIsRefused()
    {
        Mobile(1);
        // The left click would reverse the run and is ignored, so the head simply steps right.
        Run("click ButttonLeft", "wait 1");
        Assert.Equal(new Vector3(200, 0, 0), At("SnakeHead"));
    }

    [Fact]
    public void EatingASprayScoresTenGrowsTheSnakeAndPlacesTheNext()
    {
        Mobile(1);
        Transform eaten = One("Pickup Spray(Clone)");
        Feed("Pickup Spray(Clone)");
        Assert.Equal("10", Text("TextScore"));
        Assert.Single(All("Spray Smoke(Clone)"));
        Assert.NotSame(eaten, One("Pickup Spray(Clone)"));
        Run("wait 1");
        Assert.Equal(3, Object.FindObjectsOfType<Image>().Length);
    }

    [Fact]
    public void BottlesComeEverySixSecondsAndOneTakesFiveWithTheSplash()
    {
        Mobile(2);
        Feed("Pickup Spray(Clone)");
        Feed("Pickup Water(Clone)");
        // The bottle takes five from ten and plays the splash once.
        Assert.Equal(("5", 1), (Text("TextScore"), One("Bottle Water Splash").GetComponent<Animation>().plays));
        Circle(5.9);
        Assert.Empty(All("Pickup Water(Clone)"));
        Circle(0.1);
        Assert.Single(All("Pickup Water(Clone)"));
    }

    [Fact]
    public void ABottleAtNoScoreCostsNothingAndLeavesASprayItLandsOn()
    {
        Mobile(2);
        Feed("Pickup Water(Clone)");
        Assert.Equal(("0", 0), (Text("TextScore"), One("Bottle Water Splash").GetComponent<Animation>().plays));
        Circle(6);
        Transform spray = One("Pickup Spray(Clone)");
        // A new bottle is placed on the spray; one frame later the bottle is removed and the same
        // spray instance remains.
        One("Pickup Water(Clone)").position = spray.position;
        Run("wait 0.02");
        Assert.Empty(All("Pickup Water(Clone)"));
        Assert.Same(spray, One("Pickup Spray(Clone)"));
    }

    [Fact]
    public void TheCrackReplacesASprayOnItAndRunningIntoItEndsTheGame()
    {
        // With seed 34 the first spray is drawn on the crack, in the frame that shows the crack.
        string output = Output(() => Mobile(3, 34));
        Assert.Equal(400, At("Crack").x);
        // Placing the spray on the crack writes no exception, and the spray ends up at
        // (-400,-400,0).
        Assert.DoesNotContain("Exception", output);
        Assert.Equal(new Vector3(-400, -400, 0), At("Pickup Spray(Clone)"));
        Run("wait 2");
        Assert.Equal(1, Engine.scene);
        // The head survives two seconds and hits the crack in the third.
        Run("wait 1");
        Assert.Equal(2, Engine.scene);
    }

    [Fact]
    public void AMouseComesEverySixSecondsFromTheLeftWalkingRightAndScoresThirty()
    {
        Mobile(4);
        Transform mouse = One("Pickup Mouse(Clone)");
        Assert.Equal(-800, mouse.position.x);
        Circle(1.6);
        // The mouse walks right, 120 units in 1.6 s of circling.
        Assert.Equal(-680, mouse.position.x);
        Circle(4.4);
        Assert.Equal(2, All("Pickup Mouse(Clone)").Length);
        // The score is read first so the check rests only on the thirty the mouse adds.
        int score = int.Parse(Text("TextScore"));
        Feed("Pickup Mouse(Clone)");
        Assert.Equal((score + 30).ToString(), Text("TextScore"));
    }

    [Fact]
    public void TimedLevelsCountDownAndAtZeroTheGameIsOver()
    {
        Mobile(1);
        // The clock already shows 01:59 after the first frame.
        Assert.Equal("01:59", Text("TextTime"));
        Circle(119);
        Assert.Equal("00:00", Text("TextTime"));
        Circle(1);
        Run("wait 0.02");
        Assert.Equal((2, "00:00"), (Engine.scene, Text("TextTime")));
    }

    [Fact]
    public void EndlessLevelsCountUpAndSpeedPlayShortensTheStep()
    {
        Mobile(5);
        Circle(3);
        Assert.Equal("00:03", Text("TextTime"));
        Mobile(6);
        Run("wait 0.98");
        // Level 6 has stepped again within 0.98 s, where level 1 is still on (100,0,0) at 0.96 s.
        Assert.Equal(new Vector3(200, 0, 0), At("SnakeHead"));
    }

    [Fact]
    public void RunningIntoTheBorderShowsScoreAndTimeAndItsButtonsOpenMenuOrReplay()
    {
        Mobile(2);
        Feed("Pickup Spray(Clone)");
        Run("wait 6");
        Assert.Equal((2, "10", "01:53"), (Engine.scene, Text("TextScore"), Text("TextTime")));
        Run("click ButtonReplayPressed");
        // Replay reopens the game with the stored level still 2.
        Assert.Equal((1, 2), (Engine.scene, PlayerPrefs.GetInt("Level")));
        Run("wait 6.02", "click ButtonMenuPressed");
        Assert.Equal(0, Engine.scene);
        Mobile(1);
        // During play two Escape presses return to the menu.
        Run("key Escape", "key Escape");
        Assert.Equal(0, Engine.scene);
    }

    private static string Sprite(Vector3 at)
    {
        // Single fails unless exactly one image sits at that exact position.
        return Object.FindObjectsOfType<Image>().Single(i => i.transform.position == at).sprite.name;
    }
}
