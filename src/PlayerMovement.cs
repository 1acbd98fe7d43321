/*
 * Moves the object one world unit along a world axis for each press of W, S, A or D, sliding it
 * over several frames and ignoring keys until that step ends.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    [SerializeField]
    private float moveSpeed = 0.25f;
    private Vector3 targetPosition;
    private Vector3 startingPosition;
    private bool moving = false;


    // Update is called once per frame
    void Update()
    {

        // This is measured before this frame's step, so the object can pass one unit by up to one
        // frame's step before the next frame snaps it onto the target.
        float distance = Vector3.Distance(startingPosition, transform.position);
        
     
        if (moving == true)
        {
            if (distance > 1)
            {
                transform.position = targetPosition;
                moving = false;
                return;
            }
            // The offset is one unit long, so the speed is moveSpeed units per second; at 0.25 a
            // step takes about four seconds.
            transform.position += (targetPosition - startingPosition) * moveSpeed * Time.deltaTime;
        }

        // MOVEMENT CONTROLS
        else if (Input.GetKeyDown(KeyCode.W))
        {
            // These are world axes, so turning the object does not change the direction of the
            // step.
            targetPosition = transform.position + Vector3.forward;
            startingPosition = transform.position;
            moving = true;
        }

        else if (Input.GetKeyDown(KeyCode.S))
        {
            targetPosition = transform.position + Vector3.back;
            startingPosition = transform.position;
            moving = true;
        }

        else if (Input.GetKeyDown(KeyCode.A))
        {
            targetPosition = transform.position + Vector3.left;
            startingPosition = transform.position;
            moving = true;
        }

        else if (Input.GetKeyDown(KeyCode.D))
        {
            targetPosition = transform.position + Vector3.right;
            startingPosition = transform.position;
            moving = true;
        }
    }
}
