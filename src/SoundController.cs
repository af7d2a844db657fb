/*
 * Plays level event clips on this object's AudioSource and mutes or unmutes scene audio. StopSound
 * and ResumeSound search for every AudioSource and cache them in temp. The vehicle-sound methods
 * reuse that cached array, so they act on whatever temp held from the last search or from the
 * inspector.
 */
using UnityEngine;

public class SoundController : MonoBehaviour
{

	private LevelManager levelmanager;
	public AudioSource[] temp;

	public AudioSource bgSound;
	public AudioClip onlevelcomplete,onlevelFail, onMilnestone, blast,trainHorn,robottransformationSound;
	AudioSource audioT;
	
	
	void Awake (){
		audioT = GetComponent<AudioSource>();
		levelmanager=(LevelManager)FindObjectOfType(typeof(LevelManager));

	}
	
	public void StopSound (){
	
		bgSound.mute = true;

		// FindObjectsOfType returns only sources on active objects, so sources that become active
		// later are not muted.
		temp = FindObjectsOfType<AudioSource>();
		Debug.Log(temp.Length);
		foreach(AudioSource item in temp){

			item.mute = true;

		}
		// After muting everything, the source on child index 1 is unmuted again. This object
		// therefore needs at least two children.
		gameObject.transform.GetChild(1).GetComponent<AudioSource>().mute = false;
	}
	
	
	public void ResumeSound (){
		bgSound.mute = false;
		temp = FindObjectsOfType<AudioSource>();
		foreach(AudioSource item in temp){
			
			item.mute = false;
			
		}
		
	}

	public void stopVehicleSounds(){

		foreach(AudioSource item in temp){

			item.mute = true;

		}
	}

	public void ResumeVehicleSounds(){
		foreach(AudioSource item in temp){
			
			item.mute = false;
			
		}
	}


	
	
	public void LevelCompleteSound ()
	{
		// Unmuted first because StopSound mutes this source along with the rest.
		gameObject.GetComponent<AudioSource>().mute = false;
		audioT.clip = onlevelcomplete;
		// The level-complete clip loops until stopped elsewhere.
		audioT.loop = true;
		audioT.Play();

	}
	
	public void LevelFailSound (){
		gameObject.GetComponent<AudioSource>().mute = false;

		audioT.PlayOneShot(onlevelFail);

	}

	public void Milestone (){

		audioT.PlayOneShot(onMilnestone);
		
	}


	public void onBlast (){
		
		audioT.PlayOneShot(blast);
		
	}

	public void TrainHornSound (){
		
		audioT.PlayOneShot(trainHorn);
		
	}

	public void RobotTransformationSound (){
		
		audioT.PlayOneShot(robottransformationSound);
		
	}

}
