/*
 * Checks the two prototype scenes, test1 and test2, whose pieces move in cells of 100 units and
 * where two Escape presses quit.
 */
using UnityEngine;
using Xunit;
using static Play;

public class PrototypeTests
{
    [Fact]
    public void Test1MovesTheHeadEveryFourSecondsTurnsItAtOnceAndRefusesAReverse()
    {
        Host.Start("test1");
        // The left click would reverse the head and is ignored.
        Run("wait 0.02", "click ButttonLeft", "wait 3.96");
        Assert.Equal((new Vector3(100, 0, 0), Quaternion.identity), (At("SnakeHead"), One("SnakeHead").rotation));
        Run("click ButttonUp");
        // The up click turns the head at once: its rotation maps right onto up.
        Assert.Equal(Vector3.up, One("SnakeHead").rotation * Vector3.right);
        Assert.Equal(new Vector3(100, 100, 0), At("SnakeHead"));
        Run("key Escape", "wait 0.4", "key Escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Test2MovesTheHeadEverySecondAndTheLastPieceTakesTheCellItLeft()
    {
        Host.Start("test2");
        Run("wait 0.02", "click ButttonLeft", "click ButttonDown", "wait 0.94");
        Assert.Equal((new Vector3(100, 0, 0), new Vector3(0, 0, 0)), (At("SnakeHead"), At("snakeBody2")));
        Run("wait 0.02");
        // On the step the last piece jumps to the cell the head left.
        Assert.Equal((new Vector3(100, -100, 0), new Vector3(100, 0, 0)), (At("SnakeHead"), At("snakeBody2")));
        Run("key Escape", "key Escape");
        Assert.True(Engine.quit);
    }
}
