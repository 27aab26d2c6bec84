/*
 * Drives level 1 through Play's command runner, one test per behaviour a player would see. Each
 * test starts from the state Play's constructor leaves (seed 1, one frame run, ball parked at
 * rest), sends input and frame commands, then checks tagged objects, positions, sprites, recorded
 * GUI calls and engine flags. Hit, Drop and Mouse come from Play. Clear is the only helper kept
 * here, and it stands in for clearing a level by play.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, through the start's level and prefabs and its commands.</summary>
public class JobTests : Play
{
    [Fact]
    public void AjastinRemovesItsObject125SecondsAfterItStarts()
    {
        // The object is its own target, so the test watches Ajastin destroy the very object it
        // sits on. Unity's bool conversion of a GameObject turns false once it is destroyed.
        var timed = new GameObject("timed");
        timed.AddComponent<Ajastin>().setObjekti(timed);
        // After 62 frames it is still there and the 63rd removes it, which pins the expiry to a
        // single frame.
        Run("frames 62");
        Assert.True(timed);
        Run("frames 1");
        Assert.False(timed);
    }

    [Fact]
    public void LevelHasFloorWallsAndEdges()
    {
        // Range(-4, 10) gives -4 to 5, which doubles to x = -8, -6 … 10. The comparison is
        // ordered, so the floor blocks must come back left to right.
        Assert.Equal(Enumerable.Range(-4, 10).Select(i => 2f * i), Tagged("maa").Select(g => g.transform.position.x));
        var walls = Engine.objects.Where(g => g.name.StartsWith("maa2")).Select(g => g.transform.position).ToArray();
        // The three counts below add to 43 against 41 pieces, so at least two pieces fall in two
        // groups.
        Assert.Equal(41, walls.Length);
        Assert.Equal(12, walls.Count(p => p.x == -8.5f));
        Assert.Equal(11, walls.Count(p => p.x == 10.5f));
        Assert.Equal(20, walls.Count(p => p.y > 6.9f));
        // The x positions are rounded to two places, so small float drift does not fail the test.
        Assert.Equal(new[] { -10, 11.45 }, Engine.objects.Where(g => g.name.StartsWith("PelinReuna")).Select(g => System.Math.Round(g.transform.position.x, 2)));
    }

    [Fact]
    public void PlayerWalksTurnsAndJumps()
    {
        Run("axis Horizontal -1", "frames 10");
        Assert.InRange(Player.transform.position.x, -2.1f, -1.5f);
        Assert.Equal(-1, Player.transform.localScale.x);
        // Horizontal is released before the jump so that only y is checked; ten frames later it
        // must lie between -2 and 0.
        Run("axis Horizontal 0", "button Jump", "frames 10");
        Assert.InRange(Player.transform.position.y, -2, 0);
    }

    [Fact]
    public void HoldingTheLeftButtonFiresTowardTheCursorEveryHalfSecond()
    {
        // Mouse(5, -3) gives "mouse 560 120". Forty frames of holding must yield exactly two
        // bullets, both at the cursor's y of -3 and already beyond x 9.
        Run(Mouse(5, -3), "hold 0", "frames 40");
        var bullets = Tagged("ammus").Select(b => b.transform.position).ToArray();
        Assert.Equal(2, bullets.Length);
        Assert.All(bullets, p => Assert.True(p.x > 9 && p.y == -3));
    }

    [Fact]
    public void BallFliesAtConstantSpeedAndBounces()
    {
        // Velocity (3, 4) has magnitude 5, yet one frame later it reads 50, so the ball's script
        // sets the speed itself.
        Move(Ball, -5, -1, new Vector2(3, 4));
        Run("frames 1");
        Assert.Equal(50, Ball.rigidbody2D.velocity.magnitude, 1);
        Run("frames 3");
        Assert.Equal(50, Ball.rigidbody2D.velocity.magnitude, 1);
        // Three frames later the speed is unchanged but y, which started upward, is negative, so
        // the ball has bounced.
        Assert.True(Ball.rigidbody2D.velocity.y < 0);
        // One speed-up timer a ball: a second of real time adds 0.0001, however many steps ran.
        Run("frames 100");
        // Wall time, not frames, drives the speed-up, hence the sleep. The 50.001 bound leaves
        // room for one increment, but 100 frames each adding 0.0001 would reach 50.01 and fail.
        System.Threading.Thread.Sleep(1500);
        Assert.InRange(Ball.GetComponent<PalloKontrolli>().nopeus, 50, 50.001f);
    }

    [Fact]
    public void NormalTileBreaksOnTheFourthBallHitShootableFromABulletGreyNever()
    {
        var tile = TileAt(-4);
        var sprites = new List<string>();
        for (int i = 0; i < 3; i++)
        {
            Hit(tile);
            sprites.Add(tile.GetComponent<SpriteRenderer>().sprite.name);
        }
        // The first hit leaves a sprite with no name, the second and third switch to blue and then
        // green, and the fourth hit destroys the tile.
        Assert.Equal(new[] { null, "blue-rectangle", "green-rectangle" }, sprites);
        Hit(tile);
        Assert.False(tile);
        // Shots at x 4 and x 0 remove only the shootable tile at 0 and leave the grey tile at 4.
        // With -4 already gone, five of the seven tiles remain.
        Run(Mouse(4, 1), "click 0", "frames 30", Mouse(0, 1), "click 0", "frames 10");
        Assert.Equal(new[] { -6f, -2, 2, 4, 6 }, TilesLeft());
    }

    [Fact]
    public void FloorBlockCracksThenBreaks()
    {
        var block = FloorAt(-6);
        Hit(block);
        // Assert.Same needs Resources.Load to return the same sprite object that the block now
        // uses.
        Assert.Same(Resources.Load("lightblue2"), block.GetComponent<SpriteRenderer>().sprite);
        Hit(block);
        Assert.False(block);
    }

    [Fact]
    public void TilesDropPickupsNowAndThen()
    {
        foreach (var x in new[] { -6f, -4, -2, 2, 6 })
            for (int i = 0; i < 4; i++) Hit(TileAt(x));
        // Each normal tile gets four hits, and the fixed seed makes the outcome repeat; at least
        // one pickup must drop, and each must be below y 1.
        Assert.InRange(Tagged("bonus").Length, 1, 10);
        Assert.All(Tagged("bonus"), b => Assert.True(b.transform.position.y < 1));
    }

    [Fact]
    public void SpeedPickupMakesThePlayerOneAndAHalfTimesFaster()
    {
        // Drop's default (0, -1.5) lands the pickup on the player. Within 30 frames it is used up
        // and getSpeed reads 15.
        Drop("Nopeutus");
        Run("frames 30");
        Assert.Empty(Tagged("bonus"));
        Assert.Equal(15, Player.GetComponent<PlatformerCharacter2D>().getSpeed());
    }

    [Fact]
    public void TriplePickupAddsTwoBalls()
    {
        Drop("TriplaPallot");
        Run("frames 30");
        Assert.Empty(Tagged("bonus"));
        Assert.Equal(3, Tagged("pallo").Length);
    }

    [Fact]
    public void PlacingPickupAimsAndPlacesTheBallWithTwoLeftClicks()
    {
        Drop("SijoitaPallo");
        Run("frames 30");
        var character = Player.GetComponent<PlatformerCharacter2D>();
        Assert.False(character.Ampuminen);
        // The first click fixes the ball's position at (-4, 4). The second, at (-2, 4), gives the
        // velocity (2, 0), the offset between the two clicks. Only then does Ampuminen turn back
        // on.
        Run(Mouse(-4, 4), "click 0", "frames 2", Mouse(-2, 4), "click 0", "frames 1");
        Assert.Equal(new Vector2(-4, 4), (Vector2)Ball.transform.position);
        Assert.Equal(new Vector2(2, 0), Ball.rigidbody2D.velocity);
        Assert.True(character.Ampuminen);
    }

    [Fact]
    public void BombGoesOff35SecondsAfterItDropsAndClearsTheTilesNearIt()
    {
        Drop("Pommi", -2, 1);
        Run("frames 170");
        // At 170 frames all seven tiles still stand. By 180 the tiles at -4, -2 and 0 are gone,
        // and the floor block at -2 shows the cracked sprite.
        Assert.Equal(7, TilesLeft().Length);
        Run("frames 10");
        Assert.Equal(new[] { -6f, 2, 4, 6 }, TilesLeft());
        Assert.Same(Resources.Load("lightblue2"), FloorAt(-2).GetComponent<SpriteRenderer>().sprite);
    }

    [Fact]
    public void CrosshairFollowsTheMouse()
    {
        Run("mouse 100 200", "frames 1");
        Assert.Contains("texture tahtain at 85 385", GUI.drawn);
    }

    [Fact]
    public void LevelNameShowsForTwoSeconds()
    {
        var text = Engine.objects.First(g => g.name == "LeveliTeksti");
        Assert.Equal("Level 1", text.GetComponentInChildren<TextMesh>().text);
        // The text still exists after 95 frames and is gone by 105.
        Run("frames 95");
        Assert.True(text);
        Run("frames 10");
        Assert.False(text);
    }

    [Fact]
    public void GameIsOverWhenNoBallIsLeft()
    {
        // At 2 lives, losing the only ball costs one life and brings a new ball with no menu after
        // the first GUI call. At 1 life, losing it opens Game Over, stops time and shows the
        // cursor.
        Check.lives = 2;
        Object.Destroy(Ball);
        Run("frames 3");
        Assert.Equal(1, Check.lives);
        Assert.Single(Tagged("pallo"));
        Assert.Empty(GUI.drawn.Skip(1));
        Object.Destroy(Ball);
        Run("frames 3");
        Assert.Equal(new[] { "label Game Over.", "button Restart", "button Quit" }, GUI.drawn);
        Assert.Equal(0, Time.timeScale);
        Assert.True(Screen.showCursor);
        Run("gui Quit", "frames 1");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void EscapePausesWithContinueAndQuitToMenu()
    {
        Run("key Escape", "frames 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "label Game paused", "button Continue", "button Quit to menu" }, GUI.drawn.Skip(1));
        Run("gui Continue", "frames 1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Screen.showCursor);
        // Quit to menu loads level 0, which holds no objects at all.
        Run("key Escape", "frames 1", "gui Quit to menu", "frames 1");
        Assert.Equal(0, Application.loadedLevel);
        Assert.Empty(Engine.objects);
    }

    [Fact]
    public void ClearingEveryTileOffersLevel2AndClearingLevel2Congratulates()
    {
        Clear();
        Assert.Equal(new[] { "label Level Completed", "button Continue", "button Quit" }, GUI.drawn.Skip(1));
        Run("gui Continue", "frames 1");
        Assert.Equal(2, Application.loadedLevel);
        // Continue loads level 2, which starts with 14 tiles.
        Assert.Equal(14, TilesLeft().Length);
        Clear();
        Assert.Equal(new[] { "label Congratulations! You completed the game!", "button Restart", "button Quit" }, GUI.drawn.Skip(1));
    }

    static void Clear()
    {
        // Both tile tags are destroyed, and two frames are run so the level's check sees none left
        // and draws its menu.
        foreach (var tile in Tagged("tile").Concat(Tagged("tileAmmuttava"))) Object.Destroy(tile);
        Run("frames 2");
    }

    [Fact]
    public void TouchingTheRestarterReloadsTheLevel()
    {
        // The reference is kept because reaching the restarter replaces the player. The old object
        // must be destroyed, and a new one must stand between x 0 and 5.
        var player = Player;
        Run("axis Horizontal 1", "frames 50");
        Assert.False(player);
        Assert.InRange(Player.transform.position.x, 0, 5);
    }
}
