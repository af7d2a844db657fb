/*
 * Serializable groups of tuning values for an orbiting camera and a smooth-follow camera, shown as
 * nested blocks in the Inspector. They only hold data; whatever reads them applies the limits,
 * speeds and damping.
 */
using UnityEngine;

namespace EVP {
	[System.Serializable]
	public class CameraOrbitSettings  {
		public float distance = 10.0f;
		[Space(5)]

		public float horizontalSpeed = 5.0f;
		public float verticalSpeed = 2.5f;
		public float distanceSpeed = 10.0f;
		[Space(5)]

		public float minVerticalAngle = -20.0f;
		public float maxVerticalAngle = 80.0f;
		/// <summary>
		/// Nothing here checks that distance starts between minDistance and maxDistance.
		/// </summary>
		public float minDistance = 5.0f;
		public float maxDistance = 50.0f;
		[Space(5)]

		public float orbitDamping = 4.0f;
		public float distanceDamping = 4.0f;
	}

	[System.Serializable]
	public class CameraSmoothFollowSettings {
		public float distance = 10.0f;
		public float height = 5.0f;
		public float viewHeightRatio = 0.5f;
		[Space(5)]

		public float heightDamping = 2.0f;
		public float rotationDamping = 3.0f;
		[Space(5)]

		public bool followVelocity = true;
		public float velocityDamping = 5.0f;
	}







}
