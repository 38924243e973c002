using UnityEngine;
using Xunit;

// The stand-in's scene is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests {

    public MenuTests() {
        Scene.objects.Clear();
    }

    static T Make<T>(string name, Transform parent = null) where T : Component, new() {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }

    [Fact]
    public void SwitchPanelHidesRelatedPanelsThenShowsItsOwn() {
        Camera menu = Make<Camera>("Menu");
        AJar_PanelController shown = Make<AJar_PanelController>("Shown", menu.transform);
        AJar_PanelController other = Make<AJar_PanelController>("Other");
        AJar_PanelController toDisable = Make<AJar_PanelController>("ToDisable");
        AJar_ButtonController related = Make<AJar_ButtonController>("Related");
        related.Panel = other;
        AJar_ButtonController self = Make<AJar_ButtonController>("Self");
        self.Panel = shown;
        self.RelatedButtons = new AJar_ButtonController[] { related, self };
        self.panelToDisable = toDisable;
        self.panelType = PanelType.UseExternControl;
        self.viewType = ViewType.TwoDimensional;

        self.MenuButton();
        Assert.True(shown.Enabled);
        Assert.False(other.Enabled);
        Assert.False(toDisable.Enabled);
        Assert.True(menu.orthographic);

        self.viewType = ViewType.ThreeDimensional;
        self.MenuButton();
        Assert.False(menu.orthographic);

        related.RelatedButtons = null;
        related.Panel = null;
        related.panelToDisable = shown;
        related.MenuButton();
        Assert.False(shown.Enabled);
    }

    [Fact]
    public void SwitchControlButtonsSkipsANullListOrPanel() {
        AJar_ButtonController button = Make<AJar_ButtonController>("Button");
        button.Panel = Make<AJar_PanelController>("Panel");
        AJar_PanelController other = Make<AJar_PanelController>("Other");
        other.Enabled = false;

        button.SwitchControlButtons(new AJar_ButtonController[] { button }, null);
        Assert.False(button.Panel.Enabled);
        button.SwitchControlButtons(null, other);
        Assert.True(other.Enabled);
    }

    [Fact]
    public void ControlGuideNamesTheJumpKeyOfThePlatform() {
        TextMesh text = Make<TextMesh>("Guide");
        text.gameObject.AddComponent<ControlGuide>();
        Scene.Tick(0.02f);
        Assert.Equal("Space to Jump", text.text);
        Application.platform = RuntimePlatform.Android;
        Scene.Tick(0.02f);
        Application.platform = RuntimePlatform.LinuxPlayer;
        Assert.Equal("O to Jump", text.text);
    }
}
