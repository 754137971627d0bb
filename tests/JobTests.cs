/*
 * Plays the game through Game.Run, the same text commands the start reads, and checks the status
 * text it returns along with component state. Engine, SceneManager and Input are static, so every
 * test inherits what earlier ones left, including the frame counter, which no assertion reads. The
 * constructor, run by xUnit before each test, rebuilds the scene table, clears any quit request,
 * reloads Level1 (a Single load destroys all earlier objects) and runs one frame with the mouse
 * centred, so every script's Start has run before the test begins.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The jobs of ../shared/JOBS.md through the start, in one class: the engine's state is static

public class JobTests
{
    readonly EnemyControl enemy;

    public JobTests()
    {
        Game.Build();
        Application.quitRequested = false;
        SceneManager.LoadScene("Level1", LoadSceneMode.Single);
        Game.Run("400");
        enemy = Object.FindObjectsOfType<EnemyControl>().Single();
    }

    /// <summary>
    /// Captures everything written to Console during play, which includes the stub's Debug and
    /// Gizmos lines, then puts the old writer back.
    /// </summary>
    static string Printed(Action play)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        play();
        Console.SetOut(console);
        return output.ToString();
    }

    [Fact]
    public void AimAndWalk()
    {
        Assert.Contains("player 0.20 target 1.18 ", Game.Run("460 10"));
        Assert.Contains("player 1.20 target 6.10 ", Game.Run("800 10"));
        // The camera's x matches the player's 1.20 because both started at x 0 and the camera is
        // the player's child.
        Assert.Equal(1.2f, Camera.main.transform.position.x, 3);
        Assert.Contains("player -36.79 ", Game.Run("800 360"));
    }

    [Fact]
    public void ThrowBall()
    {
        Assert.Contains("balls 2 shown 2 | ball (0.10, -0.00, -0.10) |", Game.Run("700 1 click"));
        Assert.Equal(0.345f, Object.FindObjectsOfType<BallAngle>().Single().targetPoint, 3);
        Game.Run("400 1 click");
        Game.Run("400 1 click");
        Assert.Contains("balls 0 ", Game.Run("400 1 click"));
        // The fourth click finds the count at 0, and the count of BallAngle objects stays at
        // three.
        Assert.Equal(3, Object.FindObjectsOfType<BallAngle>().Length);
    }

    [Fact]
    public void BallContacts()
    {
        // Stopping the enemy and moving it to x 2.33 keeps it in place for the ball thrown in the
        // next line.
        enemy.speed = 0;
        enemy.transform.position = new Vector3(2.33f, -2.25f, 0);
        Game.Run("460 1 click");
        BallAngle ball = Object.FindObjectsOfType<BallAngle>().Single();
        Assert.Contains("stage 1 speed 0.08 ", Game.Run("460 40"));
        Assert.Equal(0.035f, ball.targetPoint, 3);
        Assert.Contains("balls 2 shown 2 | enemy", Game.Run("400 60"));
    }

    [Fact]
    public void EnemyPatrolsAndWearsDown()
    {
        Assert.Contains("enemy -29.45 stage 0 speed 0.05 ", Game.Run("400 10"));
        enemy.transform.position = new Vector3(36.99f, -2.25f, 0);
        Assert.Contains("enemy -36.99 ", Game.Run("400"));
        // Near the player it turns once
        enemy.perChangeToTurn = 1;
        enemy.transform.position = new Vector3(-0.5f, -2.25f, 0);
        Assert.Contains("enemy -1.40 stage 0 speed -0.05 ", Game.Run("400 20"));
        // Two hits with beingHit left set count as one: the stage is 1 after them, and each later
        // hit first clears the flag.
        enemy.Hit();
        enemy.Hit();
        Assert.Equal(1, enemy.stage);
        enemy.beingHit = false;
        enemy.Hit();
        Assert.Equal(0.12f, enemy.speed);
        Assert.Equal(2, enemy.animator.GetInteger("Stage"));
        // In debugging mode it stands still and stays
        enemy.debugging = true;
        enemy.beingHit = false;
        enemy.Hit();
        Assert.Contains("enemy -1.40 stage 3 ", Game.Run("400 10"));
        enemy.debugging = false;
        enemy.beingHit = false;
        enemy.Hit();
        Assert.Contains("enemy gone", Game.Run("400"));
    }

    [Fact]
    public void Blocks()
    {
        // Forty frames with the mouse at 700 first walk the player toward the block at 4, the one
        // that gives a ball.
        Game.Run("700 40");
        Game.Run("400 1 click");
        Assert.Contains("balls 3 shown 3 | ball", Game.Run("400 20"));
        Assert.Contains("balls 4 shown 4 | enemy -24.90 stage 0 speed 0.05 | blocks 2 ", Game.Run("400 40"));
        // The occluded block at -8 stays
        Game.Run("100 120");
        Game.Run("400 1 click");
        Assert.Contains("balls 4 shown 4 | enemy -15.85 stage 0 speed 0.05 | blocks 2 ", Game.Run("400 60"));
    }

    [Fact]
    public void IndicatorsShowBalls()
    {
        Assert.Contains("balls 2 shown 2 ", Game.Run("400 1 click"));
        Assert.Contains("balls 3 shown 3 ", Game.Run("400 60"));
    }

    [Fact]
    public void BackgroundsScroll()
    {
        Assert.Contains("backgrounds 0.00 18.50 37.00", Game.Run("800 105"));
        Assert.Contains("backgrounds -18.50 0.00 18.50", Game.Run("0 30"));
    }

    [Fact]
    public void LevelFlow()
    {
        Game.Run("800 1 click");
        Game.Run("800 1 click");
        Assert.Contains("confirm False | game over True", Game.Run("800 1 click"));
        Game.Run("confirm");
        Assert.Equal("Level1", SceneManager.loaded.Single());
        // In this stub destroying a component removes its whole object, so the enemy is gone from
        // the next status.
        Object.Destroy(enemy);
        Assert.Contains("enemy gone | blocks 3 | confirm True", Game.Run("400"));
        Game.Run("confirm");
        Assert.Equal("Level2", SceneManager.loaded.Single());
        Object.Destroy(Object.FindObjectsOfType<EnemyControl>().Single());
        Game.Run("400");
        Game.Run("confirm");
        Assert.Equal("Menu", SceneManager.loaded.Single());
    }

    [Fact]
    public void MenuButtons()
    {
        SceneManager.LoadScene("Menu", LoadSceneMode.Single);
        Game.Run("add Level1");
        Game.Run("load Nowhere");
        Assert.Equal(new[] { "Menu", "Level1" }, SceneManager.loaded);
        Game.Run("load Level2");
        Assert.Equal(new[] { "Level2" }, SceneManager.loaded);
    }

    [Fact]
    public void EscapeEndsTheStart()
    {
        // Three lines go in but only two statuses come out: the esc frame asks to quit, and the
        // loop stops before reading the third line.
        Console.SetIn(new StringReader("load Level1\n400 1 esc\n400\n"));
        Assert.Equal(2, Printed(Game.Main).Split('\n', StringSplitOptions.RemoveEmptyEntries).Length);
    }

    [Fact]
    public void GizmosPrintTheirLines()
    {
        Assert.Equal(6, Printed(() => Game.Run("gizmos")).Split('\n').Count(l => l.StartsWith("gizmo")));
    }
}
