/*
 * Runs one wild animal during play. Awake sets its kind from the object name, squares the follow
 * and attack ranges and starts a clip. Each frame, Update moves it forward or back, sometimes
 * switches between running and walking, chases and bites the player while aggressive and close,
 * and destroys it once it is far from the player. ChangeState records the state and plays that
 * kind's clip. At zero health it grants rewards once and is destroyed after a delay. Border
 * triggers turn it around and calm it.
 */
using UnityEngine;

public class BotController : MonoBehaviour{
	
	/// <summary>
	/// State codes passed to ChangeState; only ARUN and AWALK move the object in Update.
	/// </summary>
	private const int AIDLE = 0;
	private const int ARUN = 1;
	private const int AWALK = 2;
	private const int AATTACK = 7;
	
	/// <summary>
	/// Kind codes set in Awake; ChangeState has no clips for RAT, ALCATRAZ, MAGPIE or RAVEN, so
	/// those only change state.
	/// </summary>
	private const int RAT = 1;
	private const int RABBIT = 2;
	private const int ALCATRAZ = 3;
	private const int STAG = 4;
	private const int MAGPIE = 5;
	private const int RAVEN = 6;
	private const int FOX = 7;
	private const int BOAR = 8;
	private const int WOLF = 9;
	private const int BEAR = 10;
	
	/// <summary>
	/// Squared horizontal despawn distance, 120 units; food uses 14400/1.6 = 9000, about 94.9 units
	/// of 3D distance.
	/// </summary>
	private const int DISTTODESTROYSQR = 14400;
	/// <summary>
	/// Seconds a dead bot stays before being destroyed; a DeadForAnimal trigger lowers it to 3.
	/// </summary>
	private const float DEADTIMER = 30f;
	
	public int botType;
	
	/// <summary>
	/// Entered as plain distances and squared in Awake to compare with sqrMagnitude, e.g. 10
	/// becomes 100.
	/// </summary>
	public float distToFollow;
	public float distToAttack;
	public float speedAnimal;
	
	public float healthCurrent;
	public float healthMax;
	
	public bool agressive;
	
	public int state;
	
	public GameObject head;
	
	
	private float runSpeed;
	private float turnSpeed;
	
	private bool isded;
	
	private Animation anim;
	
	private bool rt;
	
	private GameManager gm;
	
	private Vector3 tv;
	
	/// <summary>
	/// Last facing rotation, reused to flip the bot by 180 degrees.
	/// </summary>
	private Quaternion tq;
	
	private bool fly;
	
	/// <summary>
	/// Reverses movement along forward; chasing also turns the bot 180 degrees so it still closes
	/// in.
	/// </summary>
	public bool moveback;
	
	private float sqrDistToPlayer;
	private float sqrDistToPlayerXZ;
	
	/// <summary>
	/// When true, the bot is never despawned for distance.
	/// </summary>
	public bool iNeed;
	
	private Transform trPlayer;
	private Transform trThis;
	
	private PlayerController plc;
	
	private int tmp_s;
	/// <summary>
	/// Countdown between bite checks, reset to 1.5 seconds.
	/// </summary>
	private float timeAttack;
	
	private float dedtimer;
	
