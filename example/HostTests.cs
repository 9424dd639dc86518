/*
 * Runs Host.Main with each argument set and checks that the captured console output contains the
 * expected text.
 */
using System;
using System.IO;
using Xunit;

public class HostTests
{
    [Theory]
    [InlineData(new string[0], "Spawn Flag")]
    [InlineData(new[] { "5,1,5" }, "(5, 1, 5) (7, 1, 5)\nflags removed, start points: (0, 0, 0) (2, 0, 0)")]
    [InlineData(new[] { "loading", "5,1,5" }, "respawn")]
    [InlineData(new[] { "5,1,5", "7,0,0" }, "1つしか設置できません。\nstart points: (5, 1, 5)")]
    [InlineData(new[] { "dungeon", "5,1,5" }, "ダンジョン内には設置できません。\nstart points: (0, 0, 0)")]
    public void RunsTheJob(string[] args, string expected)
    {
        var output = new StringWriter();
        // Console output is redirected for the whole process, so every print lands here.
        Console.SetOut(output);
        Host.Main(args);
        Assert.Contains(expected, output.ToString());
    }
}
