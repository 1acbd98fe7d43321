/*
 * Keeps a highscore list as JSON under the PlayerPrefs key highscoreTable and shows it by cloning
 * a hidden row template. addEntry saves the minutes set by TimeManager with the typed name and
 * then reloads the rows, while dontAddEntry only reloads them. Both remove the submit button
 * afterwards. Rows are sorted by time, fewest minutes first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class highscoreTable : MonoBehaviour
{
    [SerializeField] private Transform entryContainer;
    [SerializeField] private GameObject nameField;
    [SerializeField] private GameObject button;
    private Transform entryTemplate;
    public int minutes;

    private List<Transform> highscoreEntryTransformList;

    private void Awake() {

        // The template is a child named highscoreTemplate; it stays hidden and only its active
        // clones are shown.
        entryTemplate = entryContainer.Find("highscoreTemplate");
        entryTemplate.gameObject.SetActive(false);
            
    }

    private void loadHighscores() {

        Highscores highscores = JsonUtility.FromJson<Highscores>(PlayerPrefs.GetString("highscoreTable", "{}"));

        // For every i, j runs over the whole list and swaps when j's time is larger, which ends in
        // ascending order: [5, 3] becomes [3, 5] when i is 1 and j is 0.
        for (int i = 0; i < highscores.highscoreEntryList.Count; i++) {
            for (int j = 0; j < highscores.highscoreEntryList.Count; j++) {
                if (highscores.highscoreEntryList[j].time > highscores.highscoreEntryList[i].time) {
                    //swap
                    HighscoreEntry tmp = highscores.highscoreEntryList[i];
                    highscores.highscoreEntryList[i] = highscores.highscoreEntryList[j];
                    highscores.highscoreEntryList[j] = tmp;
                }
            }
        }

        // A fresh list restarts ranks and row offsets at zero.
        highscoreEntryTransformList = new List<Transform>();
        foreach (HighscoreEntry highscoreEntry in highscores.highscoreEntryList) {
            CreateHighscoreEntryTransform(highscoreEntry, entryContainer, highscoreEntryTransformList);
        }

    }

    private void CreateHighscoreEntryTransform(HighscoreEntry highscoreEntry, Transform container, List<Transform> transformList) {
        float templateHeight = 60f;
        Transform entryTransform = Instantiate(entryTemplate, container);
        RectTransform entryRectTransform = entryTransform.GetComponent<RectTransform>();
        // Each row sits 60 below the one before: the third row gets y -120 and the label 3.
        entryRectTransform.anchoredPosition = new Vector2(-100, -templateHeight * transformList.Count);

        entryTransform.gameObject.SetActive(true);

        entryTransform.Find("place").GetComponent<TextMeshProUGUI>().text = (transformList.Count + 1).ToString() + ". ";
        entryTransform.Find("name").GetComponent<TextMeshProUGUI>().text = highscoreEntry.name;
        entryTransform.Find("time").GetComponent<TextMeshProUGUI>().text = highscoreEntry.time.ToString() + " min. ";

        transformList.Add(entryTransform);
    }

    private void AddHighscoreEntry(int time, string name) {
        HighscoreEntry highscoreEntry = new HighscoreEntry { time = time, name = name };

        string jsonString = PlayerPrefs.GetString("highscoreTable");
        Debug.Log(jsonString);

        // An empty string means nothing is stored yet; otherwise the entry is appended to the
        // stored list and written back.
        if (jsonString != "") {
            Highscores highscores = JsonUtility.FromJson<Highscores>(jsonString);

            highscores.highscoreEntryList.Add(highscoreEntry);

            string json = JsonUtility.ToJson(highscores);
            PlayerPrefs.SetString("highscoreTable", json);
        }
        else {
            List<HighscoreEntry> highscoreEntryList = new List<HighscoreEntry>();
            highscoreEntryList.Add(highscoreEntry);

            string json = JsonUtility.ToJson(highscoreEntryList);
            PlayerPrefs.SetString("highscoreTable", json);
            PlayerPrefs.Save();

            Highscores highscores = JsonUtility.FromJson<Highscores>(PlayerPrefs.GetString("highscoreTable"));

            highscores.highscoreEntryList.Add(highscoreEntry);

            string json1 = JsonUtility.ToJson(highscores);
            PlayerPrefs.SetString("highscoreTable", json1);
        }

        // Save writes the preferences to disk before the table is rebuilt from the stored string.
        PlayerPrefs.Save();

        loadHighscores();


    }


    public void addEntry() {
        TMP_InputField name = nameField.GetComponent<TMP_InputField>();

        AddHighscoreEntry(minutes, name.text);

        // Destroying the button keeps the same score from being submitted twice.
        Destroy(button);
    }

    public void dontAddEntry() {
        loadHighscores();

        Destroy(button);
    }

    /// <summary>
    /// Deserialization target; JsonUtility fills the list from a highscoreEntryList field in the
    /// JSON.
    /// </summary>
    private class Highscores {
        public List<HighscoreEntry> highscoreEntryList;
    }

    [System.Serializable]
    private class HighscoreEntry{
        public int time;
        public string name;
    }







}
