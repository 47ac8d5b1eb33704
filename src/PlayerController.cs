/*
 * Runs a single player character. Update drains food and water, handles level-ups, eating and
 * death checks, and picks animations, but only while the game state is Play; FixedUpdate turns and
 * moves the player from the joystick vector held by GameManager. The attack, spell and eating
 * methods set the timers eatf, attackf, attackfBack and attackfull, and AnimUpdate counts them
 * down; while one is nonzero, movement and most other actions are blocked. Hits and feeding act on
 * whatever the trigger objects PTC (front) and PTCBack (back) currently hold. The numeric
 * animstate is written by actions and movement and read by AnimUpdate to choose a clip. gm, anim
 * and rbpl are looked up in Awake, so the other methods rely on it having run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;
using System.Collections;

public class PlayerController : MonoBehaviour {
	static PlayerController _instance;
	/// <summary>
	/// Lazy singleton: returns the cached instance, else the first PlayerController in the scene,
	/// else a new GameObject given one.
	/// </summary>
	public static PlayerController Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<PlayerController>();
				if (_instance == null) {
					var go = new GameObject("PlayerController");
					_instance = go.AddComponent<PlayerController>();
				}
			}
			return _instance;
		}
	}

	/// <summary>
	/// Set when Update first handles a death so gm.Lose is called once; the respawn coroutine
	/// clears it at its end.
	/// </summary>
	bool oneDeath;
	public GameObject player;
	public GameObject textLoading;
	public float runSpeed;
	public float runSpeed_multiplier = 1f;
	public float speedFocus;
	public float turnSpeed;
	public float attackSpeed; // Attack Speed
	public Transform trForward;
	public Transform trCenter;
	public float speedTimer;
	public GameObject textDeath;
	public int healthMax;
	public int healthCurrent;

	public int energyMax;
	public int energyCurrent;

	public int foodMax; // Food
	public int foodCurrent;

	public int waterMax;
	public int waterCurrent;

	public float currentFat;
	public float maxFat = 100.0f;
	public int scoresToNewLife;
	/// <summary>
	/// Last health value seen, so the low-health indicator flashes again only when health drops
	/// further while at or below 25%.
	/// </summary>
	int hpCheck;
	public int Damage;
	public float dmg_multiplier = 1f;
	/// <summary>
	/// Damage captured in Start; PlayerAngry doubles Damage from it, and Update restores Damage to
	/// it when speedTimer runs out.
	/// </summary>
	public int defaultDamage;
	public Image barHealth;
	public Image barEnergy;
	public Image barFood;
	public Image barWater;
	public Image barFat;
	public Image barYear;
	SP_upgradeMenu SP; // Skills
	public Text counterLEVEL;
	public PlayerTriggerCollider PTC; // Collider inside object
	public PlayerTriggerCollider PTCBack; // Collider inside object Back
	public GameObject btnFood;
	public Animation anim;
	public int animstate; // Animations
	public Text TEXTMISS;
	public Text TEXTINFO;
	Vector3 trforlocalscale;
	GameManager gm;
	float maxspeed;
	float eattimer;
	float eatf;
	float attacktimer;
	float attackf;
	float attackfBack;
	float attackfull;
	float tenergy;
	bool swimbool;
	float t;
	float trft;
	float oot;
	float jumpf;
	public float jumptimer;
	public bool inair;
	public Transform trJump;
	public float jumpSpeed;
	public fadeStats inHp;
	public fadeStats ibEn;
	public fadeStats inFd;
	public fadeStats inWt;
	public GameObject[] animals;
	public Button btnHeal;
	public Button btnSwipe;
	public Button btnBeckAttack;
	/// <summary>
	/// Counts eat presses on the current target; food1 is eaten only once this reaches 2, and any
	/// completed eat or sip resets it.
	/// </summary>
	public int i;
	public Transform stPos;
	public GBNHZshow lanridor;
	public int currentWofs;
	public int currentEat;
	public int currentLevel;
	public int currentHair;
	public int currentBear;
	public int currentColor;
	public int currentHorse;
	public int currentChild;
	public int currentFox;
	public int currentStag;
	public int CurrentEat;
	Vector3 vel;
	bool isJump;
	public float timeLeftt;

	/// <summary>
	/// Full span for the year bar, which is filled by the ratio timeLeftt / timeLeft.
	/// </summary>
	public float timeLeft = 20f;
	public int currentYear;

	public string[] stayAnims;

	public GameObject FadeDeath;
	public Image FaderImage;
	float alpha;
	float times;
	bool bload;
	/// <summary>
	/// Seconds spent moving; each time it passes 1 it resets and grants 5 XP.
	/// </summary>
	float XPforRun;
	int txt;
	bool ColliderCheck;
	bool EatfCheck;
	bool DestroyCheck;
	public float LoadTime = 1;
	Rigidbody rbpl;

	

	
	/// <summary>
	/// Finds a scene object by name and plays its AudioSource, so every name passed must match an
	/// object that has one.
	/// </summary>
	public void SoundPlay(string s) {
		GameObject.Find(s).GetComponent<AudioSource>().Play();
	}

	public int GetPLEVEL() {
		return gm.playerInfo.PLEVEL;
	}

	public void SetPLEVEL(int x) {
		gm.playerInfo.PLEVEL = x;
	}

	/// <summary>
	/// Costs 80 energy and 30 water and restores healthMax / 2 using integer division; with
	/// healthMax 100 and health 70 it reaches 120, then is clamped to 100.
	/// </summary>
	public void SpellHeal() {
		if( energyCurrent >= 80 && waterCurrent >= 30 ) {
			healthCurrent += healthMax / 2;
			energyCurrent -= 80;
			waterCurrent -= 30;
			
			if( energyCurrent < 0 ) {
				energyCurrent = 0;
			}

			if( healthCurrent > healthMax ) {
				healthCurrent = healthMax;
			}

		}
	}

	/// <summary>
	/// Back attack: it needs every action timer idle, does double damage scaled by dmg_multiplier
	/// to the object behind, and keeps animstate 6 until AnimUpdate runs attackfBack down.
	/// </summary>
	public void SpellBeckAttack() {
		if( eatf == 0 && attackf == 0 && attackfull == 0 && energyCurrent >= 25 && waterCurrent >= 15 ) {
			SoundPlay("soundPlayerAttack");
			energyCurrent -= 25;
			waterCurrent -= 15;
			
			if( energyCurrent < 0 ) {
				energyCurrent = 0;
			}

			attackfBack = attacktimer;

			// attackfBack was just set to attacktimer, so this holds whenever attacktimer exceeds
			// 0.2 (0.8 after Awake).
			if( attackfBack > 0.2 ) {
				if( PTCBack.coltag == "Animal" ) {
					if( PTCBack.colobj != null )
						PTCBack.colobj.GetComponent<BotController>().healthCurrent -= ( Damage * 2 ) * dmg_multiplier;

					SoundPlay("soundPunch");
				}
			}

			animstate = 6;
		}
	}

	/// <summary>
	/// Front swipe for 45 energy and 40 water: double damage, then a lunge by setting velocity
	/// along forward; unlike the back attack it does not check attackfull.
	/// </summary>
	public void SpellSwipe() {
		if( energyCurrent >= 45 && waterCurrent >= 40 && eatf == 0 && attackf == 0 ) {
			waterCurrent -= 40;
			SoundPlay("soundPlayerAttack");
			energyCurrent -= 45;

			if( energyCurrent < 0 ) {
				energyCurrent = 0;
			}

			attackf = attacktimer;

			if( attackf > .2 ) {
				if( PTC.coltag == "Animal" ) {
					if( PTC.colobj != null )  {
						PTC.colobj.GetComponent<BotController>().healthCurrent -= ( Damage * 2 ) * dmg_multiplier;
					}

					SoundPlay("soundPunch");
				}
			}

			animstate = 4;
			player.GetComponent<Rigidbody>().velocity = player.transform.forward * attackSpeed;
		}
	}

	/// <summary>
	/// Near-zero vertical stick picks idle for small sideways input (under 0.6) or state 5 for
	/// larger; the yaw applies on every call, at JoyPos.x * turnSpeed * 2 degrees per physics step.
	/// </summary>
	public void RotatePlayer() {
		if( eatf == 0 && attackf == 0 ) {
			if( Mathf.Abs(gm.JoyPos.y) < 0.1f ) {
				if( Mathf.Abs(gm.JoyPos.x) < 0.6f ) {						
					animstate = 0;
				}
				else {
					animstate = 5;
				}
			}	
			
		}

		player.transform.Rotate(new Vector3(0, gm.JoyPos.x * turnSpeed * 2, 0));
	}

	/// <summary>
	/// Start runs after Awake, so Damage here is still its inspector value.
	/// </summary>
	void Start(){
		
		defaultDamage = Damage;
		timeLeftt = timeLeft;
	}

	public void AnimalEvents() {
		if( ( PTC.coltag == "food" || PTC.coltag == "water" || PTC.coltag == "food1" ) && PTC.colobj != null ) {
			btnFood.SetActive(true);
			ColliderCheck = true;
			
			// PlayerFood sets eatf to 2 and AnimUpdate lowers it by 16 per second, so it stays
			// above 0.2 for about the first 0.11 s after a press; each frame in that span can run
			// this branch.
			if( eatf > .2f ) {
				EatfCheck = true;
				if( PTC.coltag == "food" ) {
					// Plain food is eaten on the first press; clearing eatf and the trigger record
					// stops it being eaten twice.
					DestroyCheck = true;
					currentEat++;
					foodCurrent += 10;
					healthCurrent += 10;
					energyCurrent += 3;
					gm.playerInfo.XP += 20;
					Destroy(PTC.colobj);
					SoundPlay("soundEat");
					eatf = 0;
					PTC.colobj = null;
					PTC.coltag = null;
					i = 0;
				}
				else if( PTC.coltag == "food1" ) {
					if( i >= 2 ) {
						DestroyCheck = true;
						currentEat++;
						foodCurrent += 10;
						healthCurrent += 10;
						energyCurrent += 3;
						gm.playerInfo.XP += 20;
						Destroy(PTC.colobj);
						SoundPlay("soundEat");
						eatf = 0;
						PTC.colobj = null;
						PTC.coltag = null;
						i = 0;
					}
				}
				else if( PTC.coltag == "water" ) {
					// A sip adds 5 water every frame of the window without clearing eatf, so one
					// press can give several sips; once water is full the target is dropped.
					if( waterCurrent < waterMax ) {
						waterCurrent += 5;
						healthCurrent += 1;
						energyCurrent += 1;
						i = 0;
						SoundPlay("soundWater");
					}
					else {
						eatf = 0;
						i = 0;
						PTC.colobj = null;
						PTC.coltag = null;
					}
				}

				// Hidden after any feeding frame; the outer branch shows it again next frame while
				// a target is still held.
				btnFood.SetActive(false);
				PTC.GetComponent<BoxCollider>().enabled = true;
			}
		}
		else {
			PTC.GetComponent<BoxCollider>().enabled = true;
			btnFood.SetActive(false);
		}
	}

	/// <summary>
	/// Attack timers fall in seconds and eatf 16 times faster. attackf and attackfBack force states
	/// 4 and 6 while running, and the back check comes second so it wins when both run. A jump then
	/// forces 7 before the clip is chosen.
	/// </summary>
	public void AnimUpdate() {

		eatf -= Time.deltaTime * 16;
		if( eatf < 0 ) {
			eatf = 0;
		}

		attackf -= Time.deltaTime;

		if( attackf < 0 )
			attackf = 0;
		else {
			animstate = 4;
		}

		attackfBack -= Time.deltaTime;

		if( attackfBack < 0 )
			attackfBack = 0;
		else {
			animstate = 6;
		}

		attackfull -= Time.deltaTime;

		if( attackfull < 0 )
			attackfull = 0;

		// Clip speed is reset each frame so the faster run and bite speeds set below do not carry
		// into other states.
		foreach( AnimationState q in anim ) {
			q.speed = 1;
		}

		if( isJump ) {
			jumpf -= Time.deltaTime;

			animstate = 7;

			if( jumpf < 0 ) {
				jumpf = 0;
				isJump = false;
			}
		}

		if( healthCurrent > 0 ) {
			if( animstate == 0 ) {
				// Only idle1 and idle2 are checked, so another random stayAnims entry is
				// cross-faded whenever neither of those two is playing.
				if( !anim.IsPlaying("idle1") && !anim.IsPlaying("idle2") ) {
					anim.CrossFade(stayAnims[Random.Range(0, stayAnims.Length)]);
				}
			}
			else if( animstate == 1 ) {
				anim.CrossFade("run");
				foreach( AnimationState q in anim ) {
					q.speed = 1.3f;
				}
			}
			else if( animstate == 2 ) {
				anim.CrossFade("walk");
			}
			else if( animstate == 3 ) {
				foreach( AnimationState q in anim ) {
					q.speed = 2.5f;
				}
				anim.CrossFade("bite");
			}
			else if( animstate == 10 ) {
				anim.CrossFade("NONE");
			}
			else if( animstate == 4 ) {
				foreach( AnimationState q in anim ) {
					q.speed = 1;
				}
				anim.CrossFade("getHit");
			}
			else if( animstate == 20 ) {
				foreach( AnimationState q in anim ) {
					q.speed = 1;
				}
				anim.CrossFade("getHit");
			}
			else if( animstate == 5 ) {
				anim.Play("walk");
			}
			else if( animstate == 6 ) {
				anim.CrossFade("getHit");
			}
			else if( animstate == 7 ) {
				anim.Play("idle1");
			}
		}
		else {
			// Once health is zero, only state 12, set by Update on death, plays anything.
			if( animstate == 12 ) {
				anim.Play("death");
			}
		}
	}
	
	public void UpdateStatsNow() {
		UpdateStats();
	}
	
	/// <summary>
	/// Basic attack for 5 energy: single damage scaled by dmg_multiplier, then a lunge. attackf =
	/// 0.8 blocks movement and further attacks until it runs out.
	/// </summary>
	public void PlayerAttack() {
		if( eatf == 0 && attackf == 0 ) {
			SoundPlay("soundPlayerAttack");
			energyCurrent -= 5;

			if( energyCurrent < 0 ) {
				energyCurrent = 0;
			}

			attackf = attacktimer;

			if( attackf > .2 ) {
				if( PTC.coltag == "Animal" ) {
					if( PTC.colobj != null ) {
						PTC.colobj.GetComponent<BotController>().healthCurrent -= Damage * dmg_multiplier;
					}

					SoundPlay("soundPunch");
				}
			}

			animstate = 4;
			player.GetComponent<Rigidbody>().velocity = player.transform.forward * attackSpeed;
		}
	}

	/// <summary>
	/// Gated by attackfull instead of attackf, so it can run while a basic attack's timer is
	/// active; double damage, state 20.
	/// </summary>
	public void PlayerFullAttack() {
		if( eatf == 0 && attackfull == 0 ) {
			SoundPlay("soundPlayerAttack");
			energyCurrent -= 5;

			if( energyCurrent < 0 ) {
				energyCurrent = 0;
			}

			attackfull = attacktimer;

			if( attackfull > .5 ) {
				if( PTC.coltag == "Animal" ) {
					if( PTC.colobj != null ) {
						PTC.colobj.GetComponent<BotController>().healthCurrent -= (2 * Damage) * dmg_multiplier;
					}

					SoundPlay("soundPunch");
				}
			}

			animstate = 20;
			player.GetComponent<Rigidbody>().velocity = player.transform.forward * attackSpeed;
		}
	}



	/// <summary>
	/// Needs 10 health and costs 5. Damage is set to twice defaultDamage for the 5 s of speedTimer,
	/// so repeated use refreshes the time without stacking.
	/// </summary>
	public void PlayerAngry() {
		if( healthCurrent >= 10 ) {
			SoundPlay("soundAngry");

			healthCurrent -= 5;
			Damage = defaultDamage * 2;
			speedTimer = 5f;
		}
	}

	/// <summary>
	/// Works only while the eat button is shown. It starts the eat window that AnimalEvents acts on
	/// and counts the press toward food1's two-press rule.
	/// </summary>
	public void PlayerFood() {
		if( btnFood.activeSelf && eatf == 0 && attackf == 0 ) {
			animstate = 3;
			eatf = eattimer;

			currentEat++;

			i++;
		}
	}

	/// <summary>
	/// Called from FixedUpdate. A stick y over 0.8 runs at 1.5 × runSpeed; y between 0 and 0.8
	/// walks at runSpeed / 1.5; negative y backs up at a third, since y's sign reverses the step; y
	/// exactly 0.8 adds nothing.
	/// </summary>
	public void MovePlayer() {
		if( eatf == 0 && attackf == 0 && attackfull == 0 ) {
			vel = Vector3.zero;

			player.GetComponent<Rigidbody>().useGravity = true;

			if( gm.JoyPos.y > .8f ) {				
				animstate = 1;

				// Example: runSpeed 10, y 1, speedFocus 1 and a fixed step of 0.02 s give 10 × 1.5
				// × 0.02 = 0.3 units per step.
				vel += transform.forward * runSpeed * 3f / 2f * Time.fixedDeltaTime * gm.JoyPos.y * speedFocus;
			}
				else if(gm.JoyPos.y < .8f && gm.JoyPos.y > 0f) {
				
				animstate = 2;

				vel += transform.forward * runSpeed * Time.fixedDeltaTime * gm.JoyPos.y * speedFocus / 1.5f;
			}
				else if(gm.JoyPos.y < 0f) {
				
				animstate = 5;

				vel += transform.forward * runSpeed * Time.fixedDeltaTime * gm.JoyPos.y / 3f * speedFocus;

			}

			if(vel != Vector3.zero) {
				// Inside the FixedUpdate path Time.deltaTime returns the fixed step, so this
				// counts real moving time.
				XPforRun += Time.deltaTime;
			}

			if(XPforRun > 1f) {
				XPforRun = 0;
				gm.playerInfo.XP += 5;
			}

			player.transform.Translate(vel);

		}
	}

	/// <summary>
	/// Places the player at stPos, caches components, and fills every stat to max after
	/// gm.LoadPlayerData.
	/// </summary>
	void Awake() {
		player.transform.position = stPos.position;
		player.transform.rotation = stPos.rotation;
		jumptimer = .8f;
		maxspeed = runSpeed;
		trforlocalscale = trForward.localScale;

		animals = GameObject.FindGameObjectsWithTag("Animal");
		player.GetComponent<Rigidbody>().useGravity = true;

		gm = GetComponent<GameManager>();
		anim = GameObject.Find("Fox").GetComponent<Animation>();
		rbpl = player.GetComponent<Rigidbody>();
		animstate = 0;
		eattimer = 2.0f;
		attacktimer = .8f;
		gm.LoadPlayerData();
		healthCurrent = healthMax;
		energyCurrent = energyMax;
		foodCurrent = foodMax;
		waterCurrent = waterMax;
		

		if( gm.playerInfo.PLEVEL <= 1 ) {
			gm.playerInfo.PLEVEL = 1;
		}

		// Health was just set to healthMax, so this runs only when healthMax is zero or less.
		if( healthCurrent <= 0 ) {
			healthCurrent = healthMax;
			energyCurrent = gm.playerInfo.PENERGY;
			foodCurrent = foodMax;

			if( gm.playerInfo.PLEVEL <= 1 ) {
				gm.playerInfo.PLEVEL = 1;
			}
		}
	}

	/// <summary>
	/// Runs each physics step. runSpeed is rebuilt from base speed plus an integer energy percent ×
	/// runSpeed_multiplier / 20; at 50 of 100 energy with multiplier 1 that adds 2.5, and full
	/// energy adds 5.
	/// </summary>
	void UpdateMovement() {
		//input and calculations

		runSpeed = ((energyCurrent * 100 / energyMax) * (runSpeed_multiplier / 20.0F)) + maxspeed;

		if( gm.JoyPos.x < 0 ) {
			RotatePlayer();
		}
		else if( gm.JoyPos.x > 0 ) {
			RotatePlayer();
		}

		// The joystick background is invisible while the stick is centred and faint otherwise.
		if(gm.JoyPos.x == 0 && gm.JoyPos.y == 0) {
			GameObject.Find("SingleJoyBack").GetComponent<GUITexture>().color = new Color(1, 1, 1, 0);
		}
		else {
			GameObject.Find("SingleJoyBack").GetComponent<GUITexture>().color = new Color(1,1,1,.1f);
		}

		MovePlayer();

		if( gm.JoyPos.y == 0 && gm.JoyPos.x == 0 && eatf == 0 ) {
			// idle animation
			animstate = 0;
		}

		// At rest, energy gains 2 every 0.15 s; pushing forward past 0.5 drains 1 per second.
		// Other input leaves tenergy growing, so the next rest tick fires at once.
		tenergy += Time.deltaTime;

		if( gm.JoyPos.y == 0 && gm.JoyPos.x == 0 ) {
			if( tenergy > .15f ) {
				tenergy = 0;
				energyCurrent += 2;

				if( energyCurrent >= energyMax ) {
					energyCurrent = energyMax;
				}
			}
		}
		else {
			if( gm.JoyPos.y > .5f ) {
				if( tenergy > 1 ) {
					tenergy = 0;

					energyCurrent--;

					if( energyCurrent <= 0 ) {
						energyCurrent = 0;
					}
				}
			}
		}
	}

	void UpdateDebug() {
	}

	/// <summary>
	/// Flattens trForward's z scale to 0.01 for one frame each second, then restores it the next
	/// frame.
	/// </summary>
	void UpdateStats() {
		trForward.localScale = trforlocalscale;
		trft += Time.deltaTime;

		if( trft > 1 ) {
			trft = 0;
			trForward.localScale = new Vector3(trforlocalscale.x, trforlocalscale.y, 0.01f);
		}

		// Levelling needs XP above 250 + 250 × level, over 500 at level 1; XP resets to 0, so any
		// surplus is lost.
		if( gm.playerInfo.XP > (250 + (gm.playerInfo.PLEVEL * 250)) ) {
			SoundPlay("soundLvl");
			PlayerPrefs.SetInt("AvailableSkillPoints", PlayerPrefs.GetInt("AvailableSkillPoints") + 1);

			gm.playerInfo.PLEVEL++;

			FindObjectOfType<LANRIDORFlurry>().pSetEventKeyVal("Player reached level ", gm.playerInfo.PLEVEL.ToString());
			currentLevel++;
			gm.playerInfo.XP = 0;
		}

		t += Time.deltaTime;

		// Every 4 s food drops 2 and water drops 1; each that is empty costs 1 health and triggers
		// the red fade.
		if( t > 4 ) {
			t = 0;
			foodCurrent -= 2;

			if( foodCurrent <= 0 ) {
				healthCurrent -= 1;
				inFd.sas = 3;
				GameObject.Find("FadeRed").GetComponent<FadeRed>().StartFade();
				foodCurrent = 0;
			}

			waterCurrent -= 1;

			if( waterCurrent <= 0 ) {
				healthCurrent -= 1;
				inWt.sas = 3;
				GameObject.Find("FadeRed").GetComponent<FadeRed>().StartFade();
				waterCurrent = 0;
			}
		}

		counterLEVEL.text = gm.playerInfo.PLEVEL.ToString();

		
	}

	/// <summary>
	/// Spends scoresToNewLife xpCurrency to respawn; with too little currency nothing happens.
	/// </summary>
	public void NewLife() {
		if (GameManager.Instance.playerInfo.xpCurrency >= scoresToNewLife) {
			GameManager.Instance.playerInfo.xpCurrency -= scoresToNewLife;
			GameManager.Instance.ChangeState("Play");
			StartCoroutine (death ());
		}
	}

	/// <summary>
	/// WaitForSeconds uses scaled time. Health is refilled about 0.6 s in, so Update's death check
	/// stops firing, but oneDeath is cleared only after the final 3.5 s wait.
	/// </summary>
	IEnumerator death () {
		yield return new WaitForSeconds (0.5f);
		SoundPlay ("soundRespawn");
		FadeDeath.GetComponent<FadeRed>().StartFade();
		yield return new WaitForSeconds(0.1f);
		player.transform.position = stPos.position;
		player.transform.rotation = stPos.rotation;
		healthCurrent = healthMax;
		energyCurrent = energyMax;
		foodCurrent = foodMax;
		anim.enabled = true;
		GameManager.Instance.screenGame.SetActive(true);
		gm.screenLose.SetActive (false);
		GameManager.Instance.gameState = GameManager.GameState.Play;
		Time.timeScale = 1f;
		waterCurrent = waterMax;
		yield return new WaitForSeconds (3.5f);
		FadeDeath.GetComponent<Image> ().enabled = false;
		oneDeath = false;
		FindObjectOfType<LANRIDORFlurry>().pSetEventKeyVal("Player died at level", (currentLevel).ToString());
	}

	public void WINWIN() {
		SoundPlay("soundWin");
		GameObject.Find ("GameMenu").SetActive(false);
		gm.Win ();
	}

	/// <summary>
	/// In GameMode 0, a death resets health, food and energy to 25 and stops animation before
	/// gm.Lose; health stays above zero until damaged again.
	/// </summary>
	void UpdateMissionCheck() {
		switch( gm.playerInfo.GameMode ) {
		case 0:
			if( healthCurrent <= 0 ) {
				healthCurrent = 25;
				foodCurrent = 25;
				energyCurrent = 25;
				anim.enabled = false;
				SoundPlay("soundPlayerDamage");
				gm.Lose();
			}

			break;
		}
	}

	
	void Loading() {
		FaderImage.raycastTarget = true;
		times += 0.001f;
	}

	void Update() {
		// The percentage uses integer division: with healthMax 100, health 25 counts as low, and
		// each further drop below hpCheck flashes inHp.
		if( (healthCurrent * 100 / healthMax) <= 25 ) {
			if( hpCheck > healthCurrent ) {
				inHp.sas = 3;
				hpCheck = healthCurrent;
			}
		}
		else {
			hpCheck = healthCurrent;
		}
		
		if( healthCurrent <= 0 && !oneDeath ) {
			oneDeath = true;
			animstate = 12;
			gm.Lose();
		}

		if( speedTimer > 0f ) {
			speedTimer -= Time.deltaTime;
		}
		else {
			speedTimer = 0;
			Damage = defaultDamage;
		}

		// Bars are drawn before the clamps below, but Image.fillAmount is itself limited to 0..1,
		// so an over-max stat just shows a full bar.
		barHealth.fillAmount = (float)healthCurrent / (float)healthMax;
		barEnergy.fillAmount = (float)energyCurrent / (float)energyMax;
		barFood.fillAmount = (float)foodCurrent / (float)foodMax;
		barWater.fillAmount = (float)waterCurrent / (float)waterMax;
		barFat.fillAmount = currentFat / maxFat;
		barYear.fillAmount = timeLeftt / timeLeft;

		if( healthCurrent > healthMax ) {
			healthCurrent = healthMax;
		}

		if( energyCurrent > energyMax ) {
			energyCurrent = energyMax;
		}

		if( foodCurrent > foodMax ) {
			foodCurrent = foodMax;
		}

		if( waterCurrent > waterMax ) {
			waterCurrent = waterMax;
		}

		// Stat, animation, feeding and mission logic runs only in Play; bars and clamps update in
		// every state.
		if( gm.gameState == GameManager.GameState.Play ) {
			UpdateStats();
			AnimUpdate();
			AnimalEvents();
			UpdateMissionCheck();
			UpdateDebug();
		}

	}

	public void FixedUpdate() {

		if( gm.gameState == GameManager.GameState.Play ) {
			UpdateMovement();
		}
	}
}
