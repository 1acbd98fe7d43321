/*
 * Keeps this object at a fixed world offset from the player every frame, without changing its
 * rotation.
 */
using UnityEngine;

public class followPlayer : MonoBehaviour
{
    [SerializeField]
    public GameObject player;

    void Start()
    {
    }

    void Update()
    {
        Vector3 newPosition = player.transform.position + new Vector3(-3,6,-2);
        gameObject.transform.position = newPosition;
    }
}
