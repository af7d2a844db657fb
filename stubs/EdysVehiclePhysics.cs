// Stands in for Edy's Vehicle Physics' camera controller (EVP): it only keeps the mode and the
// smooth-follow settings that LevelManager sets; there is no camera to move.
using UnityEngine;

namespace EVP
{
	public class VehicleCameraController : MonoBehaviour
	{
		public enum Mode { AttachTo, SmoothFollow }

		public Mode mode = Mode.AttachTo;
		public CameraSmoothFollowSettings smoothFollowSettings = new CameraSmoothFollowSettings();
	}
}
