using UnityEngine;

/// <summary>
/// Turns this object every frame to face the robot.
/// </summary>
public class lookAt : MonoBehaviour {
	public GameObject robot;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(robot.transform);
	}
}
