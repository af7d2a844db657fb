using UnityEngine;

public class Dummy : MonoBehaviour {

	public float speed = 2f;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Moves on the local X and Z axes. Scaling by deltaTime makes speed units per second.
		transform.Translate(Input.GetAxis("Horizontal") * speed * Time.deltaTime, 0f, Input.GetAxis("Vertical") * speed * Time.deltaTime);	
	}
}
