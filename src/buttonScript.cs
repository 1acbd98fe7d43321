/*
 * Passes a button's starting-point argument to the canvas's UIScript, which stores it and loads
 * the play scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class buttonScript : MonoBehaviour
{
    public GameObject canvas;

    public void NextScene(string chosenStartingPoint) {
        canvas.GetComponent<UIScript>().transition(chosenStartingPoint);
    }
}
