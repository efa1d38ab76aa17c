/*
 * Spawns a cloud effect now and then, but only in about 30% of scene loads. Start rolls once and,
 * on a win, opens the canCreateCloud gate that Update checks each frame. Each spawn closes the
 * gate and opens it again after its delay, so clouds keep repeating.
 */
using UnityEngine;
using System.Collections;

public partial class FXCreator : MonoBehaviour {

	private bool canCreateCloud;
	private float cloudCreationDelay;
	private float cloudFxCreationChance = 0.3f;	
	public GameObject[] cloudFX;
	
	
	IEnumerator Start (){
		if(Random.value <= cloudFxCreationChance){
			canCreateCloud = false;
			yield return new WaitForSeconds(Random.Range(5, 20));
			// Integer overload, so the delay is 30 to 59 seconds; the respawn wait scales it by
			// 1.2, so 40 gives 48 seconds.
			cloudCreationDelay = Random.Range(30, 60);
			canCreateCloud = true;
		}
	}
	
	void Update () {
		if(canCreateCloud) StartCoroutine(createCloudFX());
	}
	
	IEnumerator createCloudFX(){
		canCreateCloud = false;
		Vector3 _toDest;
		if(Random.value > 0.5f)_toDest = new Vector3(15f, 0.6f, -3.5f);
		else _toDest = new Vector3(-15f, 0.6f, -3f);		
		
		GameObject _cloudFX = Instantiate(cloudFX[0], _toDest, Quaternion.Euler(0f, 180f, 0f));
		_cloudFX.name = "CloudFX";
		
		yield return new WaitForSeconds(cloudCreationDelay * 1.2f);		
		canCreateCloud = true;
	}
}
