/*
 * Makes an enemy fire at a target. After startFiring, it checks once a second whether the target
 * is in range and in line of sight. Line of sight is a raycast toward a point 3 units above the
 * target. On a Player-tagged hit there is a 1-in-4 chance to show a muzzle flash, play fire audio
 * and apply damage. MyApplyDamage notifies the level manager, scatters the tankobj parts as
 * physics pieces and deactivates the enemy.
 */
using UnityEngine;

public class TankAI : MonoBehaviour {


	private LevelManager levelmanager;

	RaycastHit hit;
	public GameObject target;
	public float maxdistance;
	float shotDistance;
	public GameObject shootPoint;
	Vector3 direction;
	public vDamage playerDamage;
	public GameObject fireNozzel;
	Vector3 targetPos;
	public GameObject muzzeleFlash;
	public AudioSource fireAudio;
	bool isdead;
	public GameObject firePartice;

	public GameObject[] tankobj;

	public bool ifTank;

	public bool playerisdead;

	int forrand;

	void Start () {
		
		levelmanager=(LevelManager)FindObjectOfType(typeof(LevelManager));
		
	}

	public void startFiring(){
		if (ifTank) {
			GetComponent<AudioSource> ().Stop();
		}
		// The first check runs after 1 second and then repeats every second.
		InvokeRepeating ("checkFire", 1, 1);

	}

	void checkFire()
	{
		if (!playerisdead) {
			if (!isdead) {
			
				// Aims 3 units above the target's origin.
				targetPos = new Vector3 (target.transform.position.x, target.transform.position.y + 3, target.transform.position.z);
				shotDistance = Vector3.Distance (targetPos, shootPoint.transform.position);
				if (shotDistance < maxdistance) {
					direction = (targetPos - shootPoint.transform.position).normalized;	
				
					if (Physics.Raycast (shootPoint.transform.position, direction, out hit, maxdistance)) {
						fireNozzel.transform.LookAt (target.transform);
						// Uses Contains, so any tag that includes "Player" counts as a hit.
						if (hit.collider.gameObject.tag.Contains ("Player")) {
							HitDamage ();
						}
				

					} else {
				
					}
				}
			}
		}
	}



	
void HitDamage(){
		// The integer Random.Range excludes its upper bound and returns 0 to 3, so a value of 1
		// fires one time in four.
		forrand=Random.Range(0,4);

		if(forrand == 1)
			{
		if(muzzeleFlash && HWRWeaponSystem.WeaponSystem.Pool != null)
		{
			HWRWeaponSystem.WeaponSystem.Pool.Instantiate(muzzeleFlash, 
				                                                                 shootPoint.transform.position, 
				                                                                 shootPoint.transform.rotation,5);
			}

		if(!fireAudio.isPlaying){
			fireAudio.Play();
		}
		playerDamage.sender = transform;
		// Damage is applied both to the target and to the object the raycast hit.
		Invector.EventSystems.vDamageHelper.ApplyDamage(target,playerDamage);
		Invector.EventSystems.vDamageHelper.ApplyDamage(hit.collider.gameObject,playerDamage);

		}

	}
	
	public void MyApplyDamage()
	{
		isdead=true;
		// The level manager is told before teardown.
		levelmanager.EnemyCheckAndBalance();
		// Removing the spline mover stops the enemy following its path.
		Destroy(this.GetComponent<SWS.splineMove>());

			foreach (GameObject item in tankobj) {
				// Each part is detached so it survives the deactivation below, then turned into a
				// non-kinematic Rigidbody with trigger colliders.
				item.transform.parent = null;
				item.GetComponent<Rigidbody>().isKinematic = false;
				item.GetComponent<Rigidbody>().AddExplosionForce(1,new Vector3(0,1,-1),1f);
				
				if(item.GetComponent<MeshCollider>()){
					item.GetComponent<MeshCollider>().isTrigger = true;
				}
				
				if(item.GetComponent<BoxCollider>()){
					item.GetComponent<BoxCollider>().isTrigger = true;
				}

			}

			if(gameObject.GetComponent<Animation>()){
				Destroy(gameObject.GetComponent<Animation>());
			}

				gameObject.SetActive (false);

	}






}
