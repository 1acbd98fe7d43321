/*
 * Drives a question block's floating label, showing the block name and, until its question is
 * done, a minutes value that QuestionScript also passes on as the time charge.
 */
using UnityEngine;
using TMPro;

public class QuestionTextScript : MonoBehaviour
{
    public TextMeshPro textMesh;
    private GameObject gameManager;
    private bool questionCompleted;
    private string parentName;
    public float distance;

    void Start()
    {
        if (gameManager == null) {
            gameManager = GameObject.FindWithTag("GameController");    
        }
        parentName = gameObject.transform.parent.name;
        textMesh = gameObject.GetComponent<TextMeshPro>();
    }

    void Update()
    {
        questionCompleted = transform.parent.gameObject.GetComponent<QuestionScript>().questionCompleted;
        //if the question is not yet completed
        if (!questionCompleted) {
            float amountOfMinutes = gameManager.GetComponent<QuestionManagerScript>().visibilityZone.GetComponent<visibilityZoneScript>().currentSizeX / 2;
            // Distance from the visibility zone to a point 2.5 above the block, divided by half
            // the zone's x size, times 10, rounded and clamped to 1..10: zone size 100 and
            // distance 25 give 5.
            distance = Mathf.Clamp(Mathf.Round(Vector3.Distance(gameManager.GetComponent<QuestionManagerScript>().visibilityZone.gameObject.transform.position, gameObject.transform.parent.gameObject.transform.position + new Vector3(0, 2.5f, 0)) / amountOfMinutes * 10), 1, 10);
            textMesh.text = parentName + "\n" + distance.ToString() + " min.";
        } else {
            textMesh.text = parentName;
        }
        
    }
}
