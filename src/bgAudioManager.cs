/*
 * Picks one background track at random on Start and loops it on the attached AudioSource, calling
 * Play only if the source isn't already playing.
 */
using UnityEngine;

public class bgAudioManager : MonoBehaviour
{
	public AudioClip[] bgMusicArray;
	private AudioClip currentMusic;
	
	
	void Start(){
		currentMusic = bgMusicArray[Random.Range(0, bgMusicArray.Length)];
		playSfx();
	}
	
	void playSfx (){
		GetComponent<AudioSource>().clip = currentMusic;
		GetComponent<AudioSource>().loop = true;
		if(!GetComponent<AudioSource>().isPlaying) GetComponent<AudioSource>().Play();
	}
}
