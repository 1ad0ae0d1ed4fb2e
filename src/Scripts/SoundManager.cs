/*
 * Plays a clip at the main camera, at the Sound preference's volume.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public static void PlaySfx (AudioClip clip)
	{
		AudioSource.PlayClipAtPoint (clip, Camera.main.transform.position, PlayerPrefs.GetInt ("Sound"));
	}
}
