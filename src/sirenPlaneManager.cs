/*
 * Plays the siren clip once on start, pulses the material's alpha between 0 and 0.4, and destroys
 * the object after 7.5 seconds.
 */
using UnityEngine;



public class sirenPlaneManager : MonoBehaviour 
{
    public AudioClip sirenSfx;

    void Start ()
    {
        playSfx(sirenSfx);
        Destroy(gameObject, 7.5f);
    }

    void Update ()
    {
        // Because of the divide by 1.3, each ramp of the pulse takes 0.52 seconds.
        GetComponent<Renderer>().material.color = new Color(GetComponent<Renderer>().material.color.r, GetComponent<Renderer>().material.color.g, GetComponent<Renderer>().material.color.b, Mathf.PingPong(Time.time / 1.3f, .4f));
    }

    void playSfx(AudioClip _sfx)
    {
        GetComponent<AudioSource>().PlayOneShot(_sfx);
    }
}
