using UnityEngine;

namespace CustomJoystick
{
	public partial class FourWayController : MonoBehaviour
	{
		private Transform _mainCameraTransform;
		private Vector3[] directionalVectors;

		public FourWayController ()
		{
			directionalVectors = new Vector3[]{
				Vector3.forward,
				Vector3.back,
				Vector3.right,
				Vector3.left
			};

		}

		void Awake ()
		{
			_mainCameraTransform = Camera.main.transform;
		}

		public void camrotation(){
			// Each call turns the camera a quarter turn about its local Y axis.
			_mainCameraTransform.localRotation *= Quaternion.Euler (0, 90, 0);

		}

		void Update ()
		{
			Vector3 inputVector = new Vector3 (CnControls.CnInputManager.GetAxis ("Horizontal"), 0.0f, CnControls.CnInputManager.GetAxis ("Vertical"));
			// Small deflections are ignored, meaning a stick magnitude below about 0.32 (the
			// square root of 0.1).
			if (inputVector.sqrMagnitude < 0.1f) {
				return;
			}
			Vector3 directionalVectorMax = directionalVectors [0];
			float dotProductMax = Vector3.Dot (inputVector, directionalVectorMax);

			for (var i = 1; i < directionalVectors.Length; i++) {
				float dotProduct = Vector3.Dot (inputVector, directionalVectors [i]);
				// Keeps the direction with the highest dot product, the one nearest the stick.
				// Example: input (1,0,0) gives 0, 0, 1 and -1, so right is chosen.
				if (dotProduct > dotProductMax) {
					directionalVectorMax = directionalVectors [i];
					dotProductMax = dotProduct;
				}
			}

			// Turned from the camera's space into the world, flattened and normalised, so the
			// speed is a steady 30 units per second.
			Vector3 translationVector = _mainCameraTransform.TransformDirection (directionalVectorMax);
			translationVector.y = 0.0f;
			translationVector.Normalize ();
		
			// Once we worked out which direction, we'll normalize the result, since we want to apply a normal translation.
			// We'll apply a steady speed directly in the object's script, so we discart the vectors' magnitudes.
			transform.position += translationVector * Time.deltaTime * 30.0f;

		}
	}
}
