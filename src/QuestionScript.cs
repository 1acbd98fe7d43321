/*
 * Runs one question block: it shows or hides the block's label by player distance and asks its
 * question once. Asking needs the block to have been hit by the object named HookshotCube, the
 * player's pull to have completed and the player to be within howCloseToPopQuestion. It then hands
 * its texts, its own name, the label's minutes and its image to QuestionManagerScript.
 */
using UnityEngine;

public class QuestionScript : MonoBehaviour
{
    public bool playerHookshoted;
    public bool questionCompleted;
    public string question;
    public string answer1;
    public string answer2;
    public string answer3;
    public string answer4;
    public int correctAnswer;
    public string facts;
    public float howNearForTextToSpawn = 150;
    public float howCloseToPopQuestion = 6;
    private GameObject player;
    private GameObject gameManager;
    public bool trueOrFalse;
    public GameObject text;
    public Sprite image;

    void Start()
    {
        if (gameManager == null) {
            gameManager = GameObject.FindWithTag("GameController");    
        }
        // The first child is taken as the distance label and must carry a QuestionTextScript.
        text = transform.GetChild(0).gameObject;
        player = gameManager.GetComponent<QuestionManagerScript>().player;
    }

    void Update()
    {
        textVisibility();
        if (playerHookshoted && player.GetComponent<PlayerController>().completedHookshot && !questionCompleted) {

            if (Vector3.Distance(transform.position, player.transform.position) < howCloseToPopQuestion) {
                playerHookshoted = false;
                // Set before asking, so the block never asks again even while the player stays
                // near.
                questionCompleted = true;

                // jautājums ir atbildams - nenoraidāms
                if (!trueOrFalse) {
                    // The two-option call uses only question, correctAnswer, facts, name and
                    // image; answers 1 to 4 are not passed.
                    gameManager.GetComponent<QuestionManagerScript>().question(question, answer1, answer2, answer3, answer4, correctAnswer, gameObject, text.GetComponent<QuestionTextScript>().distance, facts, name, image);
                } 
                // jautājumu var noraidīt
                else {
                    gameManager.GetComponent<QuestionManagerScript>().trueOrFalse(question, correctAnswer, gameObject, text.GetComponent<QuestionTextScript>().distance, facts, name, image);
                }
                
            }

        }   

            
    }

    private void textVisibility() {
        if (Vector3.Distance(transform.position, player.transform.position) < howNearForTextToSpawn) {
            text.SetActive(true);
        } else {
            text.SetActive(false);
        }
    }


    private void OnCollisionEnter(Collision collision) {
        // Matched by object name, so renaming the hook object stops questions from firing.
        if (collision.gameObject.name == "HookshotCube") {
            playerHookshoted = true;
        }
    }

    private void OnCollisionExit(Collision collision) {
        if (collision.gameObject.name == "HookshotCube") {
            playerHookshoted = false;
        }
    }


}
