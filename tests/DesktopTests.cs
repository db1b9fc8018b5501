/*
 * Drives the desktop build through the Play helpers: each test restarts the static host, plays
 * keys, clicks and waits, then checks scenes, PlayerPrefs, positions, texts and sprites.
 * Desktop(level, seed) passes the title and level menu and runs the first frame, leaving the head
 * on (1,0,0) heading right. Asserted scenes are the level menu 1, the game 2 and the score screen
 * 3.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class DesktopTests
{
    [Fact]
    public void AnyKeyOnTheTitleOpensTheLevelMenu()
    {
        Host.Start("desktop");
        // An arrow key rather than Space still leaves the title, so any key is accepted there.
        Run("key DownArrow");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void EachLevelButtonStoresItsLevelAndOpensTheGame()
    {
        // A fresh host per level, since a click leaves the menu; Buttons[level - 1] maps Classic
        // to 1 through Speed to 6.
        for (int level = 1; level <= 6; level++)
        {
            Host.Start("desktop");
            Run("key Space", "click " + Buttons[level - 1]);
            Assert.Equal((2, level), (Engine.scene, PlayerPrefs.GetInt("Level")));
        }
    }

    [Fact]
    public void TheHeadStepsEveryHalfSecondAndTheBodyAndTailFollowATurn()
    {
        Desktop(1);
        Assert.Equal(new Vector3(1, 0, 0), At("SnakeHead"));
        // 0.48 s after the first step the head has not moved again.
        Run("wait 0.48");
        Assert.Equal(new Vector3(1, 0, 0), At("SnakeHead"));
        Run("wait 0.02", "key UpArrow", "wait 0.48");
        // One step right, then one step up after the key.
        Assert.Equal(new Vector3(2, 1, 0), At("SnakeHead"));
        Assert.Equal(new Vector3(2, 0, 0), At("PartOfBody_4(Clone)"));
        Run("click ButttonLeft", "wait 0.48");
        Assert.Equal(new Vector3(1, 1, 0), At("SnakeHead"));
        Assert.Equal(new Vector3(2, 1, 0), At("PartOfBody_11(Clone)"));
        Assert.Equal(new Vector3(2, 0, 0), At("Tail"));
        Assert.Equal("Tail Up", One("Tail").GetComponent<SpriteRenderer>().sprite.name);
        // Exactly one body clone is left, so the first corner piece vanished when the tail reached
        // it.
        Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name.StartsWith("PartOfBody_"));
    }

    [Fact]
    public void AReverseTurnIsRefusedAndAnotherTurnStillTaken()
    {
        Desktop(1);
        // Both left inputs would reverse the run and are ignored; the down key is still taken.
        Run("key LeftArrow", "click ButttonLeft", "key DownArrow", "wait 0.46");
        Assert.Equal(new Vector3(1, -1, 0), At("SnakeHead"));
    }

    [Fact]
    public void EatingAPickupScoresTenGrowsTheSnakeAndPlacesTheNext()
    {
        Desktop(1);
        Transform eaten = One("Pickup(Clone)");
        Feed("Pickup(Clone)");
        Assert.Equal("10", Text("TextScore"));
        // The spray appears where the head ate, and One proves a single, new pickup exists.
        Assert.Equal(At("SnakeHead"), At("Spray(Clone)"));
        Assert.NotSame(eaten, One("Pickup(Clone)"));
        Run("wait 1");
        Assert.Equal(2, Object.FindObjectsOfType<Transform>().Count(t => t.name.StartsWith("PartOfBody_")));
    }

    [Fact]
    public void DropsComeEveryFiveSecondsAndOneTakesFivePointsWithTheSplashOnlyAboveFive()
    {
        Desktop(2, 2);
        Feed("Pickup(Clone)");
        Feed("Bottle Water(Clone)");
        Assert.Equal("10", Text("TextScore"));
        Assert.Single(All("Bottle Full"));
        Circle(0.52);
        Assert.Equal("5", Text("TextScore"));
        Assert.Equal("TextMinusScore", One("TextMinusScore").GetComponent<Animator>().played.Single());
        Assert.Equal(2, All("Bottle Empty").Concat(All("Splash")).Count());
        Circle(0.5);
        Assert.Empty(All("Splash Water(Clone)"));
        Circle(3.84);
        Assert.Empty(All("Bottle Water(Clone)"));
        Circle(0.1);
        Feed("Bottle Water(Clone)");
        Circle(5);
        // At a score of 5 the next drop takes nothing and leaves no splash, hence only above five.
        Assert.Equal("5", Text("TextScore"));
        Assert.Empty(All("Splash Water(Clone)"));
        Circle(3.9);
        Assert.Single(All("Bottle Water(Clone)"));
        Circle(0.2);
        Assert.Empty(All("Bottle Water(Clone)"));
        // Space during play prints a line and replays the minus-score animation, its second play.
        Assert.Equal("test animation\n", Output(() => Run("key Space")));
        Assert.Equal(2, One("TextMinusScore").GetComponent<Animator>().played.Count);
    }

    [Fact]
    public void TheCrackShowsAtTwoOrThreeAndRunningIntoItEndsTheGame()
    {
        Desktop(3, 14);
        // With seed 14 the crack is two cells ahead: the next step is survived, the one after ends
        // the game.
        Assert.Equal(new Vector3(3, 0, 0), At("Crack"));
        Run("wait 0.5");
        Assert.Equal(2, Engine.scene);
        Run("wait 0.5");
        Assert.Equal(3, Engine.scene);
    }

    [Fact]
    public void AMouseRunsToTheCentreThenTurnsAndRunsOn()
    {
        Desktop(4, 3);
        Transform mouse = One("Mouse(Clone)");
        Assert.Equal(new Vector3(-8.98f, 0, 0), mouse.position);
        // Steps 0.02 s frames until the mouse is exactly at the origin, capped at 500 frames.
        for (int frame = 0; frame < 500 && mouse.position != Vector3.zero; frame++)
        {
            Circle(0.02);
        }
        Assert.Equal(Vector3.zero, mouse.position);
        Circle(1);
        Assert.NotEqual(new Vector3(1, 0, 0), mouse.position);
    }

    [Fact]
    public void TheNextMouseComesWhenOneLeavesTheViewOrIsEatenForFifty()
    {
        Desktop(4, 3);
        Transform mouse = One("Mouse(Clone)");
        Circle(15);
        Assert.NotSame(mouse, One("Mouse(Clone)"));
        Feed("Mouse(Clone)");
        Assert.Equal("50", Text("TextScore"));
        Assert.Single(All("Mouse(Clone)"));
    }

    [Fact]
    public void TheTimeShowsTwoMinutesRoundedUpAndAtZeroTheGameIsOver()
    {
        Desktop(1);
        Circle(0.58);
        // 0.6 s into the two minutes the clock still shows 02:00, so remaining seconds are rounded
        // up.
        Assert.Equal("02:00", Text("TextTime"));
        Circle(0.42);
        Assert.Equal("01:59", Text("TextTime"));
        Circle(118.68);
        Assert.Equal("00:01", Text("TextTime"));
        string score = Text("TextScore");
        // The last second ends with the time-out message written to the console.
        Assert.Contains("Time has run out!", Output(() => Circle(1)));
        Run("wait 0.02");
        Assert.Equal((3, ": " + score), (Engine.scene, Text("TextScore")));
    }

    [Fact]
    public void EndlessPlayCountsTheTimeUpWithNoLimit()
    {
        Desktop(5);
        Circle(121);
        // Two minutes and a second in, the game is still running and the clock counts upward.
        Assert.Equal((2, "02:01"), (Engine.scene, Text("TextTime")));
    }

    [Fact]
    public void SpeedPlayShortensTheTickEveryTenSeconds()
    {
        Desktop(6);
        Game_Snake snake = One("SnakeHead").GetComponent<Game_Snake>();
        Assert.Equal(0.45f, snake.speedOfSnake, 3);
        Circle(10);
        // The step interval falls by 0.05 over ten seconds; three decimals absorb float error.
        Assert.Equal(0.40f, snake.speedOfSnake, 3);
    }

    [Fact]
    public void RunningIntoAWallShowsTheScoreAndAnyKeyOpensTheLevelMenu()
    {
        Desktop(1);
        Feed("Pickup(Clone)");
        // Heading right unturned, the head reaches the wall within five seconds.
        Run("wait 5");
        Assert.Equal((3, ": 10"), (Engine.scene, Text("TextScore")));
        Run("key Escape");
        Assert.Equal(1, Engine.scene);
    }

    [Fact]
    public void RunningIntoItsOwnBodyEndsTheGame()
    {
        Desktop(1);
        for (int i = 0; i < 3; i++)
        {
            Feed("Pickup(Clone)");
            Run("wait 0.48");
        }
        // Up, left, then down turns the head back into its own body.
        Run("key UpArrow", "wait 0.48", "key LeftArrow", "wait 0.48");
        Assert.Equal(2, Engine.scene);
        Run("key DownArrow", "wait 0.5");
        Assert.Equal((3, ": 30"), (Engine.scene, Text("TextScore")));
    }
}
