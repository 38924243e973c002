// Does the Unity player's part: builds the scenes, runs frames, prints what would be drawn.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program {

    /// <summary>
    /// Key from the last key command; Wait hands it to the first frame only, then clears it.
    /// </summary>
    static KeyCode released;

    public static void Main() { Run(Console.In); }

    public static void Run(TextReader input) {
        Start();
        string line;
        while (!Application.quit && (line = input.ReadLine()) != null) {
            // The added space makes Split return at least two items, so words[1] exists even for a
            // bare command: "click" gives ["click", ""].
            string[] words = (line + " ").Split(' ');
            // Invariant culture parses "0.5" with a dot in any locale; a wait without a valid
            // number gets the help line.
            if (words[0] == "wait" && float.TryParse(words[1], CultureInfo.InvariantCulture, out float seconds)) {
                Wait(seconds);
            } else if (words[0] == "click") {
                Click(words[1]);
            } else if (words[0] != "key" || !Enum.TryParse(words[1], out released)) {
                Console.WriteLine("Commands: wait SECONDS, key Space, click NAME");
            }
            Draw();
        }
    }

    public static void Start() {
        // Clearing the list drops even objects kept with DontDestroyOnLoad, so each Start begins
        // from an empty scene.
        Scene.objects.Clear();
        Time.time = 0;
        Application.quit = false;
        // Index 0 is the splash and loads first; "Game" is the name that LoadLevel(string) and the
        // Retry button look up.
        Application.levels = new (string name, Action build)[] { ("Splash", BuildSplash), ("Game", BuildGame) };
        Application.LoadLevel(0);
    }

    public static void Wait(float seconds) {
        // Time moves in fixed 0.02 s frames, the count rounded to nearest with ties to even: 1 s
        // gives 50 frames, 0.01 s gives Round(0.5) = 0 frames. A quit stops the remaining frames.
        for (int frame = 0; frame < Math.Round(seconds / 0.02f) && !Application.quit; frame++) {
            Scene.Tick(0.02f, released);
            released = KeyCode.None;
        }
    }

    public static void Click(string name) {
        // Only an active object with a button controller matches, so a hidden button cannot be
        // clicked.
        GameObject go = Scene.objects.Find(o => o.name == name && o.activeSelf && o.GetComponent<AJar_ButtonController>());
        if (go == null) {
            Console.WriteLine("No active button is named " + name + ".");
        } else {
            go.GetComponent<AJar_ButtonController>().MenuButton();
        }
    }

    static void Draw() {
        Console.WriteLine("-- " + Time.time.ToString("F2") + " s");
        foreach (GameObject go in Scene.objects.FindAll(o => o.activeSelf)) {
            Renderer renderer = go.renderer;
            TextMesh text = go.GetComponent<TextMesh>();
            Camera camera = go.GetComponent<Camera>();
            // E.g. Player at (0.00, 1.00, 0.00) shown RGBA(1.00, 1.00, 1.00, 1.00); parts for a
            // missing renderer, text or camera are left out.
            Console.WriteLine(go.name + " at " + go.transform.position + (renderer ? (renderer.enabled ? " shown " : " hidden ") + renderer.material.color : "")
                + (text ? " \"" + text.text + "\"" : "") + (camera ? (camera.orthographic ? " 2D" : " 3D") : ""));
        }
    }

    static void BuildSplash() {
        GameObject sky = new GameObject("Sky");
        sky.AddComponent<Renderer>();
        SkyChanger changer = sky.AddComponent<SkyChanger>();
        changer.SkyHolder = sky;
        changer.Delay = 2;
        changer.SkyTextures.AddRange(new Color[] { new Color(0.2f, 0.4f, 0.9f), new Color(0.9f, 0.5f, 0.2f), new Color(0.1f, 0.1f, 0.3f) });
        changer.AJarStudios.Add(new GameObject("Logo"));
        changer.AJarStudios[0].AddComponent<Renderer>();
    }

    static void BuildGame() {
        LevelGenerator level = new GameObject("Level").AddComponent<LevelGenerator>();
        level.MoveAmount = new Vector3(-4, 0, 0);
        level.InitialCube = Place("Initial cube", 0, 0, 20);
        level.InitialCube.transform.parent = level.transform;
        level.InitialCube.AddComponent<Collider>();
        level.CubePrefab = Place("Platform", 0, 0, 1);
        // The prefab stays inactive, so it is neither drawn nor hit by Move nor run by Scene.Tick;
        // Instantiate copies are active.
        level.CubePrefab.SetActive(false);
        level.CubePrefab.AddComponent<Collider>();

        GameObject menu = new GameObject("Menu");
        menu.AddComponent<Camera>();
        AJar_PanelController pausePanel = new GameObject("Pause panel").AddComponent<AJar_PanelController>();
        pausePanel.transform.parent = menu.transform;

        GameObject below = Place("Death trigger", 0, -8, 1000);
        below.renderer.enabled = false;
        // As a trigger it lets a falling controller pass through, and its scripts receive
        // OnTriggerEnter with that controller instead of the controller landing on it.
        below.AddComponent<Collider>().isTrigger = true;
        DeathTrigger death = below.AddComponent<DeathTrigger>();
        death.DeadPanel = new GameObject("Dead panel").AddComponent<AJar_PanelController>();

        // Starting at y 3 over the cube whose top is 0.5, the one-unit player comes to rest with
        // its centre at y 1.
        GameObject player = Place("Player", 0, 3, 1);
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        player.AddComponent<AudioSource>();
        PlayerControls controls = player.AddComponent<PlayerControls>();
        controls.JumpSpeed = 8;
        controls.BounceText = new GameObject("Bounces").AddComponent<TextMesh>();
        controls.BounceSound = new AudioClip { name = "bounce" };
        controls.PausePanel = pausePanel;
        controls.DeadTrigger = death;

        new GameObject("Guide").AddComponent<TextMesh>().gameObject.AddComponent<ControlGuide>();
        AJar_ButtonController pause = Button("Pause", ClickTypes.SwitchPanel);
        pause.panelType = PanelType.UseExternControl;
        pause.Panel = pausePanel;
        Button("Resume", ClickTypes.SwitchPanel).panelToDisable = pausePanel;
        Button("Retry", ClickTypes.LoadLevel).SceneName = "Game";
        Button("Quit", ClickTypes.QuitGame);
    }

    static GameObject Place(string name, float x, float y, float width) {
        GameObject go = new GameObject(name);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(width, 1, 1);
        go.AddComponent<Renderer>();
        return go;
    }

    static AJar_ButtonController Button(string name, ClickTypes type) {
        AJar_ButtonController button = new GameObject(name).AddComponent<AJar_ButtonController>();
        button.buttonClickType = type;
        return button;
    }
}
