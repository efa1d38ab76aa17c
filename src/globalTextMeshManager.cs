/*
 * Shows a floating text label that grows for about 0.7 seconds and drifts along the z axis for
 * three seconds. It begins fading after one second and fades over two seconds. The object is
 * destroyed four seconds after Start, and all three effects run as separate coroutines started
 * from Start.
 */
using UnityEngine;
using System.Collections;

public partial class globalTextMeshManager : MonoBehaviour {

	public string textOutput =" ... Killed in retreat";

	private float startingSize = 0.035f;

	private float lifetime = 4f;

	private Vector3 startingPoint;

	// Use this for initialization
	IEnumerator Start () {
		init ();
		Destroy (transform.gameObject, lifetime);

		StartCoroutine (increaseScale());
		StartCoroutine (move());
		yield return new WaitForSeconds(1);
		StartCoroutine (fadeout());
	}

	void init()
	{
		startingPoint = transform.position;
		startingPoint = new Vector3(startingPoint.x, 0.5f, startingPoint.z);

		GetComponent<TextMesh> ().text= textOutput;
		GetComponent<TextMesh> ().characterSize = startingSize;
	}



	IEnumerator increaseScale()
	{
		float t = 0;
		while( t < 1 )
		{
			
			t += Time.deltaTime * 1.4f;
			// Grows from 0.035 to about 0.077 when t reaches 1, which takes roughly 0.71 seconds
			// at the 1.4 speed factor.
			GetComponent<TextMesh> ().characterSize= startingSize + t/24;
			yield return 0;
		}
	}


	
	IEnumerator move()
	{
		float t = 0f;
		while( t < 3f )
		{
			t += Time.deltaTime * 1f;
			// Only z changes: it ends 2 units past the starting z after three seconds, while x and
			// y stay where they are.
			transform.position = new Vector3(transform.position.x, transform.position.y, startingPoint.z + t/1.5f);
			yield return 0;
			
		}
	}

	IEnumerator fadeout()
	{
		float t = 0f;
		while( t < 2f )
		{
			t += Time.deltaTime * 1f;
			// Alpha falls from 1 to 0 over two seconds while the colour stays the same; this ends
			// at three seconds, before the object is destroyed at four.
			GetComponent<Renderer>().material.color=new Color(GetComponent<Renderer>().material.color.r,GetComponent<Renderer>().material.color.g,GetComponent<Renderer>().material.color.b,1f-t/2);
			yield return 0;
			
		}

	}
}
