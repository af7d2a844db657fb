// Stands in for Invector's third-person controller: its namespaces, the damage record, and the
// helper that hands damage to a receiver. Invector's player controller, whose health would take
// the hit, is not in this project, so the helper prints the damage, its receiver and its sender.
using UnityEngine;

namespace Invector.vCamera { }

namespace Invector.vCharacterController { }

[System.Serializable]
public class vDamage
{
	public int damageValue;
	public Transform sender;
}

namespace Invector.EventSystems
{
	public static class vDamageHelper
	{
		public static void ApplyDamage(GameObject receiver, vDamage damage) =>
			Debug.Log("Damage " + damage.damageValue + " to " + receiver.name + " from " + (damage.sender ? damage.sender.name : "nobody"));
	}
}
