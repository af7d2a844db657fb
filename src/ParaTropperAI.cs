using UnityEngine;

public class ParaTropperAI : MonoBehaviour {

	public GameObject ragdolEnemy;
	public GameObject dummyEnemy;
	public float damage;

	private LevelManager levelmanager;
	public GameObject playerObj;

	public HWRWeaponSystem.WeaponLauncher launcher;
	
	// Use this for initialization
	void Start () {

		levelmanager=(LevelManager)FindObjectOfType(typeof(LevelManager));
		
	}

	public void MyApplyDamage()
	{
		GetComponent<BoxCollider>().enabled=false;
		dummyEnemy.SetActive(false);
		// The ragdoll is unparented before this object is deactivated, since children of an
		// inactive object are inactive too.
		ragdolEnemy.transform.parent = null;
		ragdolEnemy.SetActive(true);

		// The player's position is passed as both position arguments, so the hit is treated as
		// coming from the player.
		ragdolEnemy.GetComponent<CharacterDamage>().ApplyDamage(damage,playerObj.transform.position,playerObj.transform.position,playerObj.transform,true,false,null,0);
		this.gameObject.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {
		
	}


	public void OnLanding(){

		dummyEnemy.SetActive(false);
		ragdolEnemy.SetActive(true);
		// Unparented so the ragdoll stays active once this object is switched off below.
		ragdolEnemy.transform.parent = null;

		this.gameObject.SetActive(false);
	}

}
