/*
 * Plays sounds from a single persistent object with two child AudioSources, one for music and one
 * for effects. PlaySound finds a clip in audioClips by name and sends it to the source for its
 * SoundType, replacing whatever that source was playing. Volume goes to both sources at once, and
 * the on/off choice is stored in PlayerPrefs as the integer 0 or 1.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Sound manager.
/// </summary>


public enum SoundType {
	MUSIC = 1,
	SFX = 2
}
public class SoundManager : MonoBehaviour
{
		static SoundManager instance;
	
		public List<AudioClip> audioClips;
		private AudioSource musicSource;
		private AudioSource sfxSource;
		private float volume = 1f;
		public static SoundManager Instance()
		{
				// If no manager exists yet, AddComponent runs Awake at once, and Awake assigns
				// instance and builds the audio sources.
				if (instance == null) {
						GameObject go = new GameObject ();		
						instance = go.AddComponent<SoundManager> ();
				}
				instance.gameObject.name = "SOUND MANAGER";
				return instance;
		}
		void Awake ()
		{
				volume = PlayerPrefs.GetInt("volume");
				instance = this;
				instance.gameObject.name = "SOUND MANAGER";
				// DontDestroyOnLoad keeps the manager and its child sources alive across scene
				// loads.
				DontDestroyOnLoad (gameObject);
				GameObject mus = new GameObject ("music");
				GameObject sfx = new GameObject ("sfx");
				musicSource = mus.AddComponent<AudioSource> ();
				sfxSource = sfx.AddComponent<AudioSource> ();
				musicSource.playOnAwake = false;
				sfxSource.playOnAwake = false;
				mus.transform.parent = transform;
				sfx.transform.parent = transform;
		}
		public void PlaySound (string soundName)
		{
						Debug.Log("PLAY SOUND");
			PlaySound (soundName, false,SoundType.SFX);
		}
		public void PlaySound (string soundName, bool loop, SoundType type)
		{
				try {
						AudioClip clip = null;
						// The first clip whose name matches is used. With no match, clip stays
						// null and is still assigned to the source.
						foreach (AudioClip c in audioClips) {
								if (c.name == soundName) {
										clip = c;
										break;
								}

						}
						Debug.Log("Clip = "+clip);

						// Each category has a single source, so a new music track stops the
						// current one, and a new effect cuts off the previous effect.
						if (type == SoundType.MUSIC) {
								musicSource.clip = clip;
								musicSource.loop = loop;
								musicSource.Play ();
						} else if (type == SoundType.SFX) {
								sfxSource.clip = clip;
								sfxSource.loop = loop;
								sfxSource.Play ();
						} else {
								Debug.LogError("SOM SEM CATEGORIA");
						}
						
				} catch (System.Exception) {
				}
		}
	
		public void SetVolume (float volume)
		{
				
				this.volume = volume;
				musicSource.volume = volume;
				sfxSource.volume = volume;
		}
		public void SetSoundOff(){
			SetVolume(0f);
			PlayerPrefs.SetInt("volume",0);
		}
	public void SetSoundOn(){
		SetVolume(1f);
		PlayerPrefs.SetInt("volume",1);
	}

		public void StopAllSounds ()
		{

				musicSource.Stop ();
				musicSource.clip = null;

				sfxSource.Stop ();
				sfxSource.clip = null;
				Resources.UnloadUnusedAssets ();


		}

		/// <summary>
		/// Only a source whose current clip has this name is stopped and cleared. Both sources are
		/// checked.
		/// </summary>
		public void StopSound (string soundName)
		{
				if (musicSource.clip != null && musicSource.clip.name == soundName) {
						musicSource.Stop ();
						musicSource.clip = null;
				}
				if (sfxSource.clip != null && sfxSource.clip.name == soundName) {
						sfxSource.Stop ();
						sfxSource.clip = null;
				}
				Resources.UnloadUnusedAssets ();
		}}
