/*
 * Collects the transforms under this object as path nodes and draws a magenta line between each
 * pair of neighbouring nodes every frame. It also runs in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PathWay : MonoBehaviour {

	public Transform[] nodes;
	public bool isCircular;
	// Use this for initialization
	void Start () {

		Transform[] pathTransform=GetComponentsInChildren<Transform> ();
		// GetComponentsInChildren puts this object's own transform first and also includes deeper
		// descendants. The array is one shorter, and the loop skips index 0.
		nodes=new Transform[pathTransform.Length-1];

		for (int i=0; i<nodes.Length; i++) {
				nodes[i]=pathTransform[i+1];	
		}
	
	}
	
	// Update is called once per frame
	void Update () {


		for (int i=0; i<nodes.Length-1; i++) {

			// Subtracting Vector3.down lifts each line one unit above its nodes.
			Debug.DrawLine(nodes[i].position-Vector3.down,nodes[i+1].position-Vector3.down,Color.magenta);
		
		}
	
	}
}
