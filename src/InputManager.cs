/*
 * Tells whether a release of the first touch or the left mouse button hit the object with the
 * given name, casting a ray from the main camera and keeping the ray, hit and object in static
 * fields.
 */
using UnityEngine;

public partial class InputManager : MonoBehaviour
{
	public static RaycastHit masterHitInfo;
	public static Ray masterRay;
	public static GameObject masterObjectTapped;




	public static bool GetInput(string _targetName)
	{
		if (Input.touches.Length > 0 && Input.touches [0].phase == TouchPhase.Ended) {
			masterRay = Camera.main.ScreenPointToRay (Input.touches [0].position);
		} else if (Input.GetMouseButtonUp (0)) {
			masterRay = Camera.main.ScreenPointToRay (Input.mousePosition);
		} else {
			return false;
		}
		
		if(Physics.Raycast(masterRay, out masterHitInfo)){
			
			
			// Set on every hit, even when the name then fails to match.
			masterObjectTapped = masterHitInfo.transform.gameObject;
			
			if(masterObjectTapped.name == _targetName) {
				return true;
			}else
			{
				return false;
			}
		}else
		{
			return false;
		}
	}
}
