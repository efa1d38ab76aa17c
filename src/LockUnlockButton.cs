/*
 * On start, labels a level button with the number after '#' in its name. It then locks or unlocks
 * the button by comparing that number with the highest unlocked level saved in preferences. A
 * missing saved value is stored as "1".
 */
using UnityEngine;
using UnityEngine.UI;

public class LockUnlockButton : MonoBehaviour {

    public Component[] companentLists;
	// Use this for initialization
	void Start () {

        Button btn = GetComponent<Button>();
        Image[] images = GetComponentsInChildren<Image>();
        Text[] texts = GetComponentsInChildren<Text>();

        if (images.Length > 1)
        {
            string Level = PlayerPrefs.GetString("WW3UnlockedLevel"); //e.g "2"
            
            if(string.IsNullOrEmpty(Level))
            {
                Level = "1";
                PlayerPrefs.SetString("WW3UnlockedLevel", "1");
            }
            string[] parts = btn.name.Split('#'); //from the button name (level#15) split the name to get level number

            if (parts.Length > 1)
            {
                texts[0].text = parts[1];
                // Example: a button named "level#15" with saved value "12" gets the label 15,
                // fails 15 <= 12 and becomes non-interactable. With a saved value of "15" or
                // higher, images[1] is hidden instead.
                if (System.Convert.ToInt32(parts[1]) <= System.Convert.ToInt32(Level))
                {
                    images[1].enabled = false;
                }
                else
                {
                    btn.interactable = false;
                }
            }
        }
		
	}
}
