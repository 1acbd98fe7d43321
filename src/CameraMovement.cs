using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    [SerializeField]
    private float sensitivity = 90;
    private float rotX;
    public Transform player;

    // Start is called before the first frame update
    void Start()
    {
        Cursor.lockState = CursorLockMode.Locked; // cursor is always on the center of the screen
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime makes the turn rate depend on how far the mouse moved per second,
        // not per frame.
        float mouseY = Input.GetAxis("Mouse Y") * Time.deltaTime * sensitivity;
        rotX -= mouseY;
        // Clamping to plus or minus 90 degrees stops the camera from flipping over.
        rotX = Mathf.Clamp(rotX, -90, 90); // how far the camera can look up and down
        transform.localEulerAngles = new Vector3(rotX, 0f, 0f);

        float mouseX = Input.GetAxis("Mouse X") * Time.deltaTime * sensitivity;
        // Yaw turns the player body so movement and view share one heading.
        player.Rotate(Vector3.up * mouseX);
    }
}
