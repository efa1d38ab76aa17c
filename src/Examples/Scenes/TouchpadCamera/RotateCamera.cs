/*
 * Turns OriginTransform about its own up axis at RotationSpeed degrees per second at full
 * horizontal input, and reverses for negative input.
 */
using UnityEngine;

namespace Examples.Scenes.TouchpadCamera
{
    public class RotateCamera : MonoBehaviour
    {
        public Transform OriginTransform;
        public float RotationSpeed = 15;

        public void Update()
        {
            float horizontalAxis = CnControls.CnInputManager.GetAxis("Horizontal");

            OriginTransform.Rotate(Vector3.up, horizontalAxis*Time.deltaTime*RotationSpeed);
        }
    }
}
