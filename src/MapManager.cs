/*
 * Shows the map only while M is held, hiding the default UI and disabling player control, and
 * restores both once after release. The UI and player references are read from
 * QuestionManagerScript on the same object at Start.
 */
using UnityEngine;

public class MapManager : MonoBehaviour
{
    private GameObject defUI;
    private GameObject qUI;
    private GameObject player;
    [SerializeField] 
    public GameObject mapObject;

    private bool mapActivated;

    void Start()
    {
        defUI = gameObject.GetComponent<QuestionManagerScript>().defaultUI;
        qUI = gameObject.GetComponent<QuestionManagerScript>().questionUI;
        player = gameObject.GetComponent<QuestionManagerScript>().player;
    }

    void Update()
    {
        
        // Ignored while the question panel is open; the else branch then also closes a map that
        // was already showing.
        if (Input.GetKey(KeyCode.M) && !qUI.activeSelf) {
            mapObject.SetActive(true);
            defUI.SetActive(false);
            mapActivated = true;
            player.GetComponent<PlayerController>().enabled = false;
        } else if(mapActivated) {
            defUI.SetActive(true);
            mapObject.SetActive(false);
            player.GetComponent<PlayerController>().enabled = true;
            mapActivated = false;
        }
    }
}
