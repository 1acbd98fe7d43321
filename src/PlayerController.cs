/*
 * First-person controller with a grappling hook, driven by a three-state machine in Update. In
 * Normal the player looks and walks, and pressing E casts a ray from the camera; a hit stores the
 * point and enters HookshotThrown, where a hook model stretches toward it while walking continues.
 * Once its length covers the distance, HookshotFlyingPlayer pulls the player along the line with a
 * widened view until arrival, E or a jump ends it through StopHookshot. Question and menu code
 * read completedHookshot and set canMoveCamera.
 */
using System;
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField]
    public float mouseSensitivity = 3.5f;
    [SerializeField]
    private float walkSpeed = 6f;
    [SerializeField]
    private float jumpSpeed = 6f;
    [SerializeField]
    private float gravity = -20f;
    [SerializeField]
    private float hookshotSpeedMultiplier = 2.0f;
    [SerializeField]
    private float hookshotSpeedMinSpeed = 10f;
    [SerializeField]
    private float hookshotSpeedMaxSpeed = 40f;
    [SerializeField]
    private float hookshotThrowSpeed = 70f;
    [SerializeField]
    private float momentumDrag = 3f;
    [SerializeField]
    private float momentumExtraSpeed = 7f;
    [SerializeField]
    private float hookshotPositionDistanceReached = 1f;
    [SerializeField]
    private Transform playerCamera;
    [SerializeField]
    private Transform debugHitPointTransform;
    [SerializeField]
    private Transform hookshotTransform;

    [SerializeField]
    [Range(0.0f, 0.5f)]
    private float mouseSmoothTime = 0.03f;
    [SerializeField]
    [Range(0.0f, 0.5f)]
    private float moveSmoothTime = 0.3f;

    private Vector2 currentDir = Vector2.zero;
    private Vector2 currentDirVelocity = Vector2.zero;
    private Vector2 currentMouseDelta = Vector2.zero;
    private Vector2 currentMouseDeltaVelocity = Vector2.zero;
    private float cameraPitch;
    private float velocityY;
    public bool canMoveCamera = true;
    
    private CharacterController controller;
    private State state;
    private Vector3 hookshotPosition;
    private float hookshotSpeed;
    private float hookshotSize;
    /// <summary>
    /// Extra velocity from jumping off the hook; UpdateMovement adds it to walking and decays it.
    /// </summary>
    private Vector3 characterVelocityMomentum;
    /// <summary>
    /// Read by QuestionScript: true only after a pull has reached its point, cleared while a new
    /// throw runs and by a cancel or a jump.
    /// </summary>
    public bool completedHookshot;
    
    private CameraFov cameraFov;

    private const float NORMAL_FOV = 60f;
    private const float HOOKSHOT_FOV = 100f;

    private void Awake() {
        state = State.Normal;
        hookshotTransform.gameObject.SetActive(false);
        cameraFov = playerCamera.GetComponent<CameraFov>();
    }
    private void Start()
    {
        controller = GetComponent<CharacterController>();
    }

    void Update()
    {
        switch (state) {
            default:
            case State.Normal:
                UpdateMouseLook();
                UpdateMovement();
                HandleHookshotStart();
                break;
            case State.HookshotThrown:
                HandleHookshotThrow();
                UpdateMouseLook();
                UpdateMovement();
                break;
            case State.HookshotFlyingPlayer:
                UpdateMouseLook();
                HandleHookshotMovement();
                break;
        }
    }

    private void UpdateMouseLook() {
        // When false, look input is not read and the smoothed delta keeps its last value until
        // look resumes.
        if(canMoveCamera){
            // mouse look
		    Vector2 targetMouseDelta = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
		    currentMouseDelta = Vector2.SmoothDamp(currentMouseDelta, targetMouseDelta, ref currentMouseDeltaVelocity, mouseSmoothTime);

		    cameraPitch -= currentMouseDelta.y * mouseSensitivity;
		    // The clamp stops the view from flipping over past straight up or down.
		    cameraPitch = Mathf.Clamp(cameraPitch, -90.0f, 90.0f);
            // Pitch goes to the camera and yaw to the body, so walking directions follow only the
            // horizontal turn.
            playerCamera.localEulerAngles = Vector3.right * cameraPitch;
		    transform.Rotate(Vector3.up * currentMouseDelta.x * mouseSensitivity);
        }
    }

    private void UpdateMovement() {
        
        // calculate movement:
		Vector2 targetDir = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        // Normalizing keeps diagonal input from moving about 1.41 times faster than straight
        // input.
        targetDir.Normalize();

        currentDir = Vector2.SmoothDamp(currentDir, targetDir, ref currentDirVelocity, moveSmoothTime);

		if (controller.isGrounded)
		{
			// Zeroing here and adding gravity below leaves a small downward push on each grounded
			// frame, which keeps the controller touching the ground.
			velocityY = 0.0f;
			// GetButton reads a held button, so holding jump repeats the jump each time the player
			// lands.
			if (TestInputDownJump())
			{
				velocityY = jumpSpeed;
			}
		}

		velocityY += gravity * Time.deltaTime;

		Vector3 velocity = (transform.forward * currentDir.y + transform.right * currentDir.x) * walkSpeed + Vector3.up * velocityY;
        velocity += characterVelocityMomentum;

		controller.Move(velocity * Time.deltaTime);

        if (characterVelocityMomentum.magnitude >= 0f) {
            // Decay at rate momentumDrag: with drag 3 at 60 fps each frame removes 5 percent of
            // the momentum.
            characterVelocityMomentum -= characterVelocityMomentum * momentumDrag * Time.deltaTime;
            if (characterVelocityMomentum.magnitude < 0f) {
                characterVelocityMomentum = Vector3.zero;
            }
        }
    }
    
    private void HandleHookshotStart() {
        // The ray has no length limit; on a miss the state stays Normal and nothing else changes.
        if (TestInputDownHookshot()) {
            //found the raycast
            if (Physics.Raycast(playerCamera.transform.position, playerCamera.transform.forward, out RaycastHit raycastHit)) {
                hookshotPosition = raycastHit.point;
                hookshotSize = 0f;
                hookshotTransform.gameObject.SetActive(true);
                hookshotTransform.localScale = Vector3.zero;
                state = State.HookshotThrown;
            }
        }
    }
    private void HandleHookshotThrow() {
        hookshotTransform.LookAt(hookshotPosition);

        completedHookshot = false;

        // The hook grows at hookshotThrowSpeed units per second along its local z axis, pointed at
        // the target: a target 35 units away is reached in 0.5 s at 70.
        hookshotSize += hookshotThrowSpeed * Time.deltaTime;
        hookshotTransform.localScale = new Vector3(1, 1, hookshotSize);
        if (hookshotSize >= Vector3.Distance(transform.position, hookshotPosition)) {
            state = State.HookshotFlyingPlayer;
            cameraFov.SetCameraFov(HOOKSHOT_FOV);
        }
    }
    private void HandleHookshotMovement() {
        hookshotTransform.LookAt(hookshotPosition);

        Vector3 hookshotDir = (hookshotPosition - transform.position).normalized;

        // Speed is the remaining distance clamped to 10..40 and then doubled: 25 units away moves
        // at 50 per second, 3 away at 20.
        hookshotSpeed = Mathf.Clamp(Vector3.Distance(transform.position, hookshotPosition), hookshotSpeedMinSpeed, hookshotSpeedMaxSpeed);

        controller.Move(hookshotDir * hookshotSpeed * hookshotSpeedMultiplier * Time.deltaTime);
        // Arrival, E and jump are checked in that order within one frame, so a jump pressed on the
        // arrival frame clears completedHookshot again.
        if (Vector3.Distance(transform.position, hookshotPosition) < hookshotPositionDistanceReached) {
            // reached the hookshot position
            completedHookshot = true;
            
            StopHookshot();
        }

        if (TestInputDownHookshot()) {
            // cancelling the hookshot
            completedHookshot = false;
            
            StopHookshot();
        }


        // A fresh press: jump held since the throw neither cancels the pull nor undoes an arrival.
        if (Input.GetButtonDown("Jump")) {
            // cancelling the hookshot on jump
            completedHookshot = false;
            
            // Launch velocity: at speed 20 the factor 7 gives 140 along the line, plus jumpSpeed
            // upward, later drained by UpdateMovement.
            characterVelocityMomentum = hookshotDir * hookshotSpeed * momentumExtraSpeed;
            characterVelocityMomentum += Vector3.up * jumpSpeed;

            StopHookshot();

        }
        
    }

    private void StopHookshot() {
        state = State.Normal;
        // Vertical speed starts from zero after the pull, so gravity begins fresh.
        velocityY = 0f;
        hookshotTransform.gameObject.SetActive(false);
        cameraFov.SetCameraFov(NORMAL_FOV);
    }

    private bool TestInputDownHookshot() {
        return Input.GetKeyDown(KeyCode.E);
    }

    private bool TestInputDownJump() {
        return Input.GetButton("Jump");
    }

    private enum State {
        Normal,
        HookshotThrown,
        HookshotFlyingPlayer,
    }
}
