/*
 * Drives a fox that either wanders near its spawn point or, once isAlly is set, follows the object
 * named "Player" and fights aggressive animals near it. Enemies are picked up through trigger
 * contact with "Animal"-tagged colliders and are hurt through their BotController health.
 * neutralToAlly sets isAlly and the child flag when it recruits or spawns a fox.
 */
using UnityEngine;

public class allyScript : MonoBehaviour {

	public bool isAlly, needFight;
	public int lvlNeed;
	public float turnSpeed;
	bool changeRot, changeStand, changeWalkRot;
	public Animation anim;
	GameObject pl, enemy;
	public float damage;
	Vector3 startPos;
	public Texture[] horseTexture;
	public SkinnedMeshRenderer mat;
	public string[] stayAnims;
	public bool iFuckedWithYou;
	public bool iAmYourChild;
	public GameObject plane;

	// Use this for initialization
	void Start () {
		pl = GameObject.Find("Player");
		startPos = transform.position;
		// Starts either standing or walking with even odds, and a random skin texture is picked.
		int a = Random.Range(0, 2);
		if(a == 0){
			changeStand = false;
		}
		if(a == 1){
			changeStand = true;
		}
		mat.material.mainTexture = horseTexture[Random.Range(0, horseTexture.Length)];

		// A child counts as already bred and is drawn at 0.6 scale.
		if(iAmYourChild){
			iFuckedWithYou = true;
			transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
		}
	}
	
	// Update is called once per frame
	void Update () {
	// Keeps only the yaw, so LookRotation toward a higher or lower target never tilts the body.
	transform.eulerAngles = new Vector3(0,transform.eulerAngles.y,0);
		if(isAlly){
			if(plane.activeInHierarchy){
				plane.SetActive(false);
			}
			// Enemies are chased only while the ally stays within 20 units of the player;
			// otherwise it goes back to following.
			if(enemy != null && Vector3.Distance(transform.position, pl.transform.position) < 20){
				if(enemy.GetComponent<BotController>().agressive && enemy.GetComponent<BotController>().healthCurrent > 0f){
					transform.rotation = Quaternion.LookRotation(enemy.transform.position - transform.position, Vector3.up);
					if(Vector3.Distance(transform.position, enemy.transform.position) > 3){
						anim.CrossFade("run");
						// Moves at 1.7 * 6 = 10.2 units per second.
						transform.position += transform.forward * 1.7f * 6f * Time.deltaTime;
					} else {
						anim.CrossFade("getHit");
						// Within 3 units, each frame has a 1 in 100 chance to deal damage, so the
						// hit rate depends on frame rate.
						int a = Random.Range(0,100);
						if(a == 0){
							enemy.GetComponent<BotController>().healthCurrent -= damage;
						}
					}
				} else {
					// Dropping a passive or dead enemy lets OnTriggerStay pick a new one.
					enemy = null;
					transform.rotation = Quaternion.LookRotation(pl.transform.position - transform.position, Vector3.up);
					if(Vector3.Distance(transform.position, pl.transform.position) > 8){
						transform.position += transform.forward * 1.7f * 6f * Time.deltaTime;
						anim.CrossFade("run");
					} else {
						if(!anim.IsPlaying("idle1")&&!anim.IsPlaying("idle2")){
						anim.CrossFade(stayAnims[Random.Range(0, stayAnims.Length)]);
						}
					}
				}
			} else {
				transform.rotation = Quaternion.LookRotation(pl.transform.position - transform.position, Vector3.up);
				if(Vector3.Distance(transform.position, pl.transform.position) > 8){
					anim.CrossFade("run");
					transform.position += transform.forward * 1.7f * 6f * Time.deltaTime;
				} else {
					if(!anim.IsPlaying("idle1")&&!anim.IsPlaying("idle2")){
					anim.CrossFade(stayAnims[Random.Range(0, stayAnims.Length)]);
					}
				}
			}
		} else {
			// Each of the random rolls has a 1 in 201 chance per frame to switch its state off and
			// the same chance to switch it on, so each state holds for many frames.
			int rs = Random.Range(0,201);
			if(rs == 0){
				changeStand = false;
			}
			if(rs == 200){
				changeStand = true;
			}

			if(changeStand){
			int ra = Random.Range(0,201);
			if(ra == 0){
				changeRot = false;
			}
			if(ra == 200){
				changeRot = true;
			}
				
				int rw = Random.Range(0,201);
				if(rw == 0){
					changeWalkRot = false;
				}
				if(rw == 200){
					changeWalkRot = true;
				}

				if(changeWalkRot){
				if(changeRot){
				transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y+ (turnSpeed * Time.deltaTime), 0);
				} else {
				transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y- (turnSpeed * Time.deltaTime), 0);
				}
				}
				anim.Play("walk");
				transform.position += transform.forward * Time.deltaTime;
				// Past 10 units from the spawn point the fox also turns at twice turnSpeed each
				// frame, so its path curls instead of running straight on.
				if(Vector3.Distance(transform.position, startPos) > 10f){
					transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y- (turnSpeed*2 * Time.deltaTime),0);
				}
			} else {
				if(!anim.IsPlaying("idle1")&&!anim.IsPlaying("idle2")){
					anim.CrossFade(stayAnims[Random.Range(0, stayAnims.Length)]);
				}
			}
		}
	}

	void OnCollisionEnter(Collision coll){
		if(coll.gameObject.CompareTag("ally")){
			// Pushing back with the reversed impulse keeps allies from piling onto each other.
			GetComponent<Rigidbody>().AddForce(coll.impulse * -1);
		}
	}

	void OnTriggerStay(Collider coll) {
		if(isAlly){
			// Only the first animal is kept, and any animal leaving clears it.
			if(coll.CompareTag("Animal") && enemy == null){
				enemy = coll.gameObject;
 			}
		}
	}
	void OnTriggerExit(Collider coll) {
		if(isAlly){
			if(coll.CompareTag("Animal")){
				enemy = null;
 			}
		}
	}
}