	// Use this for initialization
	void Awake () {
		// Needs an object named GameManager carrying both GameManager and PlayerController.
		gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
		trPlayer = gm.PL.transform;
		trThis = transform;
		plc = GameObject.Find ("GameManager").GetComponent<PlayerController> ();
		dedtimer = DEADTIMER;
		healthCurrent = healthMax;
		// Awake runs once per instance, so re-enabling never squares these again.
		distToFollow *= distToFollow;
		distToAttack *= distToAttack;
		
		// Unity appends "(Clone)" to instantiated copies; any other name leaves botType at 0 and
		// no kind branch matches.
		if(name == "BotRat" || name == "BotRat(Clone)"){
			botType = RAT;
		}else if(name == "BotRabbit" || name == "BotRabbit(Clone)"){
			botType = RABBIT;
		}else if(name == "BotAlcatraz" || name == "BotAlcatraz(Clone)"){
			botType = ALCATRAZ;
		}else if(name == "BotStag" || name == "BotStag(Clone)"){
			botType = STAG;
		}else if(name == "BotRaven" || name == "BotRaven(Clone)"){
			botType = RAVEN;
		}else if(name == "BotMagpie" || name == "BotMagpie(Clone)"){
			botType = MAGPIE;
		}else if(name == "BotFox" || name == "BotFox(Clone)"){
			botType = FOX;
		}else if(name == "BotBoar" || name == "BotBoar(Clone)"){
			botType = BOAR;
		}else if(name == "BotBear" || name == "BotBear(Clone)"){
			botType = BEAR;
		}else if(name == "BotWolf" || name == "BotWolf(Clone)"){
			botType = WOLF;
		}
		
		anim = GetComponent <Animation>();
		
		if(botType == STAG ){
			anim.Play("walk");
		}else if(botType == RABBIT ){
			anim.Play("run");
		}else if(botType == FOX ){
			anim.Play("run");
		}else if(botType == BOAR){
			anim.Play("walk");
		}else if(botType == WOLF){
			anim.Play("walk");
		}else if(botType == BEAR){
			anim.Play("bear_Walk");
		}
	}
	
	void OnEnable(){
		// Each activation resets to walking; Awake has already run, so anim is set.
		state = AWALK;
		if(botType == STAG ){
			anim.Play("walk");
		}else if(botType == RABBIT ){
			anim.Play("run");
		}else if(botType == FOX ){
			anim.Play("run");
		}else if(botType == BOAR){
			anim.Play("walk");
		}else if(botType == WOLF){
			anim.Play("walk");
		}else if(botType == BEAR){
			anim.Play("bear_Walk");
		}
	}
	
	void ChangeState(int a){
		state = a;
		if(state == AIDLE){
			if(botType == STAG ){
				anim.Play("idle1");
			}else if(botType == RABBIT ){
				anim.Play("idle1");
			}else if(botType == FOX ){
				anim.Play("idle1");
			}else if(botType == BOAR){
				anim.Play("idle");
			}else if(botType == WOLF){
				anim.Play("idleLookAround");
			}else if(botType == BEAR){
				anim.Play("idle4Legs");
			}
		}else if(state == ARUN){
			if(botType == STAG ){
				anim.Play("run");
			}else if(botType == RABBIT ){
				anim.Play("run");
			}else if(botType == FOX ){
				anim.Play("run");
			}else if(botType == BOAR){
				anim.Play("run");
			}else if(botType == WOLF){
				anim.Play("run");
			}else if(botType == BEAR){
				anim.Play("bear_Run");
			}
		}else if(state == AWALK){
			if(botType == STAG ){
				anim.Play("walk");
			}else if(botType == RABBIT ){
				anim.Play("hop");
			}else if(botType == FOX ){
				anim.Play("walk");
			}else if(botType == BOAR){
				anim.Play("walk");
			}else if(botType == WOLF){
				anim.Play("walk");
			}else if(botType == BEAR){
				anim.Play("bear_Walk");
			}
		}else if(state == AATTACK){
			if(botType == STAG ){
				anim.Play("hornAttack2");
			}else if(botType == RABBIT ){
				anim.Play("hop");
			}else if(botType == FOX ){
				anim.Play("bite");
			}else if(botType == BOAR){
				anim.Play("attack1");
			}else if(botType == WOLF){
				anim.Play("standBite");
			}else if(botType == BEAR){
				anim.Play("4LegsBiteAttack");
			}
		}
	}


