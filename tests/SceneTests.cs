using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// Through the scenes that the example builds.
/// </summary>
public class SceneTests {

    public SceneTests() {
        Program.Start();
    }

    static GameObject Find(string name) {
        return Scene.objects.Find(go => go.name == name);
    }

    [Fact]
    public void SplashEasesTheSkyFadesTheLogoThenLoadsTheGame() {
        GameObject sky = Find("Sky");
        GameObject logo = Find("Logo");
        List<Color> colours = sky.GetComponent<SkyChanger>().SkyTextures;
        Program.Wait(0.02f);
        Assert.InRange(sky.renderer.material.color.r, colours[0].r, colours[0].r + 0.01f);
        Program.Wait(1);
        Assert.InRange(sky.renderer.material.color.r, colours[0].r + 0.1f, colours[1].r);
        Program.Wait(1.96f);
        Assert.Equal(1, logo.renderer.material.color.a);
        Program.Wait(0.5f);
        Assert.InRange(logo.renderer.material.color.a, 0.3f, 0.7f);
        Program.Wait(0.6f);
        Assert.Contains(sky, Scene.objects);
        Assert.DoesNotContain(logo, Scene.objects);
        Assert.NotNull(Find("Level"));
    }

    [Fact]
    public void PlatformsSpawnEveryTwoSecondsPastThePreviousOneAsTheLevelMoves() {
        Application.LoadLevel("Game");
        Program.Wait(7.9f);
        Assert.Equal(-4 * 7.9f, Find("Level").transform.position.x, 2);
        List<GameObject> cubes = Scene.objects.FindAll(go => go.name == "Initial cube" || go.name == "Platform(Clone)");
        Assert.Equal(5, cubes.Count);
        for (int i = 1; i < cubes.Count; i++) {
            Transform previous = cubes[i - 1].transform;
            Transform cube = cubes[i].transform;
            Assert.InRange(cube.localScale.x, 10, 17);
            Assert.InRange(cube.localPosition.x - cube.localScale.x / 2 - previous.localPosition.x - previous.localScale.x / 2, 5, 9);
            Assert.True(cubes[i].renderer.enabled);
        }
    }

    [Fact]
    public void CubesAreHiddenWithShowLevelsOff() {
        Application.LoadLevel("Game");
        Find("Level").GetComponent<LevelGenerator>().ShowLevels = false;
        Program.Wait(2.1f);
        Assert.False(Find("Initial cube").renderer.enabled);
        Assert.False(Find("Platform(Clone)").renderer.enabled);
    }

    [Fact]
    public void RetryReloadsTheGameAMissingSceneLoadsNothingAndQuitEndsTheLoop() {
        Application.LoadLevel("Game");
        GameObject level = Find("Level");
        Program.Click("Retry");
        Assert.DoesNotContain(level, Scene.objects);
        level = Find("Level");
        Assert.NotNull(level);
        Find("Retry").GetComponent<AJar_ButtonController>().SceneName = "Missing";
        Program.Click("Retry");
        Assert.Contains(level, Scene.objects);

        Program.Run(new StringReader("wait 5\nclick Quit\nwait 1\n"));
        Assert.True(Application.quit);
        Assert.Equal(5, Time.time, 1);
    }
}
