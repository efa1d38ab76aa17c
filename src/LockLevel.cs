/*
 * When the scene starts, stores 0 under keys "scene<world>:<level>" for worlds 1 to 4 and levels 2
 * to 20. Keys that already exist are left untouched.
 */
using UnityEngine;

public class LockLevel : MonoBehaviour {

    public static int worlds = 4;
    public static int levels = 20;

    private int worldIndex;
    private int levelIndex;

	// Use this for initialization
	void Start () {

        LockLevels();

	}
    
    void LockLevels()
    {
        for (var i = 0; i < worlds; i++)
        {
            // The loop starts at 1, so level 1 of each world never gets a key; that gives 4 worlds
            // × 19 levels = 76 keys.
            for (var j = 1; j < levels; j++)
            {
                worldIndex = i + 1;
                levelIndex = j + 1;

                if (!PlayerPrefs.HasKey("scene" + worldIndex.ToString() + ":" + levelIndex.ToString()))
                {
                    PlayerPrefs.SetInt("scene" + worldIndex.ToString() + ":" + levelIndex.ToString(), 0);
                    
                }
            }
        }
    }
    
	
}
