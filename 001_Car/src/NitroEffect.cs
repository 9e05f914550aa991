/*
 * Plays nitro particles and sound, tells the RCC camera nitro is on, and reports the length of
 * each burn to EventManager.Nitro_Quest when it stops.
 */
using UnityEngine;

public class NitroEffect : MonoBehaviour 
{
	private ParticleSystem[] nitroParticles;

	public RCCCarCamera RCCCarCamera;
	public AudioSource nitroStartSound;
	public float nitroTime = 0f;	
	public bool isNitroDrained = false;

	private void Awake ()
	{
		RCCCarCamera = FindObjectOfType<RCCCarCamera> ();
		nitroParticles = transform.GetComponentsInChildren<ParticleSystem>();
		// Needs AudioManager.Instance to exist when this Awake runs.
		nitroStartSound.outputAudioMixerGroup = AudioManager.Instance.nitro;
	}

	public void NitroOn(){
		StartParticleSystems ();
		RCCCarCamera.nitroOn = true;

		nitroTime = Time.time;
		isNitroDrained = false;		
	}

	public void NitroOff(){		
		StopParticleSystems();
		RCCCarCamera.nitroOn = false;
		
		// isNitroDrained makes NitroOff report once per NitroOn, since it can be called again
		// after a burn ends; on at 10.0 s and off at 12.5 s reports 2.5.
		if (!isNitroDrained) {
			if(Time.time - nitroTime >= 0.01f){ // sure nitro sonunda sifirlaniyor... bu koruma koyduk
				nitroTime = Time.time - nitroTime;
				EventManager.Nitro_Quest (nitroTime);
			}
			isNitroDrained = true;
		}

		nitroTime = 0f;
	}

	void StartParticleSystems(){
		ParticleSystem ps;
		for (int i = 0; i < nitroParticles.Length; i++) {
			ps = nitroParticles [i];
			if (ps.startDelay == 0) {
				ps.startDelay = 0.01f;
			}
			ps.Play();
		}
		
		nitroStartSound.Play();
	}

	void StopParticleSystems(){
		for (int i = 0; i < nitroParticles.Length; i++) {
			nitroParticles[i].Stop();		
		}
		nitroStartSound.Stop();
	}
}
