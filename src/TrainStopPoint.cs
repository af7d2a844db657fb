/*
 * When a collider whose tag contains "Stoping" enters this trigger, it makes the parent
 * TrainManager brake toward zero. It then asks the level manager to run TrainToRobot five seconds
 * later.
 */
using UnityEngine;

public class TrainStopPoint : MonoBehaviour {
	
	private LevelManager levelmanager;
	
	void Start () {
		levelmanager=(LevelManager)FindObjectOfType(typeof(LevelManager));
	}
	
	void OnTriggerEnter (Collider col){

		Debug.Log ("trigger Enter");

		if(col.gameObject.tag.Contains("Stoping")){

			Debug.Log ("trigger Enter with the train");

			// speedFactor is zeroed as well as deAccelerationNow, so the target speed stays zero
			// if deceleration is later switched off.
			transform.GetComponentInParent<TrainManager>().speedFactor=0;
			transform.GetComponentInParent<TrainManager>().deAccelerationNow=true;

			// Invoke calls the LevelManager method by name after 5 seconds.
			levelmanager.Invoke("TrainToRobot",5);

			
		}

	}
	
	
	
	
}
