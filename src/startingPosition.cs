/*
 * On Awake, picks a spawn point from startingPositions by the string in
 * StaticClass.InfoForOtherScenes. It moves player there and places the object tagged zone at the
 * same point, set to ease back toward its starting size.
 */
using UnityEngine;

public class startingPosition : MonoBehaviour
{
    /// <summary>
    /// Indexes 0 to 3 are used, one for each recognised string in order.
    /// </summary>
    public GameObject[] startingPositions;
    public GameObject player;

    void Awake()
    {
        Debug.Log(StaticClass.InfoForOtherScenes);
        if (StaticClass.InfoForOtherScenes == "rucava")
        {
            player.transform.position = startingPositions[0].transform.position;
            // FindWithTag returns one active object tagged zone, and that object must carry
            // visibilityZoneScript.
            GameObject.FindWithTag("zone").GetComponent<visibilityZoneScript>().spawnVisiblityZone(startingPositions[0].transform, false);
        }
        else if (StaticClass.InfoForOtherScenes == "liela")
        {
            player.transform.position = startingPositions[1].transform.position;
            GameObject.FindWithTag("zone").GetComponent<visibilityZoneScript>().spawnVisiblityZone(startingPositions[1].transform, false);
        }
        else if (StaticClass.InfoForOtherScenes == "autoosta")
        {
            player.transform.position = startingPositions[2].transform.position;
            GameObject.FindWithTag("zone").GetComponent<visibilityZoneScript>().spawnVisiblityZone(startingPositions[2].transform, false);
        }
        else if (StaticClass.InfoForOtherScenes == "enkurs")
        {
            player.transform.position = startingPositions[3].transform.position;
            GameObject.FindWithTag("zone").GetComponent<visibilityZoneScript>().spawnVisiblityZone(startingPositions[3].transform, false);
        }
        else
        {
            // Any other value, including null, leaves the player and the zone where they are.
            Debug.LogError("WARNING! NO CORRECT SPAWNPOINT!");
        }
    }
}
