/*
 * Eases the attached camera's field of view toward a target that other code sets through
 * SetCameraFov, one step per frame in Update.
 */
using UnityEngine;

public class CameraFov : MonoBehaviour
{
    private Camera playerCamera;
    private float targetFov;
    private float fov;


    private void Awake() {
        playerCamera = GetComponent<Camera>();
        targetFov = playerCamera.fieldOfView;
        fov = targetFov;
    }

    private void Update() {
        float fovTranslateSpeed = 4f;
        // Lerp by deltaTime times 4 closes a share of the remaining gap each frame, about 6.7
        // percent at 60 fps, so the change slows as it nears the target.
        fov = Mathf.Lerp(fov, targetFov, Time.deltaTime * fovTranslateSpeed);
        playerCamera.fieldOfView = fov;
    }

    public void SetCameraFov(float targetFov) {
        this.targetFov = targetFov;
    }

}
