// Stands in for Realistic FPS Prefab's enemy AI and character damage: the AI keeps its player and
// target; CharacterDamage takes damage off its hit points and, at zero, dies.
using UnityEngine;

public class AI : MonoBehaviour
{
	public GameObject playerObj;
	public GameObject targetToDamage;
}

public class CharacterDamage : MonoBehaviour
{
	public float hitPoints = 100;

	public void ApplyDamage(float damage, Vector3 attackDir, Vector3 attackerPos, Transform attacker, bool isPlayer, bool isExplosion, Rigidbody hitBody, float bodyForce)
	{
		if (hitPoints <= 0)
			return;
		hitPoints -= damage;
		Debug.Log(name + " takes " + damage + " damage from " + attacker.name + ", " + hitPoints + " hit points left");
		if (hitPoints <= 0)
			Debug.Log(name + " dies");
	}
}
