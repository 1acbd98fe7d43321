// The host's part, as the editor and a built player do it: opens a scene, plays it frame by frame
// and reads the typed commands from standard input.
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Reads one command per line until input ends or Engine.quit is set. A bad number, an unknown
    /// key name or a missing word throws one of the caught exceptions; the command is reported and
    /// play goes on, while any other exception ends the program.
    /// </summary>
    public static void Main(string[] args) {
        Start(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null) {
            try {
                Command(line);
            } catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
                Console.WriteLine("bad command: " + line);
            }
        }
    }

    /// <summary>
    /// Scenes must be registered first, since Engine.Open looks up the builder by name in
    /// Engine.scenes.
    /// </summary>
    public static void Start(string scene) {
        Scenes.Register();
        Engine.Open(scene);
    }

    public static void Command(string line) {
        // Splits into at most three words so the text of "type" keeps its spaces: "type NameField
        // two words" gives words[2] = "two words".
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0]) {
            case "press": Frames(1, Keys(words[1]), Vector2.zero); break;
            case "hold": Frames(int.Parse(words[2]), Keys(words[1]), Vector2.zero); break;
            case "mouse":
                // Splits again without the limit, which would otherwise leave the frame count
                // joined to the second number. "mouse 5 -2 10" moves the mouse by (5, -2) on each
                // of 10 frames.
                var numbers = line.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(float.Parse).ToArray();
                Frames((int)numbers[2], new KeyCode[0], new Vector2(numbers[0], numbers[1]));
                break;
            case "wait": Frames(int.Parse(words[1]), new KeyCode[0], Vector2.zero); break;
            case "click":
                var button = Active<Button>(words[1]);
                if (button != null) Play(button.onClick.Invoke);
                break;
            case "type":
                var field = Active<TMP_InputField>(words[1]);
                // The field's text is set first, and the same string is then passed to onEndEdit;
                // with no third word both get an empty string.
                if (field != null) Play(() => field.onEndEdit.Invoke(field.text = words.Length > 2 ? words[2] : ""));
                break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    /// <summary>
    /// "W+Space" gives [W, Space]; a name outside KeyCode makes Enum.Parse throw ArgumentException,
    /// which Main reports.
    /// </summary>
    private static KeyCode[] Keys(string names) => names.Split('+').Select(Enum.Parse<KeyCode>).ToArray();

    /// <summary>
    /// Keys count as pressed only on the first frame and as held on every frame. Input is cleared
    /// afterwards so a later click or wait sees no keys, and a quit ends the loop early.
    /// </summary>
    private static void Frames(int count, KeyCode[] keys, Vector2 mouse) {
        for (int i = 0; i < count && !Engine.quit; i++) {
            Input.Set(i == 0 ? keys : new KeyCode[0], keys, mouse);
            Engine.Frame();
        }
        Input.Set(new KeyCode[0], new KeyCode[0], Vector2.zero);
    }

    // A click or an edit is handled in a frame of its own, after the scripts' Updates, as the event system does.
    private static void Play(Action action) => Engine.Frame(() => {
        try {
            action();
        } catch (Exception e) {
            Debug.LogException(e);
        }
    });

    /// <summary>
    /// Only active objects count. Of the main menu's two "Back" buttons, one per panel, only the
    /// one in the panel now shown is found. Prints a message and returns null when nothing matches.
    /// </summary>
    private static T Active<T>(string name) where T : Component {
        var found = Engine.objects.Where(o => o.name == name && o.activeInHierarchy).Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
        if (found == null) Console.WriteLine("no " + typeof(T).Name + " " + name);
        return found;
    }

    private static void Show() {
        foreach (var o in Engine.objects.Where(o => o.activeInHierarchy)) {
            var t = o.transform;
            var pose = $" at {t.position} rot {t.rotation.eulerAngles} scale {t.localScale}";
            foreach (var c in o.components) {
                // A pose is printed only for things placed in the world: TextMeshPro labels but
                // not screen text, meshes and cameras.
                var draws = c switch {
                    TMP_Text text => $"\"{text.text.Replace("\n", "\\n")}\"" + (text is TextMeshPro ? pose : ""),
                    Button _ => "button",
                    TMP_InputField input => $"input \"{input.text}\"",
                    Image image => "image " + image.sprite?.name,
                    MeshRenderer mesh => "mesh " + mesh.material?.name + pose,
                    Camera camera => "camera fov " + camera.fieldOfView.ToString("F1") + pose,
                    _ => null,
                };
                if (draws != null) Console.WriteLine(o.name + ": " + draws);
            }
        }
        Console.WriteLine($"time scale {Time.timeScale}, cursor {Cursor.lockState}, visible {Cursor.visible}, crosshair "
            + (Cursor.texture == null ? "none" : $"{Cursor.texture.width}x{Cursor.texture.height} hotspot ({Cursor.hotspot.x}, {Cursor.hotspot.y})"));
    }
}
