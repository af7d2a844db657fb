// Stands in for HWR Weapon System's object pool and launcher: the pool places a copy of a prefab
// and destroys it once its life time is over; the launcher is a component that ParaTropperAI only
// holds.
using System.Collections;
using UnityEngine;

namespace HWRWeaponSystem
{
	public static class WeaponSystem
	{
		public static ObjectPool Pool;
	}

	public class ObjectPool : MonoBehaviour
	{
		void Awake()
		{
			WeaponSystem.Pool = this;
		}

		public GameObject Instantiate(GameObject prefab, Vector3 position, Quaternion rotation, float lifeTime)
		{
			var copy = UnityEngine.Object.Instantiate(prefab, position, rotation);
			StartCoroutine(DestroyAfter(copy, lifeTime));
			return copy;
		}

		IEnumerator DestroyAfter(GameObject copy, float lifeTime)
		{
			yield return new WaitForSeconds(lifeTime);
			Destroy(copy);
		}
	}

	public class WeaponLauncher : MonoBehaviour { }
}
