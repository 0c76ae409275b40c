// Tests: one for each job of shared/JOBS.md, then the rules and error paths that the jobs rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class JobTests : IDisposable
{
    readonly TextWriter console = Console.Out;
    /// <summary>
    /// The console is captured so that the printed sound names and scene messages can be asserted
    /// on; xUnit builds a new instance for each test, so each test starts with an empty log, and
    /// Dispose puts the console back.
    /// </summary>
    readonly StringWriter log = new StringWriter();

    public JobTests() => Console.SetOut(log);

    public void Dispose() => Console.SetOut(console);

    /// <summary>Fills the build list from the maps as the example does, loads that scene and runs its first frame.</summary>
    static void Load(int buildIndex, params string[] maps)
    {
        // Fill splits maps at blank lines, so "\n\n" between them makes each map one level:
        // Load(1, "P>", "P") builds Level1 and Level2.
        Levels.Fill(string.Join("\n\n", maps));
        SceneManager.LoadScene(buildIndex);
        // LoadScene only records the request; this first frame creates the scene's objects at its
        // end, and the second sends their Start and then their first FixedUpdate and Update.
        Engine.Frame();
        Engine.Frame();
    }

    static void Frames(float seconds)
    {
        // Frames are 0.02 s each, so 0.6 s runs 30 frames and 1.5 s runs 75.
        for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Engine.Frame();
    }

    /// <summary>Holds the axis for one frame, then lets 0.6 s pass, as the example's w, a, s and d do.</summary>
    static void Step(string axis, float value)
    {
        Input.SetAxis(axis, value);
        Engine.Frame();
        Input.SetAxis(axis, 0);
        Frames(.6f);
    }

    /// <summary>Jump down for one frame, held for one more, then released, as the example's space does.</summary>
    static void Jump()
    {
        Input.SetButton("Jump", true);
        // Two frames: GetButtonDown holds on the first only; the release on the next frame gives
        // GetButtonUp.
        Frames(.04f);
        Input.SetButton("Jump", false);
        Frames(.1f);
    }

    /// <summary>The newest component of type T: the active scene's, where objects kept by earlier tests have one too.</summary>
    static T Find<T>() where T : Object => Object.FindObjectsOfType<T>().Last();

    static int BuildIndex => SceneManager.GetActiveScene().buildIndex;

    [Fact]
    public void WalkStepsOneTileAndStopsBesideAWall()
    {
        // The player stands at x 0 and the wall at x 2, so one step reaches x 1 and a second step
        // is refused.
        Load(1, "P.#");
        var player = Find<playerMovement>();
        Input.SetAxis("Horizontal", 1);
        Engine.Frame();
        Input.SetAxis("Horizontal", 0);
        Assert.True(player.charAnimator.GetBool("moving"));
        Frames(.6f);
        Assert.Equal(new Vector3(1, 0, 0), player.transform.position);
        Assert.Contains("sound walkSound", log.ToString());

        Step("Horizontal", 1);
        Assert.Equal(new Vector3(1, 0, 0), player.transform.position);

        // The axis held for 1.5 s still leaves the player at x 2, on the tile beside the wall at x
        // 3.
        Load(1, "P..#");
        player = Find<playerMovement>();
        Input.SetAxis("Horizontal", 1);
        Frames(1.5f);
        Input.SetAxis("Horizontal", 0);
        Frames(.6f);
        Assert.Equal(new Vector3(2, 0, 0), player.transform.position);
    }

    [Fact]
    public void DragAttachesMovesAndReleasesABlock()
    {
        Load(1, ".PM..");
        var player = Find<playerMovement>();
        GameObject block = GameObject.FindGameObjectWithTag("Movil");
        // The block at x 2 becomes a child of the player, and the east probe, built at x 2, now
        // stands on x 3, one tile past the block.
        Jump();
        Assert.Same(player.transform, block.transform.parent);
        Assert.Equal(3, player.eastCheck.transform.position.x, 3);
        Assert.True(player.charAnimator.GetBool("dragging"));

        Step("Horizontal", 1);
        Step("Horizontal", 1);
        Assert.Equal(new Vector3(3, 0, 0), player.transform.position);
        // Two steps carry the player from x 1 to x 3 and the block, as a child, from x 2 to x 4.
        Assert.Equal(4, block.transform.position.x, 1);

        Jump();
        // Released, the block keeps its place at x 4 and the east probe returns beside the player.
        Assert.Null(block.transform.parent);
        Assert.Equal(4, block.transform.position.x, 1);
        Assert.Equal(player.transform.position.x + 1, player.eastCheck.transform.position.x, 3);
        Assert.False(player.NECheck.activeSelf);
        Assert.False(player.charAnimator.GetBool("dragging"));
    }

    [Theory]
    [InlineData(".PM#", "Horizontal")]
    [InlineData("..#.\n.PM.", "Vertical")]
    public void DragRefusesAStepWithAWallBeyondOrBesideTheBlock(string map, string axis)
    {
        Load(1, map);
        var player = Find<playerMovement>();
        Vector3 start = player.transform.position;
        Jump();
        Step(axis, 1);
        Assert.True(player.movilAttach);
        Assert.Equal(start, player.transform.position);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void PatrolWalksWestToAWallThenTurnsBackEast(float heldAxis)
    {
        // Walls stand at x 0 and x 5 and the patrol starts at x 3; the 100 frames (2 s) must reach
        // x 1, beside the west wall, and end east of x 1.5, whatever the held Vertical axis.
        Load(1, "#..H.#");
        var enemy = Find<enemy1Move>();
        Input.SetAxis("Vertical", heldAxis);
        float west = enemy.transform.position.x;
        for (int i = 0; i < 100; i++)
        {
            Engine.Frame();
            west = Math.Min(west, enemy.transform.position.x);
        }
        Input.SetAxis("Vertical", 0);
        Assert.Equal(1, west);
        Assert.True(enemy.transform.position.x > 1.5f);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(-1)]
    public void WatchTurnsAwayFromThePlayerAndWalksUntilAWall(float heldAxis)
    {
        // Walls at x 0 and x 6, the player at x 1 and the watcher at x 3; the watcher has to end
        // at x 5, beside the east wall, facing +x and not moving. Holding Horizontal at -1 pushes
        // the player into its wall, so it stays put either way.
        Load(1, "#P.4..#");
        var enemy = Find<enemy2Move>();
        Input.SetAxis("Horizontal", heldAxis);
        Frames(1.5f);
        Input.SetAxis("Horizontal", 0);
        Assert.Equal(new Vector3(5, 0, 0), enemy.transform.position);
        Assert.Equal(1, enemy.Avatar.transform.TransformDirection(Vector3.forward).x, 3);
        Assert.False(enemy.charAnimator.GetBool("moving"));
    }

    [Fact]
    public void WatchLogsItsErrorLineForAFacingOutside1To4()
    {
        // Digit 7 becomes initialRotate 7, outside 1 to 4.
        Load(1, "7");
        Assert.Contains("ERROR INICIALIZACION FACING ENEMY 2", log.ToString());
    }

    [Fact]
    public void ResetReloadsTheLevelWhenThePlayerTouchesAnEnemy()
    {
        // The enemy at x 2 has a trigger body and a resetLevel, so the second step reloads Level1
        // and builds a new player at the origin.
        Load(1, "P.1");
        var first = Find<playerMovement>();
        Step("Horizontal", 1);
        Step("Horizontal", 1);
        var player = Find<playerMovement>();
        Assert.NotSame(first, player);
        Assert.Equal(1, BuildIndex);
        Assert.Equal(Vector3.zero, player.transform.position);
    }

    [Fact]
    public void PortalPlaysItsSoundBlackensAndLoadsTheNextLevel()
    {
        Load(1, "P>", "P");
        Assert.Contains("NO PLAYER", log.ToString());
        // 7 s runs past the fade of timeBlack 5 that Levels sets, so the overlay is clear before
        // the portal is entered.
        Frames(7);
        var overlay = Find<alphaEffect>().blackEffect;
        Assert.Equal(0, overlay.color.a);

        Step("Horizontal", 1);
        Assert.Contains("sound portalSound", log.ToString());
        Assert.True(overlay.color.a > 0);
        Frames(3);
        Assert.Equal(2, BuildIndex);
    }

    [Fact]
    public void PortalOfBuildIndex6ReturnsToTheMenu()
    {
        // Six maps fill build indices 1 to 6, with the portal only on 6; the absent "couldn't be
        // loaded" shows that no load of index 7 was asked for.
        Load(6, "P", "P", "P", "P", "P", "P>");
        Step("Horizontal", 1);
        Frames(3);
        Assert.Equal(0, BuildIndex);
        Assert.DoesNotContain("couldn't be loaded", log.ToString());
    }

    [Fact]
    public void LevelStartFadeClearsTheOverlayAfterTimeBlack()
    {
        Load(1, "P");
        var fade = Find<alphaEffect>();
        // At 0.9 s the overlay is still opaque; after 6.9 s both it and the level name are clear.
        Frames(.9f);
        Assert.Equal(1, fade.blackEffect.color.a);
        Frames(6);
        Assert.Equal(0, fade.blackEffect.color.a);
        Assert.Equal(0, fade.levelInfo.color.a);
    }

    [Fact]
    public void MenuShowsAndHidesCreditsAndLoadsASceneByName()
    {
        // Loading the menu still fills the build list from the map, so "Level1" exists to be
        // loaded by name.
        Load(0, "P");
        var menu = Find<ChangeScene>();
        menu.ActivateCredit();
        Assert.True(menu.credits.activeSelf);
        menu.DectivateCredit();
        Assert.False(menu.credits.activeSelf);

        menu.ChangeToScene("Level1");
        // The load takes effect at the end of this frame.
        Engine.Frame();
        Assert.Equal(1, BuildIndex);
    }

    [Fact]
    public void MenuStaysOnAnUnknownSceneName()
    {
        Load(0, "P");
        // The build list holds only Menu and Level1, so the request is refused with a printed
        // message and the menu stays.
        Find<ChangeScene>().ChangeToScene("Level9");
        Engine.Frame();
        Assert.Contains("'Level9' couldn't be loaded", log.ToString());
        Assert.Equal(0, BuildIndex);
    }

    [Fact]
    public void QuitEndsTheApplication()
    {
        Load(0, "P");
        bool quit = false;
        Action seen = () => quit = true;
        Application.quitting += seen;
        Find<QuitApp>().QuitScene();
        // The event is static and outlives the test, so the handler is removed at once.
        Application.quitting -= seen;
        Assert.True(quit);
    }

    [Fact]
    public void MusicIsKeptWhenLevel1Loads()
    {
        Load(0, "P");
        var music = Find<dontDestroy>();
        Find<ChangeScene>().ChangeToScene("Level1");
        Engine.Frame();
        Assert.Equal(1, BuildIndex);
        // The Music object made by the menu survives the load: its same component is still among
        // those on active objects.
        Assert.Contains(music, Object.FindObjectsOfType<dontDestroy>());
    }
}
