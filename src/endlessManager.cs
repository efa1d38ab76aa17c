/*
 * Shows the remaining wave count as 3D text each frame, seeded from the enemy controller's
 * numberOfWaves; at zero or below it reads Final Wave.
 */
using UnityEngine;

public partial class endlessManager : MonoBehaviour
{
	public static int remainingWave;
	public GameObject enemyAI, wave3dText;
			
	void Start () {
		remainingWave = enemyAI.GetComponent<enemyMastermind>().numberOfWaves;
	}
	
	void Update () {
		if(remainingWave > 0) wave3dText.GetComponent<TextMesh>().text = remainingWave + " Wave to go";
		else wave3dText.GetComponent<TextMesh>().text = "Final Wave";
	}
}
