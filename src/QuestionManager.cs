/*
 * Switches between a fact panel and a question panel, showing only one at a time; Awake starts on
 * the question panel.
 */
using UnityEngine;

public class questionManager : MonoBehaviour
{
    [SerializeField] 
    private GameObject factUI;
    [SerializeField] 
    private GameObject questionUI;

    private void Awake() {
        factUI.SetActive(false);
        questionUI.SetActive(true);
    }

    private void Update() {
        
    }
    
    public void loadFactUI() {
        factUI.SetActive(true);
        questionUI.SetActive(false);
    }

    public void loadQuestionUI() {
        factUI.SetActive(false);
        questionUI.SetActive(true);
    }
}
