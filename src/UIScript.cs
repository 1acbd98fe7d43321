/*
 * Main menu: switches between three panels, showing one at a time, and starts the play scene with
 * a chosen starting point.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIScript : MonoBehaviour
{
    [SerializeField]
    private GameObject mainSelection;
    [SerializeField]
    private GameObject howToPlay;
    [SerializeField]
    private GameObject highScores;

    public void transition(string chosenStartingPoint) {
        // Kept in StaticClass because LoadScene discards this scene's objects while static values
        // persist.
        StaticClass.InfoForOtherScenes = chosenStartingPoint;
        SceneManager.LoadScene("OrienteeringMain");
    }

    public void loadHowToPlay() {
        howToPlay.SetActive(true);
        mainSelection.SetActive(false);
        highScores.SetActive(false);
    }

    public void loadMainSelection() {
        highScores.SetActive(false);
        howToPlay.SetActive(false);
        mainSelection.SetActive(true);
    }

    public void loadHighScores() {
        highScores.SetActive(true);
        howToPlay.SetActive(false);
        mainSelection.SetActive(false);
    }

}
