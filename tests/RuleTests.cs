/*
 * Checks the narrower rules of single scripts that the job tests rest on, starting from the same
 * Play state. It covers what a bullet does to a normal tile, which tiles only play a sound when
 * hit, how a bomb blast treats cracked floor and grey tiles, the cap on balls, an instant loss
 * from a fall, and cancelling ball placement. Sound lines are read by redirecting Console.Out.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The rules that the jobs rest on, by script.</summary>
public class RuleTests : Play
{
    [Fact]
    public void TileControlBulletLeavesANormalTileAsItWas()
    {
        var tile = TileAt(2);
        Run(Mouse(2, 1), "click 0", "frames 10");
        Assert.Equal("tile", tile.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(3, tile.GetComponent<TileControl>().max_osumat);
        // The sprite and max_osumat of 3 stay as they were, and exactly one bullet is below y 1.
        Assert.Single(Tagged("ammus"), b => b.transform.position.y < 1);
    }

    [Fact]
    public void TileControlGreyAndShootableTilesOnlySoundWhenABallHitsThem()
    {
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        Hit(TileAt(0));
        Hit(TileAt(4));
        // Output is swapped back before the asserts run. The captured text is split on newlines,
        // and empty entries are dropped.
        Console.SetOut(console);
        Assert.Equal(new[] { "sound tileAmmuttava", "sound harmaatile" }, output.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries));
        // Each sprite still carries its tile's tag name, so neither tile changed, and no pickup
        // dropped.
        Assert.All(new[] { TileAt(0), TileAt(4) }, t => Assert.Equal(t.tag, t.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Empty(Tagged("bonus"));
    }

    [Fact]
    public void MaaKontrollitAndPommiKontrolliShareTheCrackedSpriteAndABlastSparesGreyTiles()
    {
        var block = FloorAt(4);
        Hit(block);
        Drop("Pommi", 4, -2);
        Run("frames 180");
        Assert.False(block);
        // The block at 4, cracked by one hit, is finished by the blast. Nearby, tiles 2 and 6 go
        // while the grey tile at 4 stays.
        Assert.Equal(new[] { -6f, -4, -2, 0, 4 }, TilesLeft());
    }

    [Fact]
    public void PalloBonusAddsNothingOnceSixBallsExist()
    {
        for (int i = 0; i < 5; i++) Drop("pallo", -6 + 2 * i, 5);
        Run("frames 1");
        // Five extra balls plus the original make six, and they are stopped before the triple
        // pickup, which must then add none.
        foreach (var ball in Tagged("pallo")) ball.rigidbody2D.velocity = new Vector2();
        Drop("TriplaPallot");
        Run("frames 30");
        Assert.Empty(Tagged("bonus"));
        Assert.Equal(6, Tagged("pallo").Length);
    }

    [Fact]
    public void PelinTarkistusEndsTheGameAtOnceOnAFallAndRestartLoadsLevel1()
    {
        Application.LoadLevel(2);
        Run("frames 2");
        Check.lives = 3;
        // Even with 3 lives on level 2, moving the player to y -11 ends the game within one frame,
        // and Restart then loads level 1.
        Player.transform.position = new Vector3(0, -11);
        Run("frames 1");
        Assert.Contains("label Game Over.", GUI.drawn);
        Run("gui Restart", "frames 1");
        Assert.Equal(1, Application.loadedLevel);
    }

    [Fact]
    public void UusiPallonSijaintiRightClickCancelsAndTurnsShootingBackOn()
    {
        var aim = Drop("PallonSijoittaminen");
        var character = Player.GetComponent<PlatformerCharacter2D>();
        Run(Mouse(-4, 4), "click 0", "frames 1");
        Assert.False(character.Ampuminen);
        Run("click 1", "frames 1");
        Assert.True(character.Ampuminen);
        // A right click removes both placement components and turns Ampuminen back on. The ball
        // stays parked at (-7.5, 6) despite the earlier left click.
        Assert.Null(aim.GetComponent<UusiPallonSijainti>());
        Assert.Null(aim.GetComponent<LineRenderer>());
        Assert.Equal(new Vector2(-7.5f, 6), (Vector2)Ball.transform.position);
    }
}