	// Update is called once per frame
	void Update () {
		// Outside the Play state everything stops, including the death countdown.
		if(gm.gameState == GameManager.GameState.Play){
			if(!isded){
				
				if(healthCurrent > 0){
					// Any damage makes the bot aggressive; it stays so until a border trigger
					// raises healthMax to the current health.
					if(healthCurrent < healthMax){
						agressive = true;
					}
					
					// Running moves 5 × runSpeed units per second and walking 3 ×, e.g. runSpeed 2
					// gives 10 and 6.
					if(state == ARUN){
						transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y + turnSpeed*Time.deltaTime,0);
						if(!moveback){
							transform.position += transform.forward * runSpeed*5*Time.deltaTime;
						}else{
							transform.position -= transform.forward * runSpeed*5*Time.deltaTime;
						}
					}else if(state == AWALK){
						transform.rotation = Quaternion.Euler(0,transform.rotation.eulerAngles.y + turnSpeed*Time.deltaTime,0);
						if(!moveback){
							transform.position += transform.forward * runSpeed*3*Time.deltaTime;
						}else{
							transform.position -= transform.forward * runSpeed*3*Time.deltaTime;
						}
					}
					// Every 12th frame, Random.Range(1,80) yields 1 to 79; 1 switches to run, 2 to
					// walk, each about a 1-in-79 chance.
					if(Time.frameCount % 12 == 0){
						tmp_s = Random.Range(1,80);
						if(tmp_s == 1){
							ChangeState(ARUN);
						}else if(tmp_s == 2){
							ChangeState(AWALK);
						}
					}
					
					if(gameObject.CompareTag("Animal")){
						
						// Chase and attack use full 3D distance; despawn ignores height.
						sqrDistToPlayer = (trThis.position - trPlayer.position).sqrMagnitude;
						
						sqrDistToPlayerXZ = (new Vector3(trThis.position.x,0,trThis.position.z) - new Vector3(trPlayer.position.x,0,trPlayer.position.z)).sqrMagnitude;
						
						if(sqrDistToPlayerXZ > DISTTODESTROYSQR && !iNeed){
							Destroy(gameObject);
						}
						
						if(sqrDistToPlayer < distToFollow){
							// No chase unless the vertical gap is under 1.6 units.
							if(Mathf.Abs(trThis.position.y - trPlayer.position.y) < 1.6f){
								
								if(agressive){
									runSpeed = speedAnimal;
									
									// LookRotation is flattened to yaw so the bot never pitches.
									transform.rotation = Quaternion.Euler(0,tq.eulerAngles.y,0);
									transform.rotation = Quaternion.LookRotation(gm.PL.transform.position - transform.position, Vector3.up);
									
									tq = transform.rotation;
									
									if(!moveback){
										transform.rotation = Quaternion.Euler(0,tq.eulerAngles.y,0);
									}else{
										transform.rotation = Quaternion.Euler(0,tq.eulerAngles.y+180,0);
									}
									
									// 0.75 of the squared range is about 0.87 of the attack
									// distance.
									if(sqrDistToPlayer < distToAttack*0.75f){
										ChangeState(AATTACK);
									}
									
									// One bite check every 1.5 s, measured from the head object
									// rather than the body.
									if(timeAttack <= 0){
										tmp_s = 0;
										
										if(tmp_s == 0){
											if((head.transform.position - trPlayer.position).sqrMagnitude < distToAttack){
												// Each bite takes 3 health and flashes a FadeRed on
												// the object named FadeRed.
												plc.healthCurrent -= 3;
												GameObject.Find("FadeRed").GetComponent<FadeRed>().StartFade();
												if(botType == ALCATRAZ){
												}else if(botType == STAG){
													plc.SoundPlay("soundSnakeAttack");
												}else if(botType == MAGPIE){
													plc.SoundPlay("soundBird2");
												}else if(botType == RAVEN){
													plc.SoundPlay("soundBirdRavenOk");
												}else if(botType == FOX){
													plc.SoundPlay("soundFoxAttack");
												}else if(botType == BOAR){
													plc.SoundPlay("soundBoarAttack");
												}else if(botType == WOLF){
													plc.SoundPlay("soundWolfAttack");
												}else if(botType == BEAR){
													Debug.Log("enterSOUND");
													plc.SoundPlay("soundBearAttack");
												}
												ChangeState(AATTACK);
											}
										}
										
										// Beyond twice the squared range, about 1.41 × the
										// distance, the bot switches to running.
										if(sqrDistToPlayer > distToAttack*2){
											ChangeState(ARUN);
										}
										
										timeAttack = 1.5f;
									}else{
										timeAttack -= Time.deltaTime;
									}
									
									// Close to the player it slows to a quarter of its speed.
									if(sqrDistToPlayer < distToAttack*0.75f){
										runSpeed = speedAnimal/4;
									}else{
										runSpeed = speedAnimal;
									}
									
								}else{
									runSpeed = speedAnimal;
									
								}
							}else{
								runSpeed = speedAnimal;
								
							}
						}else{
							
								runSpeed = speedAnimal;
							
							
						}
					}else if(gameObject.CompareTag("food")){
						// Food despawns by full 3D distance at a smaller radius.
						sqrDistToPlayer = (trThis.position - trPlayer.position).sqrMagnitude;
						
						if(sqrDistToPlayer > DISTTODESTROYSQR/1.6f && !iNeed){
							Destroy(gameObject);
						}
						
						runSpeed = speedAnimal;
						
					}
				}else{
					// Objects tagged Comp never die here and stay in this branch every frame.
					if(gameObject.CompareTag("Comp")){
						/////Component	
					}else{
						// Setting isded first grants rewards only once; later frames run the
						// countdown. Bear gives the most, 100 XP.
						isded = true;
						if(botType == FOX){
							plc.currentFox++;
							gm.playerInfo.XP +=35;
							gm.playerInfo.xpCurrency +=35;
							anim.Play("death");
							plc.SoundPlay("soundFoxDie");
						}else if(botType == BOAR){
							gm.playerInfo.XP +=45;
							gm.playerInfo.xpCurrency +=45;
							anim.Play("death");
							plc.SoundPlay("soundBoarDie");
						}else if(botType == STAG){
							plc.currentStag++;
							gm.playerInfo.XP +=40;
							gm.playerInfo.xpCurrency +=40;
							anim.Play("death");
							plc.SoundPlay("soundSnakeDie");
						}else if(botType == WOLF){
							plc.currentWofs++;
							gm.playerInfo.XP +=50;
							gm.playerInfo.xpCurrency +=50;
							anim.Play("death");
							plc.SoundPlay("soundWolfDie");
						}else if(botType == BEAR){
							plc.currentBear++;
							gm.playerInfo.XP +=100;
							gm.playerInfo.xpCurrency +=100;
							anim.Play("4LegsDeath");
							plc.SoundPlay("soundBearDie");
						}
						
						// The kill counter rises for every kind, even those with no reward branch.
						plc.gameObject.GetComponent<MissionManager>().killCurrent++;
					}
				}
			}else{
				dedtimer -= Time.deltaTime;
				if(dedtimer < 0){
					Destroy(gameObject);
				}
			}
		}
	}
	/// <summary>
	/// Border contact turns the bot around; setting healthMax to current health ends aggression
	/// until new damage.
	/// </summary>
	void OnTriggerEnter(Collider col) {
		if(!gameObject.CompareTag("food")){
			if(col.gameObject.CompareTag("BotBorder")){
				tq = transform.rotation;
				transform.rotation = Quaternion.Euler(0,tq.eulerAngles.y+180,0);
				healthMax = healthCurrent;
				agressive = false;
			}
		}
		// Hitting this trigger skips the reward branch entirely and removes the bot after 3
		// seconds.
		if (col.gameObject.CompareTag("DeadForAnimal"))
		{
			isded = true;
			dedtimer = 3;
		}
	}

}
