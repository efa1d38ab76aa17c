/*
 * Keeps this object at the target's position plus a fixed offset, reapplied every frame.
 */
using UnityEngine;

public partial class followTarget : MonoBehaviour {
	public Vector3 offset;
	public GameObject targetToFollow;
	
	public followTarget()
	{
		offset = new Vector3(0f, 0f, 0f);
	}
	
	void Update () {
		this.transform.position = targetToFollow.transform.position + offset;
	}
}
