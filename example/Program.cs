// Does the Unity player's part: builds the build's two scenes in code, with the fields set as an
// inspector would, runs frames, passes on typed keys and clicks, and prints what would be drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program {

    static KeyCode released;

    public static void Main() {
        Run(Console.In);
    }

    /// <summary>
    /// Starts level 0, then runs a command a line until the input ends or the game quits.
    /// </summary>
    public static void Run(TextReader input) {
        Start();
        string line;
        while (!Application.quit && (line = input.ReadLine()) != null) {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            float seconds;
            if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
                Wait(seconds);
            } else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out released)) {
            } else if (words.Length == 2 && words[0] == "click") {
                Click(words[1]);
            } else {
                Console.WriteLine("Commands: wait SECONDS, key Space, click NAME");
            }
            Draw();
        }
    }

    public static void Start() {
        Scene.objects.Clear();
        Time.time = 0;
        Application.quit = false;
        Application.levels = new List<(string name, Action build)> { ("Splash", BuildSplash), ("Game", BuildGame) };
        Application.LoadLevel(0);
    }

    /// <summary>
    /// Runs frames of 0.02 s of game time for that long. A key typed before is up in the first.
    /// </summary>
    public static void Wait(float seconds) {
        for (int frame = 0; frame < Math.Round(seconds / 0.02f) && !Application.quit; frame++) {
            Scene.Tick(0.02f, released);
            released = KeyCode.None;
        }
    }

    /// <summary>
    /// As Unity's UI does on a click: MenuButton on the active button of that name.
    /// </summary>
    public static void Click(string name) {
        GameObject go = Scene.objects.Find(o => o.name == name && o.activeSelf && o.GetComponent<AJar_ButtonController>());
        if (go == null) {
            Console.WriteLine("No active button is named " + name + ".");
        } else {
            go.GetComponent<AJar_ButtonController>().MenuButton();
        }
    }

    static void Draw() {
        Console.WriteLine("-- " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + " s");
        foreach (GameObject go in Scene.objects) {
            if (go.activeSelf) {
                string line = go.name + " at " + go.transform.position;
                if (go.renderer) {
                    line += (go.renderer.enabled ? " shown " : " hidden ") + go.renderer.material.color;
                }
                if (go.GetComponent<TextMesh>()) {
                    line += " \"" + go.GetComponent<TextMesh>().text + "\"";
                }
                if (go.GetComponent<Camera>()) {
                    line += go.GetComponent<Camera>().orthographic ? " 2D" : " 3D";
                }
                Console.WriteLine(line);
            }
        }
    }

    static void BuildSplash() {
        GameObject sky = new GameObject("Sky");
        sky.AddComponent<Renderer>();
        SkyChanger changer = sky.AddComponent<SkyChanger>();
        changer.SkyHolder = sky;
        changer.Delay = 2;
        changer.SkyTextures.Add(new Color(0.2f, 0.4f, 0.9f));
        changer.SkyTextures.Add(new Color(0.9f, 0.5f, 0.2f));
        changer.SkyTextures.Add(new Color(0.1f, 0.1f, 0.3f));
        GameObject logo = new GameObject("Logo");
        logo.AddComponent<Renderer>();
        changer.AJarStudios.Add(logo);
    }

    static void BuildGame() {
        LevelGenerator level = new GameObject("Level").AddComponent<LevelGenerator>();
        level.MoveAmount = new Vector3(-4, 0, 0);
        level.InitialCube = Place("Initial cube", Vector3.zero, new Vector3(20, 1, 1));
        level.InitialCube.transform.parent = level.transform;
        level.CubePrefab = Place("Platform", Vector3.zero, new Vector3(1, 1, 1));
        level.CubePrefab.SetActive(false);
        foreach (GameObject cube in new GameObject[] { level.InitialCube, level.CubePrefab }) {
            cube.AddComponent<Renderer>();
            cube.AddComponent<Collider>();
        }

        GameObject menu = new GameObject("Menu");
        menu.AddComponent<Camera>();
        AJar_PanelController pausePanel = new GameObject("Pause panel").AddComponent<AJar_PanelController>();
        pausePanel.transform.parent = menu.transform;

        GameObject below = Place("Death trigger", new Vector3(0, -8, 0), new Vector3(1000, 2, 10));
        below.AddComponent<Collider>().isTrigger = true;
        DeathTrigger death = below.AddComponent<DeathTrigger>();
        death.DeadPanel = new GameObject("Dead panel").AddComponent<AJar_PanelController>();

        GameObject player = Place("Player", new Vector3(0, 3, 0), new Vector3(1, 1, 1));
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        PlayerControls controls = player.AddComponent<PlayerControls>();
        controls.JumpSpeed = 8;
        controls.BounceText = new GameObject("Bounces").AddComponent<TextMesh>();
        controls.BounceSound = new AudioClip();
        controls.BounceSound.name = "bounce";
        controls.PausePanel = pausePanel;
        controls.DeadTrigger = death;

        new GameObject("Guide").AddComponent<TextMesh>().gameObject.AddComponent<ControlGuide>();
        AJar_ButtonController pause = Button("Pause", ClickTypes.SwitchPanel);
        pause.panelType = PanelType.UseExternControl;
        pause.viewType = ViewType.TwoDimensional;
        pause.Panel = pausePanel;
        Button("Resume", ClickTypes.SwitchPanel).panelToDisable = pausePanel;
        Button("Retry", ClickTypes.LoadLevel).SceneName = "Game";
        Button("Quit", ClickTypes.QuitGame);
    }

    static GameObject Place(string name, Vector3 position, Vector3 scale) {
        GameObject go = new GameObject(name);
        go.transform.localPosition = position;
        go.transform.localScale = scale;
        return go;
    }

    static AJar_ButtonController Button(string name, ClickTypes type) {
        AJar_ButtonController button = new GameObject(name).AddComponent<AJar_ButtonController>();
        button.buttonClickType = type;
        return button;
    }
}
