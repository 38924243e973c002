/*
 * Drives the example scenes under xUnit without a player loop: each test starts from a fresh Game
 * level, advances time with Program.Wait in 0.02 s frames or with Scene.Tick for one frame with a
 * released key, then finds objects by name in the shared static Scene.objects and checks their
 * state. Buttons are pressed through Program.Click, so only active buttons respond.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class GameTests {

    /// <summary>
    /// xUnit builds a new instance per test, so each starts from a cleared scene with time 0;
    /// loading Game then destroys the splash objects not kept.
    /// </summary>
    public GameTests() {
        Program.Start();
        Application.LoadLevel("Game");
    }

    static GameObject Find(string name) {
        return Scene.objects.Find(go => go.name == name);
    }

    static T Find<T>(string name) where T : Component {
        return Find(name).GetComponent<T>();
    }

    [Fact]
    public void SplashEasesTheSkyFadesTheLogoThenLoadsTheGame() {
        Program.Start();
        GameObject sky = Find("Sky");
        GameObject logo = Find("Logo");
        List<Color> colours = sky.GetComponent<SkyChanger>().SkyTextures;
        Program.Wait(1);
        // After 50 frames the sky's red lies between the first colour's plus 0.1 and the second's,
        // that is 0.3 to 0.9.
        Assert.InRange(sky.renderer.material.color.r, colours[0].r + 0.1f, colours[1].r);
        Program.Wait(2.5f);
        Assert.InRange(logo.renderer.material.color.a, 0.3f, 0.7f);
        Program.Wait(0.6f);
        // LoadLevel removes every object not kept, so the sky surviving into the game level means
        // it was kept.
        Assert.Contains(sky, Scene.objects);
        Assert.DoesNotContain(logo, Scene.objects);
        Assert.NotNull(Find("Level"));
    }

    [Fact]
    public void PlatformsSpawnEveryTwoSecondsPastThePreviousOneAsTheLevelMoves() {
        Program.Wait(13);
        // The assertion expects 4 units of leftward travel per second: -52 after 13 s.
        Assert.Equal(-4 * 13, Find("Level").transform.position.x, 2);
        Assert.Null(Find("Initial cube"));
        List<GameObject> cubes = Scene.objects.FindAll(go => go.name == "Platform(Clone)");
        Assert.Equal(7, cubes.Count);
        for (int i = 1; i < cubes.Count; i++) {
            Transform previous = cubes[i - 1].transform;
            Transform cube = cubes[i].transform;
            Assert.InRange(cube.localScale.x, 10, 17);
            // The gap from one platform's right edge to the next one's left edge must be 5 to 9
            // units.
            Assert.InRange(cube.localPosition.x - cube.localScale.x / 2 - previous.localPosition.x - previous.localScale.x / 2, 5, 9);
        }

        Application.LoadLevel("Game");
        Find<LevelGenerator>("Level").ShowLevels = false;
        Program.Wait(0.02f);
        Assert.False(Find("Initial cube").renderer.enabled);
        // One frame after ShowLevels is cleared, both the initial cube and a clone must be hidden.
        Assert.False(Find("Platform(Clone)").renderer.enabled);
    }

    [Fact]
    public void PlayerLandsOnTheCubeAndBouncesOnlyWhenGrounded() {
        PlayerControls player = Find<PlayerControls>("Player");
        Program.Wait(1);
        Assert.True(player.Grounded);
        Assert.Equal(1, player.transform.position.y, 2);
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Space reads as released for this frame only; the next Wait passes None.
        Scene.Tick(0.02f, KeyCode.Space);
        Program.Wait(0.2f);
        Assert.True(player.transform.position.y > 1.5f);
        // A second Space while still in the air must not bounce: the count stays 1 and the
        // captured output holds one sound line.
        Scene.Tick(0.02f, KeyCode.Space);
        Program.Wait(0.02f);
        Assert.Equal("Bounces: 1", player.BounceText.text);
        Assert.Equal("Sound: bounce" + Environment.NewLine, output.ToString());
    }

    [Fact]
    public void PlayerThatMissesAPlatformDiesAndOthersInTheTriggerAreIgnored() {
        GameObject stranger = new GameObject("Stranger");
        stranger.transform.localPosition = new Vector3(50, -3, 0);
        // Falling from y -3 to -8 puts the stranger inside the death trigger, which must not show
        // the dead panel for a non-player.
        stranger.AddComponent<CharacterController>().Move(new Vector3(0, -5, 0));
        Program.Wait(0.02f);
        Assert.False(Find("Dead panel").activeSelf);
        Program.Click("Pause");
        Program.Wait(6);
        Assert.Null(Find("Player"));
        Assert.True(Find("Dead panel").activeSelf);
        Assert.False(Find("Pause panel").activeSelf);
    }

    [Fact]
    public void SwitchingPanelsHidesTheListedPanelsThenShowsTheGivenOne() {
        AJar_ButtonController pause = Find<AJar_ButtonController>("Pause");
        AJar_ButtonController resume = Find<AJar_ButtonController>("Resume");
        resume.Panel = Find<AJar_PanelController>("Dead panel");
        pause.RelatedButtons = new AJar_ButtonController[] { resume, pause };
        Program.Click("Pause");
        Assert.True(pause.Panel.Enabled);
        Assert.False(resume.Panel.Enabled);
        Assert.True(Find<Camera>("Menu").orthographic);
        pause.viewType = ViewType.ThreeDimensional;
        Program.Click("Pause");
        Assert.False(Find<Camera>("Menu").orthographic);

        resume.Panel = null;
        Program.Click("Resume");
        // Resume with no panel still hides the pause panel it lists.
        Assert.False(pause.Panel.Enabled);

        pause.SwitchControlButtons(null, pause.Panel);
        Assert.True(pause.Panel.Enabled);
        pause.SwitchControlButtons(new AJar_ButtonController[] { pause }, null);
        Assert.False(pause.Panel.Enabled);
    }

    [Fact]
    public void RetryReloadsTheGameAMissingSceneLoadsNothingAndQuitEndsTheLoop() {
        GameObject level = Find("Level");
        Program.Click("Retry");
        Assert.DoesNotContain(level, Scene.objects);
        level = Find("Level");
        Find<AJar_ButtonController>("Retry").SceneName = "Missing";
        Program.Click("Retry");
        Assert.Contains(level, Scene.objects);

        // Wait 5 runs 250 frames; click Quit sets quit, so the loop exits before the final wait
        // and time stays 5.
        Program.Run(new StringReader("wait 5\nclick Quit\nwait 1\n"));
        Assert.Equal(5, Time.time, 1);
    }

    [Fact]
    public void ControlGuideNamesTheJumpKey() {
        Program.Wait(0.02f);
        Assert.Equal("Space to Jump", Find<TextMesh>("Guide").text);
        Application.platform = RuntimePlatform.Android;
        Program.Wait(0.02f);
        // Platform is static, so it is restored before other tests run.
        Application.platform = RuntimePlatform.LinuxPlayer;
        Assert.Equal("O to Jump", Find<TextMesh>("Guide").text);
    }
}
