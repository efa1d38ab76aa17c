/*
 * Hides level-lock overlays in a menu according to completion flags saved in preferences. Start
 * copies the keys SavedLevel1 to SavedLevel15 into fields once. Update then checks every frame
 * and, for each flag equal to 1, deactivates the object for the next level, so flag N releases
 * level N+1. Flags are not reread after Start, so a value saved while this menu is open has no
 * effect until the component starts again.
 */
using UnityEngine;

public partial class MenuLevelLock : MonoBehaviour {

	/// <summary>
	/// Missing keys read as 0 through GetInt, so those levels stay locked. Only exactly 1 counts;
	/// any other value is ignored.
	/// </summary>
	public int levelReached1;
	public int levelReached2;
	public int levelReached3;
	public int levelReached4;
	public int levelReached5;
	public int levelReached6;
	public int levelReached7;
	public int levelReached8;
	public int levelReached9;
	public int levelReached10;
	public int levelReached11;
	public int levelReached12;
	public int levelReached13;
	public int levelReached14;
	public int levelReached15;
	/// <summary>
	/// Each object must be assigned in the Inspector for any flag that can be 1, because the
	/// matching SetActive call runs only in that case.
	/// </summary>
	public GameObject level2Unlocked;
	public GameObject level3Unlocked;
	public GameObject level4Unlocked;
	public GameObject level5Unlocked;
	public GameObject level6Unlocked;
	public GameObject level7Unlocked;
	public GameObject level8Unlocked;
	public GameObject level9Unlocked;
	public GameObject level10Unlocked;
	public GameObject level11Unlocked;
	public GameObject level12Unlocked;
	public GameObject level13Unlocked;
	public GameObject level14Unlocked;
	public GameObject level15Unlocked;
	public GameObject level16Unlocked;

	void Start () {

		levelReached1 = PlayerPrefs.GetInt ("SavedLevel1");
		levelReached2 = PlayerPrefs.GetInt ("SavedLevel2");
		levelReached3 = PlayerPrefs.GetInt ("SavedLevel3");
		levelReached4 = PlayerPrefs.GetInt ("SavedLevel4");
		levelReached5 = PlayerPrefs.GetInt ("SavedLevel5");
		levelReached6 = PlayerPrefs.GetInt ("SavedLevel6");
		levelReached7 = PlayerPrefs.GetInt ("SavedLevel7");
		levelReached8 = PlayerPrefs.GetInt ("SavedLevel8");
		levelReached9 = PlayerPrefs.GetInt ("SavedLevel9");
		levelReached10 = PlayerPrefs.GetInt ("SavedLevel10");
		levelReached11 = PlayerPrefs.GetInt ("SavedLevel11");
		levelReached12 = PlayerPrefs.GetInt ("SavedLevel12");
		levelReached13 = PlayerPrefs.GetInt ("SavedLevel13");
		levelReached14 = PlayerPrefs.GetInt ("SavedLevel14");
		levelReached15 = PlayerPrefs.GetInt ("SavedLevel15");
	}

	/// <summary>
	/// Repeating SetActive(false) every frame changes nothing once applied, and no path here
	/// reactivates an overlay.
	/// </summary>
	void Update () {

		if (levelReached1 == 1) {
		
			level2Unlocked.SetActive (false);

		}
		if (levelReached2 == 1) {
			
			level3Unlocked.SetActive (false);

		}

		if (levelReached3 == 1) {
			
			level4Unlocked.SetActive (false);

		}
		if (levelReached4 == 1) {
			
			level5Unlocked.SetActive (false);

		}

		if (levelReached5 == 1) {
			
			level6Unlocked.SetActive (false);

		}
		if (levelReached6 == 1) {
			
			level7Unlocked.SetActive (false);

		}

		if (levelReached7 == 1) {
			
			level8Unlocked.SetActive (false);

		}
		if (levelReached8 == 1) {
			
			level9Unlocked.SetActive (false);

		}

		if (levelReached9 == 1) {
			
			level10Unlocked.SetActive (false);

		}
		if (levelReached10 == 1) {
			
			level11Unlocked.SetActive (false);

		}

		if (levelReached11 == 1) {
			
			level12Unlocked.SetActive (false);

		}
		if (levelReached12 == 1) {
			
			level13Unlocked.SetActive (false);

		}

		if (levelReached13 == 1) {
			
			level14Unlocked.SetActive (false);

		}
		if (levelReached14 == 1) {
			
			level15Unlocked.SetActive (false);

		}

		if (levelReached15 == 1) {
			
			level16Unlocked.SetActive (false);

		}
		
	}
}
