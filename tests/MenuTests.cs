/*
 * Drives the start menu, built by Play without pressing Play, so each test begins on the first
 * scene. One test checks the buttons and Escape, and the other samples the Jack sprite after each
 * short wait to record its blink.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    public MenuTests() : base(farm: false)
    {
    }

    [Fact]
    public void TwitterOpensTheAddressEscapeQuitsAndPlayLoadsTheFarm()
    {
        Assert.Contains("Opening https://twitter.com/SampleStudioDev", Output("button Twitter"));
        var quit = false;
        Action onQuit = () => quit = true;
        // The handler is removed before asserting, so the static event does not keep it for later
        // tests in the process.
        Application.quitting += onQuit;
        Run("key Escape");
        Application.quitting -= onQuit;
        Assert.True(quit);

        Run("button Play");
        Assert.Equal("Coins: \"10 coins\"", Line("Coins"));
        Assert.Null(GameObject.Find("Play"));
    }

    [Fact]
    public void BlinkCyclesItsFourSpritesAndRestsOnTheFirst()
    {
        var jack = GameObject.Find("Jack").GetComponent<SpriteRenderer>();
        var seen = new List<string> { jack.sprite.name };
        for (var frame = 0; frame < 11 / Program.FrameTime; frame++)
        {
            Run("wait 0.02");
            // Only changes are recorded, so seen holds the sprite order without repeats.
            if (seen[^1] != jack.sprite.name) seen.Add(jack.sprite.name);
        }
        Assert.Equal(new[] { "Jack", "Jack Blink 1", "Jack Blink 2", "Jack Blink 3", "Jack" }, seen.Take(5));
    }
}
