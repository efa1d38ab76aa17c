using UnityEngine;

public class Timestop : MonoBehaviour {

	// Use this for initialization
	void Start () {
		

	}
	
	// Update is called once per frame
	void Update () {

			// Forces timeScale to 0 every frame while enabled, so any resume made elsewhere is
			// undone on the next frame.
			Time.timeScale = 0;
		

	}
}
