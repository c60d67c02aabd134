/*
 * Runs the entry point with seed "3", captures its console output, and checks that it exits with 0
 * after reaching floor 10's treasure and returning to the main menu.
 */
using System;
using System.IO;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheStartPlaysDungeonOneToItsTreasureAndStops()
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        // Restoring the writer in finally keeps later tests from writing into this buffer if Main
        // throws.
        try { Assert.Equal(0, Program.Main(new[] { "3" })); }
        finally { Console.SetOut(console); }

        string text = output.ToString();
        Assert.Contains("Main menu (seed 3): gold 100, gems 10, food 5/5", text);
        Assert.Contains("Floor 10 (Floor 10)", text);
        Assert.Contains("Tap the treasure with the key", text);
        Assert.Contains("Back in the MainMenu. Floor reached: 10.", text);
    }
}
