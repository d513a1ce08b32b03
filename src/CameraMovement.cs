/*
 * Moves the camera in one of two modes. By default it eases toward a target each frame. Pressing
 * W, A, S, D or the middle mouse button switches to manual panning, which lasts until
 * UnbreakCamera is called. Manual panning only happens while followMode is true; otherwise the
 * camera always follows.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    /// <summary>
    /// Set by the first movement key or middle-click while following; only UnbreakCamera clears it.
    /// </summary>
    private bool brokenFollow = false;

    [SerializeField] private Transform target;
    [SerializeField] private float cameraSpeed = 2;
    [SerializeField] private bool followMode = true;
    [SerializeField] private float smoothing = 20;

    public void UnbreakCamera()
    {
        brokenFollow = false;
    }

    private void Update()
    {
        if (brokenFollow && followMode)
        {
            if (Input.GetKey(KeyCode.W))
            {
                transform.Translate(Vector2.up * cameraSpeed * Time.deltaTime);
            }

            if (Input.GetKey(KeyCode.S))
            {
                transform.Translate(Vector2.down * cameraSpeed * Time.deltaTime);
            }

            if (Input.GetKey(KeyCode.A))
            {
                transform.Translate(Vector2.left * cameraSpeed * Time.deltaTime);
            }

            if (Input.GetKey(KeyCode.D))
            {
                transform.Translate(Vector2.right * cameraSpeed * Time.deltaTime);
            }

            if (Input.GetMouseButton(2))
            {
                // Dragging with the middle button moves the camera against the mouse delta at
                // twice cameraSpeed, so the view follows the cursor as if it were grabbed.
                transform.position += new Vector3(-Input.GetAxisRaw("Mouse X") * Time.deltaTime * (cameraSpeed * 2),
                    -Input.GetAxisRaw("Mouse Y") * Time.deltaTime * (cameraSpeed * 2), 0);
            }
        }
        else // follow player
        {
            if (transform.position != target.position)
            {
                // Each frame this covers 1/smoothing of the remaining gap, z included. With
                // smoothing 20 and a 10-unit gap, it moves 0.5 units.
                transform.position += (target.position - transform.position) / smoothing;
            }

            // GetKeyDown fires only on the press frame, so holding a key switches modes once, and
            // that frame still moves the camera toward the target.
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.S) ||
                Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D) || Input.GetMouseButtonDown(2))
            {
                brokenFollow = true;
            }
        }
    }
}
