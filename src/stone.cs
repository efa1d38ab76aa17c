/*
 * Destroys its own GameObject 0.8 seconds after it starts.
 */
using UnityEngine;

public class stone : MonoBehaviour {


		void Start(){

			Destroy (gameObject, 0.8f);


		}

}
