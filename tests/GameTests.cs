/*
 * Drives Program.Step directly with scripted input lines and checks the printed rocket state, log
 * lines and level loads. Start loads a level so that each test begins with freshly built objects,
 * then Run captures what the steps print. Time.time and the step count carry over between tests,
 * so the assertions compare positions, angles and load lines rather than times.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-in keeps static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static string[] Start(int level, params string[] lines)
    {
        // Loading through SceneManager also clears waiting coroutines, so a delayed load left over
        // from an earlier test cannot fire mid-test.
        SceneManager.LoadScene(level);
        return Run(lines);
    }

    // Returns what the steps printed, line by line.
    static string[] Run(params string[] lines)
    {
        StringWriter output = new StringWriter();
        // Each Run sets a new writer, so each result holds only the lines from that call.
        Console.SetOut(output);
        foreach (string line in lines) { Program.Step(line); }
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    static string[] Blank(int steps) => Enumerable.Repeat("", steps).ToArray();

    // Two steps after a contact: the level loads on the 75th step after it, not before.
    static void AssertLoadsAfterTheDelay(int level)
    {
        // The contact step and one more step precede this, so the 74th step after the contact must
        // not load and the 75th must. At 0.02 s a step, that is 1.5 s.
        Assert.DoesNotContain($"Level {level} loaded", Run(Blank(73)));
        Assert.Contains($"Level {level} loaded", Run(""));
    }

    [Fact]
    public void SpaceThrustsAlongTheRocketsUpWithFlameAndAudioUntilReleased()
    {
        string[] printed = Start(0, "space", "space", "");
        // printed[^2] is the second space step. A y of 0.06 is 0.02 + 0.04, with velocity rising
        // by 1 on each thrusting step.
        Assert.Contains("rocket (0.00, 0.06, 0.00) z 0.0 on [flame audio]", printed[^2]);
        Assert.Contains("on []", printed[^1]);
    }

    [Fact]
    public void ATurnsUpWithTheRightThrusterDTurnsDownWithTheLeftAndReleaseStopsBoth()
    {
        string[] printed = Start(0, "a", "", "d", "");
        // printed[^4] is the "a" step; its 2.0 holds through the blank step and is undone by "d".
        Assert.Contains("z 2.0 on [right]", printed[^4]);
        Assert.Contains("z 2.0 on []", printed[^3]);
        Assert.Contains("z 0.0 on [left]", printed[^2]);
        Assert.Contains("on []", printed[^1]);
    }

    [Fact]
    public void EscapeLogsAndQuits()
    {
        bool quitting = false;
        // This handler stays attached after the test, because nothing removes it.
        Application.quitting += () => quitting = true;
        Assert.Contains("QUITTING THE GAME !", Start(0, "escape"));
        Assert.True(quitting);
    }

    [Fact]
    public void LLogsTheDebugLine() => Assert.Contains("Debug KEY Worked", Start(0, "l"));

    [Fact]
    public void PadsLogTheirLinesAndPlayGoesOn()
    {
        string[] printed = Start(0, "hit StartPad", "hit FuelRefiller", "space");
        Assert.Contains("Press Space Key to Thrust", printed);
        Assert.Contains("Fuel Refilled", printed);
        Assert.Contains("on [flame audio]", printed[^1]);
    }

    [Theory]
    [InlineData(1, 2)]
    [InlineData(2, 0)]
    public void FinishWinsTurnsTheControlsOffAndLoadsTheNextLevel(int level, int next)
    {
        string[] printed = Start(level, "hit FinishPad", "space");
        Assert.Contains("Congratulations ! You Win !", printed);
        // After the win, space moves nothing and lights no thruster; only the win sound is
        // playing.
        Assert.Contains("rocket (0.00, 0.00, 0.00) z 0.0 on [audio]", printed[^1]);
        AssertLoadsAfterTheDelay(next);
    }

    [Fact]
    public void CrashReloadsTheLevelAndIgnoresFurtherContacts()
    {
        // The FinishPad contact comes one step after the crash.
        string[] printed = Start(1, "hit Rock", "hit FinishPad");
        Assert.Contains("Crash !! Game Over !", printed);
        Assert.DoesNotContain("Congratulations ! You Win !", printed);
        AssertLoadsAfterTheDelay(1);
    }

    [Fact]
    public void ObstacleMovesBetweenItsStartAndStartPlusMovementVectorAndStaysWithPeriodZero()
    {
        string[] printed = Start(0, Blank(100));
        // Each obstacle line ends "(x, y, z)", so the second-to-last piece after splitting on ", "
        // is y.
        float[] heights = printed.Where(l => l.Contains("obstacle")).Select(l => float.Parse(l.Split(", ")[^2])).ToArray();
        Assert.All(heights, y => Assert.InRange(y, 0f, 3f));
        // Over 100 steps (2 s), a spread close to 3 shows a full swing along movementVector.
        Assert.InRange(heights.Max() - heights.Min(), 2.9f, 3f);
        GameObject obstacle = (GameObject)typeof(Program).GetField("obstacle", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
        typeof(ObstacleOscillator).GetField("period", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(obstacle.GetComponent<ObstacleOscillator>(), 0f);
        // With period 0, every further line ends with the same obstacle position as the last one
        // printed before it.
        Assert.All(Run(Blank(10)), l => Assert.EndsWith(printed[^1].Split(" obstacle ")[1], l));
    }
}
