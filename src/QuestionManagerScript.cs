/*
 * Central question controller whose public fields other scripts read for the player, the UI
 * panels, the visibility zone and the pause flags. question and trueOrFalse fill the four-answer
 * or the two-option panel, remember the correct index and the source block, then askingQuestion
 * pauses the game and adds travel time. answered takes the chosen index, marks the block and
 * spawns a visibility zone as right or wrong, then resumes play and lowers the unvisited count in
 * OptionsMenuManager. Update turns the lockCursor flag into real cursor state every frame.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class QuestionManagerScript : MonoBehaviour
{
    public GameObject defaultUI;
    public GameObject questionUI;
    public TextMeshProUGUI question_Text;
    public TextMeshProUGUI answer1_Text;
    public TextMeshProUGUI answer2_Text;
    public TextMeshProUGUI answer3_Text;
    public TextMeshProUGUI answer4_Text;
    public TextMeshProUGUI fact_Text;
    public TextMeshProUGUI factObjectName_Text;
    public GameObject factImageObject;
    public bool lockCursor;
    public Material completedRightQuestionMaterial;
    public Material completedWrongQuestionMaterial;
    public GameObject player;
    /// <summary>
    /// Set by the latest question call and read by answered; only one question is tracked, so a
    /// second call replaces the first.
    /// </summary>
    private int lastQuestionCorrectAnswer;
    private GameObject lastBlock;
    public GameObject visibilityZone;

    public GameObject trueOrFalseUI;
    public TextMeshProUGUI tofQuestion_Text;
    public TextMeshProUGUI tofFacts_text;
    public TextMeshProUGUI tofFactObjectName_Text;
    public GameObject tofFactImageObject;
    public bool questionBeingAsked;

    void Awake()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Other scripts set lockCursor instead of Cursor directly, and this applies it again each
        // frame.
        if(lockCursor) {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        } else {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        
    }

    public void question(string question, string answer1, string answer2, string answer3, string answer4, int correctAnswer, GameObject block, float distanceToAdd, string facts, string objectName, Sprite image) {

        question_Text.text = question;
        answer1_Text.text = answer1;
        answer2_Text.text = answer2;
        answer3_Text.text = answer3;
        answer4_Text.text = answer4;
        fact_Text.text = facts;
        factObjectName_Text.text = objectName;
        factImageObject.GetComponent<Image>().sprite = image;

        lastQuestionCorrectAnswer = correctAnswer;
        lastBlock = block;

        questionUI.SetActive(true);

        askingQuestion(distanceToAdd);

        
    }

    // jautājums ar diviem variantiem
    public void trueOrFalse(string question, int correctAnswer, GameObject block, float distanceToAdd, string facts, string objectName, Sprite image) {

        lastQuestionCorrectAnswer = correctAnswer;
        lastBlock = block;

        tofQuestion_Text.text = question;
        tofFacts_text.text = facts;
        tofFactObjectName_Text.text = objectName;
        tofFactImageObject.GetComponent<Image>().sprite = image;

        trueOrFalseUI.SetActive(true);

        askingQuestion(distanceToAdd);

    }

    private void askingQuestion(float distanceToAdd) {
        // With timeScale at 0, physics and motion scaled by Time.deltaTime stop while the panel is
        // open.
        Time.timeScale = 0;
        lockCursor = false;
        // Charges 3 minutes plus the rounded label distance: a label of 5 min. adds 8 minutes.
        gameObject.GetComponent<TimeManager>().addTime(3 + Mathf.RoundToInt(distanceToAdd));
        player.GetComponent<PlayerController>().canMoveCamera = false;
        questionBeingAsked = true;
    }
    


    private void answeredCorrect() {
        Debug.Log("right answer");
        lastBlock.GetComponent<MeshRenderer>().material = completedRightQuestionMaterial;
        // The zone is spawned at the player's transform, with true marking a correct answer.
        visibilityZone.GetComponent<visibilityZoneScript>().spawnVisiblityZone(player.transform, true);
    }

    private void answeredWrong() {
        Debug.Log("wrong answer");
        lastBlock.GetComponent<MeshRenderer>().material = completedWrongQuestionMaterial;
        visibilityZone.GetComponent<visibilityZoneScript>().spawnVisiblityZone(player.transform, false);
    }

    /// <summary>
    /// Any index other than the stored one, including one out of range, counts as wrong.
    /// </summary>
    public void answered(int answerIndex) {
        
        //correct answer
        if (answerIndex == lastQuestionCorrectAnswer) {
            answeredCorrect();
        } else {
            answeredWrong();
        }
        Time.timeScale = 1;
        lockCursor = true;
        questionUI.SetActive(false);
        // Both panels are hidden, since either kind of question may have been shown.
        trueOrFalseUI.SetActive(false);
        player.GetComponent<PlayerController>().canMoveCamera = true;
        // Each answered question counts one point as visited; OptionsMenuManager ends the game at
        // zero.
        gameObject.GetComponent<OptionsMenuManager>().unvisitedPoints--;
        questionBeingAsked = false;
    }

   
}
