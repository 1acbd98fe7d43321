// The host's part: the three scenes, built whole with every field wired, as the editor keeps them.
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The keys are the names Engine.Open takes, whether from the command line or from a scene
    /// load.
    /// </summary>
    public static void Register() {
        Engine.scenes["MainMenu"] = MainMenu;
        Engine.scenes["OrienteeringMain"] = OrienteeringMain;
        Engine.scenes["Sandbox"] = Sandbox;
    }

    /// <summary>
    /// Builds the menu canvas, its selection buttons and two hidden panels; UIScript's private
    /// fields are wired last, once all three panels exist.
    /// </summary>
    private static void MainMenu() {
        var canvas = Obj("Canvas");
        var ui = canvas.AddComponent<UIScript>();
        // The crosshair is assigned while the scene is still being built. Engine.Open wakes
        // objects only after the builder returns, so this happens before any Awake or Start runs.
        canvas.AddComponent<setCursor>().crosshair = new Texture2D(32, 32) { name = "crosshair" };
        var main = Obj("MainSelection", canvas);
        Text("Title", main, "Orientēšanās");
        // Each button carries its own point string into NextScene. foreach gives every iteration a
        // fresh script and point, so the four lambdas don't share them.
        foreach (var (name, point) in new[] { ("Rucava", "rucava"), ("Liela", "liela"), ("Autoosta", "autoosta"), ("Enkurs", "enkurs") }) {
            var button = Button(name, main, name, null);
            var script = button.AddComponent<buttonScript>();
            script.canvas = canvas;
            button.GetComponent<Button>().onClick.AddListener(() => script.NextScene(point));
        }
        Button("HowToPlay", main, "Kā spēlēt", ui.loadHowToPlay);
        Button("HighScores", main, "Rekordi", ui.loadHighScores);
        // Created inactive, so neither Show nor the click command sees it until it is activated.
        var howToPlay = Obj("HowToPlayPanel", canvas, false);
        Text("Controls", howToPlay, "W, A, S, D - iet; pele - skatīties; atstarpe - lēkt; E - mest virvi; M - karte; Escape - pauze");
        Button("Back", howToPlay, "Atpakaļ", ui.loadMainSelection);
        var highScores = Obj("HighScoresPanel", canvas, false);
        Text("Title", highScores, "Rekordi");
        Button("Back", highScores, "Atpakaļ", ui.loadMainSelection);
        Set(ui, "mainSelection", main, "howToPlay", howToPlay, "highScores", highScores);
    }

    /// <summary>
    /// One row per question block: name, question, four answers (or null for a true/false
    /// question), the right answer as the answer buttons send it (1 to 4, or 1 for true and 0 for
    /// false), and the fact shown afterwards.
    /// </summary>
    private static readonly (string name, string question, string[] answers, int correct, string facts)[] landmarks = {
        ("Baznīca", "Kas parasti atrodas baznīcas tornī?", new[] { "Zvani", "Bibliotēka", "Veikals", "Skola" }, 1,
            "Baznīcu torņos kar zvanus, kas aicina uz dievkalpojumu."),
        ("Bāka", "Bāka naktī rāda ceļu kuģiem.", null, 1, "Bākas gaisma palīdz kuģiem atrast krastu un ostu."),
        ("Muzejs", "Ko glabā muzejs?", new[] { "Degvielu", "Vēstures priekšmetus", "Graudus", "Automašīnas" }, 2,
            "Muzejos glabā un rāda priekšmetus, kas stāsta par vietas vēsturi."),
        ("Tirgus", "Tirgū pārdod tikai zivis.", null, 0, "Tirgū pārdod dārzeņus, augļus, maizi, zivis un daudz ko citu."),
    };

    /// <summary>
    /// Builds manager scripts, the player with camera and rope, the minimap, the zone, the start
    /// points with their question blocks and the UI, then wires the managers to what was built.
    /// Every reference is set before Engine.Open wakes anything.
    /// </summary>
    private static void OrienteeringMain() {
        var blank = new Sprite { name = "blank" };
        var gameManager = Obj("GameManager");
        gameManager.tag = "GameController";
        var questions = gameManager.AddComponent<QuestionManagerScript>();
        var time = gameManager.AddComponent<TimeManager>();
        var options = gameManager.AddComponent<OptionsMenuManager>();
        var map = gameManager.AddComponent<MapManager>();

        var player = Cube("Player", null, Vector3.zero, Vector3.one, "Player");
        player.tag = "Player";
        // The player is a root object, so position is its local position: it starts ten units
        // along -z.
        player.transform.position = new Vector3(0, 0, -10);
        player.AddComponent<CharacterController>();
        var controller = player.AddComponent<PlayerController>();
        var camera = Obj("Main Camera", player);
        camera.transform.localPosition = new Vector3(0, 1.6f, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraFov>();
        // The rope is a child of the camera, so it turns with the view. Its collider spans local z
        // from 0 to 1 (center 0.5, length 1), a thin bar reaching forward from the camera.
        var rope = Cube("HookshotCube", camera, Vector3.zero, Vector3.one, "Rope");
        var ropeCollider = rope.AddComponent<BoxCollider>();
        ropeCollider.center = new Vector3(0, 0, 0.5f);
        ropeCollider.size = new Vector3(0.1f, 0.1f, 1);
        Set(controller, "playerCamera", camera.transform, "hookshotTransform", rope.transform);

        var minimap = Obj("MinimapCamera");
        // A pitch of 90 degrees turns the camera's forward from (0, 0, 1) to (0, -1, 0), so it
        // looks straight down.
        minimap.transform.localRotation = Quaternion.Euler(90, 0, 0);
        minimap.AddComponent<Camera>();
        minimap.AddComponent<followPlayer>().player = player;

        var zone = Cube("Zone", null, Vector3.zero, new Vector3(100, 1, 100), "Zone");
        zone.tag = "zone";
        var zoneScript = zone.AddComponent<visibilityZoneScript>();
        // The stored sizes match the cube's scale of 100 on x and z.
        zoneScript.currentSizeX = zoneScript.currentSizeZ = 100;
        zoneScript.increaseSpeed = 2;

        var starts = Obj("StartingPositions");
        var start = starts.AddComponent<startingPosition>();
        start.player = player;
        start.startingPositions = new GameObject[4];
        // Start point i sits at (8i, 0, 0) and its block 20 units further along z. For i = 2 the
        // start is (16, 0, 0) and "Muzejs" stands at (16, 2, 20). The start names follow the order
        // of the menu's point buttons.
        for (int i = 0; i < 4; i++) {
            start.startingPositions[i] = Obj(new[] { "Rucava", "Liela", "Autoosta", "Enkurs" }[i], starts);
            start.startingPositions[i].transform.position = new Vector3(8 * i, 0, 0);
            var (name, question, answers, correct, fact) = landmarks[i];
            var block = Cube(name, null, new Vector3(8 * i, 2, 20), new Vector3(4, 4, 4), "Block");
            block.AddComponent<BoxCollider>();
            var script = block.AddComponent<QuestionScript>();
            script.question = question;
            // A true/false row has no answers, so the tuple assignment below leaves all four
            // answer strings null.
            script.trueOrFalse = answers == null;
            (script.answer1, script.answer2, script.answer3, script.answer4) = answers == null ? default : (answers[0], answers[1], answers[2], answers[3]);
            script.correctAnswer = correct;
            script.facts = fact;
            script.image = blank;
            // The label's local y of 0.75 is scaled by the block's 4, which puts it 3 above the
            // block's center, at world y 5.
            var label = Obj("Label", block);
            label.transform.localPosition = new Vector3(0, 0.75f, 0);
            label.AddComponent<TextMeshPro>();
            label.AddComponent<QuestionTextScript>();
            label.AddComponent<lookAtScript>();
        }

        var canvas = Obj("Canvas");
        var defaultUI = Obj("DefaultUI", canvas);
        // Starts hidden; the two panels inside it are themselves active, so they appear when
        // QuestionUI is shown.
        var questionUI = Obj("QuestionUI", canvas, false);
        var questionPanel = Obj("QuestionPanel", questionUI);
        var factPanel = Obj("FactPanel", questionUI);
        var facts = questionUI.AddComponent<questionManager>();
        Set(facts, "factUI", factPanel, "questionUI", questionPanel);
        questions.question_Text = Text("QuestionText", questionPanel, "");
        var answerTexts = new TextMeshProUGUI[4];
        for (int i = 1; i <= 4; i++) {
            // A for loop's variable is shared by all iterations, so each lambda needs its own
            // copy; without it, every answer button would send 5.
            int index = i;
            // GetChild(0) is the "Text" label that Button created, the button's only child.
            answerTexts[i - 1] = Button("Answer" + i, questionPanel, "", () => questions.answered(index)).transform.GetChild(0).GetComponent<TextMeshProUGUI>();
        }
        (questions.answer1_Text, questions.answer2_Text, questions.answer3_Text, questions.answer4_Text) = (answerTexts[0], answerTexts[1], answerTexts[2], answerTexts[3]);
        Button("ShowFacts", questionPanel, "Fakti", facts.loadFactUI);
        questions.factObjectName_Text = Text("FactName", factPanel, "");
        questions.fact_Text = Text("FactText", factPanel, "");
        questions.factImageObject = Image("FactImage", factPanel, null);
        Button("BackToQuestion", factPanel, "Atpakaļ", facts.loadQuestionUI);

        var trueOrFalseUI = Obj("TrueOrFalseUI", canvas, false);
        questions.tofQuestion_Text = Text("TofQuestion", trueOrFalseUI, "");
        questions.tofFactObjectName_Text = Text("TofName", trueOrFalseUI, "");
        questions.tofFacts_text = Text("TofFact", trueOrFalseUI, "");
        questions.tofFactImageObject = Image("TofImage", trueOrFalseUI, null);
        // True sends 1 and False sends 0, the values of correct in the true/false rows.
        Button("True", trueOrFalseUI, "Patiesi", () => questions.answered(1));
        Button("False", trueOrFalseUI, "Nepatiesi", () => questions.answered(0));

        // Image takes no active flag, so the map is hidden right after it is made.
        var mapObject = Image("Map", canvas, new Sprite { name = "map" });
        mapObject.SetActive(false);

        var escapeUI = Obj("EscapeUI", canvas, false);
        Button("Resume", escapeUI, "Turpināt", options.returnToGame);
        Button("EscapeHighscores", escapeUI, "Rekordi", options.viewHighScores);
        Button("EscapeRestart", escapeUI, "Sākt no jauna", options.restartGame);
        Button("EscapeExit", escapeUI, "Iziet", options.exitGame);
        // The entered text is ignored; sensitivityChange is called each time editing ends.
        var sensField = Input("SensField", escapeUI, _ => options.sensitivityChange());

        var endUI = Obj("EndUI", canvas, false);
        time.endTextCounter = Text("EndTime", endUI, "");
        time.endTextOnlySpentTime = Text("SpentTime", endUI, "");
        Button("EndHighscores", endUI, "Rekordi", options.viewHighScores);
        Button("EndRestart", endUI, "Sākt no jauna", options.restartGame);
        Button("EndExit", endUI, "Iziet", options.exitGame);

        var highscoreUI = Obj("HighscoreUI", canvas, false);
        var table = highscoreUI.AddComponent<highscoreTable>();
        var entries = Obj("Entries", highscoreUI);
        // The template row sits active inside Entries, with three texts named place, name and
        // time.
        var template = Obj("highscoreTemplate", entries);
        template.AddComponent<RectTransform>();
        foreach (var column in new[] { "place", "name", "time" }) Text(column, template, "");
        var nameField = Input("NameField", highscoreUI, null);
        var scoreButtons = Obj("ScoreButtons", highscoreUI);
        Button("AddEntry", scoreButtons, "Saglabāt", table.addEntry);
        Button("Skip", scoreButtons, "Izlaist", table.dontAddEntry);
        Button("Back", highscoreUI, "Atpakaļ", options.viewEndScreen);
        // scoreButtons holds both AddEntry and Skip, so the table gets the whole group as its
        // button.
        Set(table, "entryContainer", entries.transform, "nameField", nameField, "button", scoreButtons);

        time.minuteCounter = Text("Clock", defaultUI, "");
        time.highscoresTable = highscoreUI;
        questions.defaultUI = defaultUI;
        questions.questionUI = questionUI;
        questions.trueOrFalseUI = trueOrFalseUI;
        questions.lockCursor = true;
        questions.completedRightQuestionMaterial = new Material { name = "Right" };
        questions.completedWrongQuestionMaterial = new Material { name = "Wrong" };
        questions.player = player;
        questions.visibilityZone = zone;
        options.unvisitedPoints = landmarks.Length;
        (options.endUI, options.defaultUI, options.sensField, options.escapeUI, options.highscoreUI) = (endUI, defaultUI, sensField, escapeUI, highscoreUI);
        map.mapObject = mapObject;
    }

    private static void Sandbox() {
        // The walker's center is at y 0.5 and its camera 0.5 above that, at world y 1.
        var walker = Cube("Walker", null, new Vector3(0, 0.5f, 0), Vector3.one, "Walker");
        walker.AddComponent<PlayerMovement>();
        var camera = Obj("Camera", walker);
        camera.transform.localPosition = new Vector3(0, 0.5f, 0);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraMovement>().player = walker.transform;
    }

    /// <summary>
    /// SetParent with false keeps the default local values, so a child starts at its parent's
    /// origin. While building, SetActive only records the flag, because Engine.building stops the
    /// wake.
    /// </summary>
    private static GameObject Obj(string name, GameObject parent = null, bool active = true) {
        var obj = new GameObject(name);
        obj.transform.SetParent(parent?.transform, false);
        obj.SetActive(active);
        return obj;
    }

    /// <summary>
    /// The material is named after the last argument, which Show prints. No collider is added, so
    /// callers add one where they need it.
    /// </summary>
    private static GameObject Cube(string name, GameObject parent, Vector3 position, Vector3 scale, string material) {
        var cube = Obj(name, parent);
        cube.transform.localPosition = position;
        cube.transform.localScale = scale;
        cube.AddComponent<MeshRenderer>().material = new Material { name = material };
        return cube;
    }

    /// <summary>
    /// TextMeshProUGUI is screen text, which Show prints without a pose.
    /// </summary>
    private static TextMeshProUGUI Text(string name, GameObject parent, string text) {
        var component = Obj(name, parent).AddComponent<TextMeshProUGUI>();
        component.text = text;
        return component;
    }

    private static GameObject Image(string name, GameObject parent, Sprite sprite) {
        var image = Obj(name, parent);
        image.AddComponent<Image>().sprite = sprite;
        return image;
    }

    /// <summary>
    /// The label becomes the button's first child, which OrienteeringMain relies on through
    /// GetChild(0).
    /// </summary>
    private static GameObject Button(string name, GameObject parent, string label, UnityAction onClick) {
        var button = Obj(name, parent);
        var component = button.AddComponent<Button>();
        if (onClick != null) component.onClick.AddListener(onClick);
        Text("Text", button, label);
        return button;
    }

    private static GameObject Input(string name, GameObject parent, UnityAction<string> onEndEdit) {
        var input = Obj(name, parent);
        var component = input.AddComponent<TMP_InputField>();
        if (onEndEdit != null) component.onEndEdit.AddListener(onEndEdit);
        return input;
    }

    // Sets serialized fields, private ones too, as the editor does: pairs of field name and value.
    private static void Set(object target, params object[] fields) {
        // Names sit in even places with their values right after. GetField finds public and
        // private fields declared on the target's type and public inherited ones, but not private
        // fields of a base class.
        for (int i = 0; i < fields.Length; i += 2)
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
    }
}
