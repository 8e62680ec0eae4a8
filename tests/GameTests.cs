using System;
using System.IO;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // Starts the given level afresh, runs a step for each line, and returns what was printed, line by line.
    static string[] Run(int level, params string[] lines)
    {
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        SceneManager.LoadScene(level);
        foreach (string line in lines) { Program.Step(line); }
        return output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
    }

    [Fact]
    public void SpaceThrustsAlongTheRocketsUpWithFlameAndAudioUntilReleased()
    {
        string[] printed = Run(0, "space", "space", "");
        Assert.Contains("rocket (0.00, 0.06, 0.00) z 0.0 on [flame audio]", printed[^2]);
        Assert.Contains("on []", printed[^1]);
    }
}
