/*
 * Sizes and places an XP bar and its arrow along local z each frame from xp, which is read from
 * userExperience at Start and read again half a second after gameManager.GameIsFinished becomes
 * true in a scene that has a ___SceneGraph object.
 */
using UnityEngine;
using System.Collections;

public partial class xpBarScaler : MonoBehaviour {
	public float xp;
	public GameObject arrowObject;
	private bool fetchPrefs;

	void Start () {
		xp = PlayerPrefs.GetInt("userExperience");
	}

	void Update () {
		if(GameObject.Find("___SceneGraph") && gameManager.GameIsFinished && !fetchPrefs){
			StartCoroutine(delayedFetch());
		}
		// For xp 4650 the bar sits at z -3.3 with length 2.325 and the arrow at about -2.40; the
		// clamps below cap them at z 0, length 10 and arrow z 3.9.
		transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, (xp / 4650) - 4.3f);
		transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, (xp / 2000));
		arrowObject.transform.localPosition = new Vector3(arrowObject.transform.localPosition.x, arrowObject.transform.localPosition.y, (xp / 2450) - 4.3f);
		if(transform.localPosition.z > 0){
			transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0) ;
		}
		if(transform.localScale.z > 10){
			transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 10) ;
		}
		if(arrowObject.transform.localPosition.z > 3.9f){
			arrowObject.transform.localPosition = new Vector3(arrowObject.transform.localPosition.x, arrowObject.transform.localPosition.y, 3.9f) ;
		}
	}

	IEnumerator delayedFetch(){
		yield return new WaitForSeconds(0.5f);
		fetchPrefs = true;
		xp = PlayerPrefs.GetInt("userExperience");
	}
}
