/*
 * Starts one sound for a troop when it spawns, chosen by its troopMover side and type. Awake picks
 * a random taunt ahead of time. Start plays that taunt once for about 35% of enemy troops. Every
 * other troop gets a random looping tank or plane clip, at full volume for enemies and half volume
 * otherwise.
 */
using UnityEngine;



public class troopAudioManager : MonoBehaviour 
{
    public AudioClip[] tauntArray;
    public AudioClip[] defaultPlaneSfx;
    public AudioClip[] defaultTankSfx;
    private AudioClip currentSfx;

    void Awake()
    {
        // The integer Random.Range excludes the length, so the index is always valid, but
        // tauntArray needs at least one clip.
        currentSfx = tauntArray[Random.Range(0, tauntArray.Length)];
    }

    void Start () 
    {
        if(gameObject.GetComponent<troopMover>().troopAlliance == troopMover.troopSide.enemy)
        {
            // Random.value lies from 0 to 1, so this branch runs about 35% of the time.
            if(Random.value > 0.65f)
            {
                playTaunt(currentSfx, false, 1f);
            }
            else
            {
                // A troop type other than ground or aerial plays nothing.
                if(gameObject.GetComponent<troopMover>().troopAppliance == troopMover.troopType.ground)
                {
                    playTaunt(defaultTankSfx[Random.Range(0, defaultTankSfx.Length)], true, 1f);
                }
                else if(gameObject.GetComponent<troopMover>().troopAppliance == troopMover.troopType.aerial)
                {
                    playTaunt(defaultPlaneSfx[Random.Range(0, defaultPlaneSfx.Length)], true, 1f);
                }
            }
        }
        else
        {
            // Non-enemy troops never taunt; they only get the engine clip at half volume.
            if(gameObject.GetComponent<troopMover>().troopAppliance == troopMover.troopType.ground)
            {
                playTaunt(defaultTankSfx[Random.Range(0, defaultTankSfx.Length)], true, 0.5f);
            }
            else if(gameObject.GetComponent<troopMover>().troopAppliance == troopMover.troopType.aerial)
            {
                playTaunt(defaultPlaneSfx[Random.Range(0, defaultPlaneSfx.Length)], true, 0.5f);
            }               
        }      
    }

    /// <summary>
    /// Settings are applied to the troop's own AudioSource. Taunts pass false so they play once,
    /// and engine clips pass true so they repeat.
    /// </summary>
    void playTaunt(AudioClip _audio, bool _loop, float _volume)
    {
        GetComponent<AudioSource>().clip      = _audio;
        GetComponent<AudioSource>().volume=_volume;

        if(_loop)
        {
            GetComponent<AudioSource>().loop  = true;
        }
        else
        {
            GetComponent<AudioSource>().loop  = false;
        }        

        if(!GetComponent<AudioSource>().isPlaying)
        {
            GetComponent<AudioSource>().Play();
        }
    }
}
