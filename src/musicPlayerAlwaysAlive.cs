/*
 * The first instance to wake spawns one copy of musicPlayerObject, named musicPlayerStatic, that
 * survives scene loads. The static flag stays set for the whole run, so later loads spawn no
 * duplicates.
 */
using UnityEngine;


public partial class musicPlayerAlwaysAlive : MonoBehaviour 
{
    public static bool initFirstInstance    = false;
    public GameObject musicPlayerObject;

    void Awake () 
    {
        if (!initFirstInstance)
        {
            initFirstInstance = true;

            GameObject newMusicPlayer;
            newMusicPlayer      = Instantiate(musicPlayerObject, transform.position, transform.rotation);
            newMusicPlayer.name = "musicPlayerStatic";
            DontDestroyOnLoad(newMusicPlayer);
        }
    }
}
