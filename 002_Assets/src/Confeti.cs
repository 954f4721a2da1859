/*
 * Fires an effect when CumShot is called: the assigned particle_emiter emits a burst and shot_clip
 * plays at this object's position.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class Confeti : MonoBehaviour
{

	public GameObject particle_emiter;

	public AudioClip shot_clip;

	public virtual void Start ()
	{
	}

	public virtual void CumShot ()
	{
		particle_emiter.particleEmitter.Emit();
		AudioSource.PlayClipAtPoint(shot_clip, base.transform.position);
	}

	public virtual void Update ()
	{
	}

	public virtual void Main ()
	{
	}
}
