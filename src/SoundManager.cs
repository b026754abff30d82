/*
 * Holds one music source and one effect source shared by every scene. Music tracks 0 to 2 loop,
 * while 3 and 4, used for clear and game over, play once.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioSource bgmSource;
	public AudioSource seSource;
	public AudioClip[] bgmtrack = new AudioClip[5];
	public AudioClip[] setrack = new AudioClip[7];
	public bool[] bgmloopf = {true, true, true, false, false};

	void Start () {
	}

	public void bgmPlay(int track, float vol){
		bgmSource.clip = bgmtrack[track];
		bgmSource.volume = vol;
		// The loop flag comes from the same index as the clip.
		bgmSource.loop = bgmloopf[track];
		bgmSource.Play ();
	}

	public void bgmVolC(float vol){
		bgmSource.volume = vol;
	}

	public void bgmStop(){
		bgmSource.Stop ();
	}

	public bool bgmCheck(){
		return bgmSource.isPlaying;
	}

	public void sePlay(int track, float vol){
		// PlayOneShot lets effects overlap instead of cutting each other off.
		seSource.PlayOneShot (setrack[track], vol);
	}
}
