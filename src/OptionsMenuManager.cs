/*
 * Runs the pause menu, the end screen and the options for the play scene. Update shows the end UI
 * once unvisitedPoints, which QuestionManagerScript lowers per answered question, reaches zero. It
 * also toggles the escape menu unless the game has ended or a question is open. defaultDisables is
 * the shared pause switch: it freezes time, frees the cursor, hides the default UI and stops
 * camera look, or reverses all four.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public class OptionsMenuManager : MonoBehaviour
{
    public int unvisitedPoints = 40;
    public GameObject endUI;
    public GameObject defaultUI;
    public GameObject sensField;
    public GameObject escapeUI;
    public GameObject highscoreUI;
    public bool ended;
    private bool escapeMenuActive;

    void Start()
    {
    }

    void Update()
    {
        // Checked every frame, so once the count reaches zero the end screen and the pause stay
        // forced on.
        if(unvisitedPoints <= 0){
            endUI.SetActive(true);
            defaultDisables(true);
            ended = true;
        }
        
        if(Input.GetKeyDown(KeyCode.Escape) && !ended){
            // Both branches require that no question is on screen, so Escape neither opens nor
            // closes the menu during a question.
            if(escapeMenuActive && !gameObject.GetComponent<QuestionManagerScript>().questionBeingAsked){
                defaultDisables(false);
                escapeUI.SetActive(false);
                escapeMenuActive = false;
            } else if(!gameObject.GetComponent<QuestionManagerScript>().questionBeingAsked){
                defaultDisables(true);
                escapeUI.SetActive(true);
                escapeMenuActive = true;
            }
        }
    }

    private void defaultDisables(bool disabled) {
        if(disabled){
            Time.timeScale = 0;
            // Cursor state goes through QuestionManagerScript's flag, which its Update applies
            // each frame.
            lockCursor(false);
            defaultUI.SetActive(false);
            gameObject.GetComponent<QuestionManagerScript>().player.GetComponent<PlayerController>().canMoveCamera = false;
        } else {
            Time.timeScale = 1;
            lockCursor(true);
            defaultUI.SetActive(true);
            gameObject.GetComponent<QuestionManagerScript>().player.GetComponent<PlayerController>().canMoveCamera = true;
        }
    }

    public void exitGame() {
        Application.Quit();   
    }

    public void returnToGame() {
        defaultDisables(false);
        escapeUI.SetActive(false);
        escapeMenuActive = false;
    }

    public void restartGame() {
        // Time.timeScale is global and survives scene loads, so it is reset to 1 first; the cursor
        // is then left unlocked for the menu scene.
        defaultDisables(false);
        lockCursor(false);
        SceneManager.LoadScene("MainMenu");
    }

    public void viewHighScores() {
        highscoreUI.SetActive(true);
        escapeUI.SetActive(false);
    }

    public void viewEndScreen() {
        highscoreUI.SetActive(false);
        escapeUI.SetActive(false);
    }
    
    public void lockCursor(bool lockCurs) {
        gameObject.GetComponent<QuestionManagerScript>().lockCursor = lockCurs;
    }

    public void sensitivityChange() {
        Debug.Log("changing");
        TMP_InputField sensitivity = sensField.GetComponent<TMP_InputField>();
        // float.Parse throws on text that is not a number, and the sensitivity then stays
        // unchanged.
        gameObject.GetComponent<QuestionManagerScript>().player.GetComponent<PlayerController>().mouseSensitivity = float.Parse(sensitivity.text);
    }

    
}
