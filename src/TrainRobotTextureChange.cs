/*
 * Tints the shared robot material with the colour for the robot chosen in RobotSelection, so
 * rob1Color needs one entry per robot index.
 */
using UnityEngine;

public class TrainRobotTextureChange : MonoBehaviour
{
	public Material robotMaterial;
	[SerializeField]
	private Color[] rob1Color;
	
	void Start ()
	{
		robotMaterial.color = rob1Color[RobotSelection.SelectionIndex];
	}
}
