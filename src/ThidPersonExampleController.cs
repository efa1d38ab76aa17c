/*
 * Moves a CharacterController relative to the main camera, turns it to face the move, and pulls it
 * down by gravity every frame.
 */
using UnityEngine;

[RequireComponent(typeof (CharacterController))]
public class ThidPersonExampleController : MonoBehaviour
{        
    public float MovementSpeed = 10;

    private Transform _mainCameraTransform;
    private Transform _transform;
    private CharacterController _characterController;

    /// <summary>
    /// Runs on each enable, so Camera.main must exist whenever the component is enabled.
    /// </summary>
    private void OnEnable()
    {
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _characterController = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();
    }

    public void Update()
    {
        // Vertical input goes into y, the camera's up axis. After the transform clears y, only its
        // horizontal part is left, which points where the camera looks when the camera is pitched
        // down.
        Vector3 inputVector = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"),
                                          CnControls.CnInputManager.GetAxis("Vertical"));

        Vector3 movement = Vector3.zero;
        // A squared magnitude of 0.001 is a deflection of about 0.032. Below that, the character
        // neither turns nor walks.
        if (inputVector.sqrMagnitude > 0.001f)
        {
            movement = _mainCameraTransform.TransformDirection(inputVector);
            movement.y = 0;
            // Normalised and scaled, so the horizontal speed is MovementSpeed units per second
            // whatever the stick deflection. The character faces the move direction.
            movement.Normalize();
            _transform.forward = movement;
            movement *= MovementSpeed;
        }

        // Gravity is added as a fixed velocity each frame, not accumulated, so the fall speed
        // stays at the size of g.
        movement += Physics.gravity;

        _characterController.Move(movement * Time.deltaTime);
    }
}
