/*
 * Turns the object every frame so its forward axis points from the player through it, keeping it
 * turned toward the player's view.
 */
using UnityEngine;
using TMPro;

public class lookAtScript : MonoBehaviour
{
    private GameObject player;
    
    void Start()
    {
        if (player == null) {
            player = GameObject.FindWithTag("Player");    
        }
        
    }

    void Update()
    {
        transform.rotation = Quaternion.LookRotation(transform.position - player.transform.position);
    }
}
