// The host: plays the game from typed commands through the stand-in's frame loop, with the
// project's input settings, and shows the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {
    /// <summary>
    /// Length of every frame the host steps, in seconds; wait divides by it, so wait 1 runs 50
    /// frames.
    /// </summary>
    public const float FrameTime = 0.02f;
    const string Help = "commands: wait SECONDS | go X Z | press KEY | hold KEY | release KEY | mouse DX DY\n";

    static void Main(string[] args) {
        Console.Write(Start(args.Length > 0 ? int.Parse(args[0]) : Environment.TickCount));
        string line;
        // Ends at end of input or once a script has called Application.Quit; the screen of the
        // quitting command is still printed first.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null) {
            Console.Write(Run(line));
        }
    }

    /// <summary>Loads scene 0; the seed makes a run repeat.</summary>
    public static string Start(int seed) {
        UnityEngine.Random.InitState(seed);
        Application.hasQuit = false;
        // Releases any key a previous run left held; only held keys record an up, which the next
        // EndFrame clears.
        foreach (var key in Enum.GetValues<KeyCode>()) Input.SetKey(key, false);
        Input.buttons["Interact"] = new[] { KeyCode.E, KeyCode.Mouse1 };
        Input.keyAxes["Horizontal"] = (KeyCode.A, KeyCode.D);
        Input.keyAxes["Vertical"] = (KeyCode.S, KeyCode.W);
        Input.mouseAxes["Mouse X"] = 0;
        Input.mouseAxes["Mouse Y"] = 1;
        // The array index is the build index that LoadScene asks for: 0 intro, 1 game, 2 won, 3
        // lost.
        SceneManager.sceneBuilders = new Action[] { Scenes.Intro, Scenes.Game, Scenes.Won, Scenes.Lost };
        // Loads directly with no frame run, so Start methods wait for the first stepped frame.
        Engine.Load(0);
        return Screen();
    }

    /// <summary>Runs one command and returns the screen; a line it does not understand changes nothing.</summary>
    public static string Run(string line) {
        // A blank line gives no words, so words[0] throws IndexOutOfRangeException and the help
        // text comes back.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try {
            switch (words[0]) {
                case "wait":
                    // Seconds become whole frames, 1.5 giving 75; the loop stops early once a
                    // frame quits the game.
                    for (int frames = (int)Math.Round(Number(words[1]) / FrameTime); frames > 0 && !Application.hasQuit; frames--) {
                        Engine.Step(FrameTime);
                    }
                    break;
                case "go":
                    var place = new Vector3(Number(words[1]), 0, Number(words[2]));
                    var player = GameObject.Find("Player");
                    if (player != null) player.transform.position = place;
                    Engine.Step(FrameTime);
                    break;
                case "press":
                    var key = Key(words[1]);
                    // Down and up fall on separate frames, so a key-down check sees the press and
                    // a mouse-up check the release.
                    Press(key, true);
                    Press(key, false);
                    break;
                case "hold":
                case "release":
                    Press(Key(words[1]), words[0] == "hold");
                    break;
                case "mouse":
                    (Input.mouseX, Input.mouseY) = (Number(words[1]), Number(words[2]));
                    Engine.Step(FrameTime);
                    break;
                default:
                    return Help;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
            return Help;
        }
        return Screen();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    static KeyCode Key(string word) {
        // Enum.Parse also takes numbers, so "42" parses to an undefined KeyCode; IsDefined turns
        // that into the same ArgumentException as an unknown name.
        var key = Enum.Parse<KeyCode>(word);
        return Enum.IsDefined(key) ? key : throw new ArgumentException(word);
    }

    static void Press(KeyCode key, bool down) {
        Input.SetKey(key, down);
        Engine.Step(FrameTime);
    }

    static string Place(Transform place) => $"{place.position.x:0} {place.position.z:0}";

    public static string Screen() {
        var screen = new StringBuilder($"--- scene {SceneManager.GetActiveScene().buildIndex}\n");
        if (SceneManager.GetActiveScene().buildIndex == 1) {
            var ui = UIManager.instance;
            var map = GameObject.Find("Map");
            screen.Append($"health {ui.healthSlider.value:0.##}/{ui.healthSlider.maxValue:0.##}, crosshair {ui.crosshairImage.sprite?.name}\n");
            screen.Append($"pickup: {ui.pickupDescription.text}\ndebug: {ui.debug.text}\n");
            screen.Append($"map pulled up {map.GetComponent<Animator>().GetBool("Pullup")} at {map.transform.localPosition}, ");
            screen.Append($"compass {GameObject.Find("Handles").transform.localEulerAngles.y:0}, gun offset {GameObject.Find("Gun").transform.localPosition - Scenes.GunRest}\n");
            // Enabled renderers named MapIcon sit under crates and survivors; the parent's
            // ICollectibleObject supplies the name shown.
            foreach (var icon in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>().Where(r => r.enabled && r.gameObject.name == "MapIcon")) {
                var owner = icon.transform.parent;
                screen.Append($"map icon: {owner.gameObject.name} {owner.GetComponent<ICollectibleObject>().CollectibleName} at {Place(owner)}\n");
            }
            foreach (var landmark in UnityEngine.Object.FindObjectsOfType<Landmark>()) {
                screen.Append($"map label: {landmark.mapLabel.text} at {Place(landmark.mapLabel.transform)}\n");
            }
        }
        // Clears after listing, so each clip start is reported on one screen only.
        if (Engine.clipsStarted.Count > 0) screen.Append($"clips started: {string.Join(", ", Engine.clipsStarted)}\n");
        Engine.clipsStarted.Clear();
        if (Application.hasQuit) screen.Append("the game quit\n");
        return screen.ToString();
    }
}
