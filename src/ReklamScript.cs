using UnityEngine;

public class ReklamScript : MonoBehaviour {
	
	public static void InsterstitialGoster () {
	}
}
