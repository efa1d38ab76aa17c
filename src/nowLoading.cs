/*
 * Keeps a loading overlay below view at zero alpha until another script sets the static canFade,
 * then raises it to y 7.5 and fades its alpha up over about half a second.
 */
using UnityEngine;
using System.Collections;

public class nowLoading : MonoBehaviour {
	public static bool canFade = false;
	private bool fadeFlag;
	
	void Start () {
		canFade = false ;
		fadeFlag = false;
		transform.position = new Vector3(0, -3f, 0);
		GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, 0);
	}
	
	void Update () {
		if (canFade) {
			// fadeFlag makes the fade start only once, since canFade stays true on later frames.
			if(!fadeFlag){
				fadeFlag = true;
				StartCoroutine(fade());
			}
		}
	}

	IEnumerator fade(){
		transform.position = new Vector3(0, 7.5f, 0);
		float i = 0;
		while(i < 1f){
			i+=Time.deltaTime*2f;
			GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, i);
			yield return 0;
		}
	}
}
