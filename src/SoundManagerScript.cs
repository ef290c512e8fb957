/*
 * Exposes one drag sound through a static instance set by the first Awake.
 */
using UnityEngine;

public class SoundManagerScript : MonoBehaviour
{
	public static SoundManagerScript instance;

	public AudioSource dragSound;

	void Awake()
	{
		if(instance==null)
		{
			instance = this;
		}
	}

	public void playDragSound()
	{
		dragSound.Play();
	}
}
