/*
 * Drives a train. While allset is true, each frame eases speed toward half of speedFactor, or
 * toward zero when deAccelerationNow is set. Engine and brake audio play or pause around a 0.5
 * speed threshold, and the result is copied to each wagon's TrainWayPointFollow. TrainStopPoint
 * stops the train by setting speedFactor to 0 and deAccelerationNow to true. DeAccel sets the same
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class TrainManager : MonoBehaviour {


	public GameObject[] wagons;
	public AudioSource trainAudio;
	public AudioSource trainBrakeAudio;
	public GameObject lights;
	bool lightsOn;
	public float speed;
	public float speedFactor;
	public Image trainFuel;

	public bool accelrateTrain;

	public bool deAccelrateTrain;

	public Transform speedBar;
    public float timeFactor;
    public GameObject hornButton;

	public Slider speedSlider;
	public Slider turnSlider;

	public bool leftTurnEnabled;
	public bool rightTurnEnabled;


    public Text speedText;

	public Animation trainAnimation;

	public bool allset;

	public float fuelAmount;
	public float level2fuelAmount;
	public float level3fuelAmount;
	public float level4fuelAmount;
	
	public float level5fuelAmount;

	public int fuelPalenty;

	private LevelManager levelmanager;
	float showSpeed;
	bool blinkAnimation =true;

	public bool deAccelerationNow;
	public float maximumSpeed = 10;

	public bool oneTimeCheck;

	// Use this for initialization
	void Start () {

		levelmanager=(LevelManager)FindObjectOfType(typeof(LevelManager));
	

	}


	// Update is called once per frame
	void Update () {

		if (allset) {
			Accelrate ();
		}
	}

	void Accelrate (float factor = 0) {
		if (!deAccelerationNow) {

			// Mathf.Lerp clamps t to 1. With timeFactor 2 at 60 fps, t is about 0.008, so speed
			// closes about 0.8% of the gap each frame.
			speed = Mathf.Lerp (speed, speedFactor * .5f, Time.deltaTime / timeFactor);
		}

		if (deAccelerationNow) {
		
			// With t equal to deltaTime, speed decays toward zero at a rate independent of frame
			// rate, without ever quite reaching it.
			speed = Mathf.Lerp(speed, 0, Time.deltaTime );

			// The brake sound plays only while braking above 0.5 and pauses once the train is
			// nearly stopped.
			if(speed > .5f){
				if(!trainBrakeAudio.isPlaying){
					trainBrakeAudio.Play();
				}
			}else{
				trainBrakeAudio.Pause();
			}

		} else {
		
			trainBrakeAudio.Pause();
		}

		if (speed > .5f) {
			if(!trainAudio.isPlaying){
				Debug.Log(trainAudio.isPlaying);
				trainAudio.Play();
			}
		}
		else {
			trainAudio.Pause();
		}

    for (int i=0; i<wagons.Length; i++) {
            // Every wagon must carry a TrainWayPointFollow.
            wagons[i].GetComponent<TrainWayPointFollow>().speed = speed;
        }
    }


    public void DeAccel(bool deAcce)
    {
		deAccelerationNow = deAcce;
    }
		
	
	public void toggleTrainLights() {

		// lightsOn starts false, so the first call turns the lights on.
		if(lightsOn) {
			lights.SetActive(false);
			lightsOn=false;
		}

		else{
			lights.SetActive(true);
			lightsOn=true;
		}

	}
}
