/*
 * Each call turns the main camera 90 degrees about its local Y axis and flips the saved "camera"
 * flag between 1 and 0.
 */
using UnityEngine;

public class camrotate : MonoBehaviour
{
    void Start()
    {
    // The flag is reset to 1 at start, so any value saved in an earlier run is discarded.
    PlayerPrefs.SetInt("camera", 1);
    }

    public void camrotation()
    {
            Camera.main.transform.localRotation *= Quaternion.Euler(0, 90f, 0);
            if(PlayerPrefs.GetInt("camera") ==1)
            {
            PlayerPrefs.SetInt("camera", 0);
            }
            else
            {
            PlayerPrefs.SetInt("camera", 1);
            }
    }
}
