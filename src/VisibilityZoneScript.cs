/*
 * Eases the object's X and Z scale toward either its starting size or double that size, as chosen
 * by increase. spawnVisiblityZone moves the object and sets that flag.
 */
using UnityEngine;

public class visibilityZoneScript : MonoBehaviour
{

    private float startSizeX;
    private float startSizeZ;
    private float increasedSizeX;
    private float increasedSizeZ;
    /// <summary>
    /// Update writes these into the scale every frame, so their values at Start are the first size
    /// shown.
    /// </summary>
    public float currentSizeX;
    public float currentSizeZ;
    [SerializeField]
    public float increaseSpeed;
    public bool increase;



    // Start is called before the first frame update
    void Start()
    {
        startSizeX = gameObject.transform.localScale.x;
        startSizeZ = gameObject.transform.localScale.z;
        // The doubled size is fixed once, from the scale the object has at Start.
        increasedSizeX = startSizeX * 2;
        increasedSizeZ = startSizeZ * 2;
    }


    private void Update()
    {
         float newValueX, newValueZ;

         if (increase)
         {
                // Each frame covers the fraction deltaTime * increaseSpeed of the remaining gap,
                // so growth slows as it nears the target; at 0.1 from 1 toward 2 it gives 1.1,
                // then 1.19. Mathf.Lerp clamps that fraction to 1.
                newValueX = Mathf.Lerp(currentSizeX, increasedSizeX, Time.deltaTime * increaseSpeed);
                newValueZ = Mathf.Lerp(currentSizeZ, increasedSizeZ, Time.deltaTime * increaseSpeed);
           
         }
         else
         {
                newValueX = Mathf.Lerp(currentSizeX, startSizeX, Time.deltaTime * increaseSpeed);
                newValueZ = Mathf.Lerp(currentSizeZ, startSizeZ, Time.deltaTime * increaseSpeed);
           

         }

            currentSizeX = newValueX;
            currentSizeZ = newValueZ;

        // The Y scale is kept unchanged.
        gameObject.transform.localScale = new Vector3(currentSizeX, gameObject.transform.localScale.y, currentSizeZ);
    }



    public void spawnVisiblityZone(Transform targetPosition, bool increaseSize)
    {
        // Only the position is copied, not rotation or scale.
        gameObject.transform.position = targetPosition.position;
        if (increaseSize)
            increase = true;
        else
        {
            increase = false;
        }
    }

}
