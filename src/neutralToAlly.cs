/*
 * Handles recruiting wild foxes, and breeding with recruited ones, when the player's trigger
 * touches them. Trigger enter stores the fox and shows a recruit or child button. That button
 * calls GetOverHere, which spends a counter in GameManager.playerInfo and either turns the stored
 * fox into an ally or spawns a child from the hChild template. Update runs a short timer that
 * keeps the player's SphereCollider off after each action, and it counts down times, which gates
 * the child button.
 */
using UnityEngine;
using System.Collections;

public class neutralToAlly : MonoBehaviour {
	public GameObject btnGetAlly, btnGetChild;
	GameObject ally, allyLover, misObj;
	float timer;
	bool isActiveAlly;
	public GameObject plGm, hChild;
	SP_upgradeMenu SP;
	public FadeRed fadeToSex;
	GameManager gm;
	public GameObject textLvl;
	public float times;
	public GameObject allyConvas;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// times only runs down after a recruit button has been shown once, and the child button
		// needs it at or below zero.
		if(isActiveAlly)
			times -= Time.deltaTime;
		// After an action, timer is set to 0.3, which keeps the trigger off for that long; turning
		// it back on lets contacts be detected afresh.
		if(timer > 0){
			timer -= Time.deltaTime;
			GetComponent<SphereCollider>().enabled = false;
		} else {
			if(!GetComponent<SphereCollider>().enabled)
				GetComponent<SphereCollider>().enabled = true;
		}
	}



	void OnTriggerEnter(Collider coll){
		 if(coll.CompareTag("neutral")){
			// allyAmount holds how many recruits remain. At zero, a message is set on textLvl and
			// allyConvas is instantiated instead.
			if(plGm.GetComponent<GameManager>().playerInfo.allyAmount >= 1){
				misObj = null;
				allyLover = null;
				ally = coll.gameObject;
				btnGetAlly.SetActive(true);
				isActiveAlly = true;
			} else {
				if(plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 5){
					textLvl.GetComponent<UnityEngine.UI.Text>().text = "Increase your herd points to recruit new fox";
				}
				if(plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 15 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >= 5){
					textLvl.GetComponent<UnityEngine.UI.Text>().text = "Increase your herd points to recruit new fox";
				}
				if(plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 25 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >= 15){
					textLvl.GetComponent<UnityEngine.UI.Text>().text = "Increase your herd points to recruit new fox";
				}
				if(plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 30 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >= 25){
					textLvl.GetComponent<UnityEngine.UI.Text>().text = "Increase your herd points to recruit new fox";
				}
				if(plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 35 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >= 30){
					textLvl.GetComponent<UnityEngine.UI.Text>().text = "Increase your herd points to recruit new fox";
				}
				if(plGm.GetComponent<GameManager>().playerInfo.PLEVEL < 50 && plGm.GetComponent<GameManager>().playerInfo.PLEVEL >= 35){
					textLvl.GetComponent<UnityEngine.UI.Text>().text = "Increase your herd points to recruit new fox";
				}
				Instantiate(allyConvas);
			}
		}
		 // Only allies that have not already produced a child can be offered for breeding.
		 if(coll.CompareTag("ally") && !coll.gameObject.GetComponent<allyScript>().iFuckedWithYou){
			allyLover = coll.gameObject;
			if(times <= 0)
				btnGetChild.SetActive(true);
		}
	}
	/// <summary>
	/// Leaving any neutral or ally fox clears every stored target and hides both buttons.
	/// </summary>
	void OnTriggerExit(Collider coll){
		if(coll.CompareTag("neutral")){
			ally = null;
			misObj = null;
			allyLover = null;
			btnGetAlly.SetActive(false);
			btnGetChild.SetActive(false);
		}



		if(coll.CompareTag("ally")){
			ally = null;
			misObj = null;
			allyLover = null;
			btnGetAlly.SetActive(false);
			btnGetChild.SetActive(false);
		}
	}

	public void GetOverHere() {
		// A stored wild fox takes priority over a breeding partner.
		if(ally != null){
			if(plGm.GetComponent<GameManager>().playerInfo.allyAmount >= 1){
				plGm.GetComponent<PlayerController>().currentHorse++;
				GetComponent<SphereCollider>().enabled = false;
				btnGetAlly.SetActive(false);
				btnGetChild.SetActive(false);
				timer = 0.3f;
				ally.GetComponent<SphereCollider>().enabled = true;
				// Retagging to "ally" makes allyScript follow the player and stops this trigger
				// from treating the fox as recruitable again.
				ally.tag = "ally";
				ally.GetComponent<allyScript>().isAlly = true;
				plGm.GetComponent<GameManager>().playerInfo.MyAlly++;
				plGm.GetComponent<GameManager>().playerInfo.allyAmount--;
				FindObjectOfType<LANRIDORFlurry>().pSetEventStr("Player and another fox are good friends now");
				// Each recruit also grants one child allowance, which the breeding branch spends.
				plGm.GetComponent<GameManager>().playerInfo.childAmount ++;
				Debug.Log("Child" + plGm.GetComponent<GameManager>().playerInfo.childAmount);
				ally = null;
			}
		} else if(allyLover != null){
			Debug.Log("####Chilllld  " + plGm.GetComponent<GameManager>().playerInfo.childAmount);

			if(!allyLover.GetComponent<allyScript>().iFuckedWithYou){
				Debug.Log("####Chilllld  " + plGm.GetComponent<GameManager>().playerInfo.childAmount);

				if(plGm.GetComponent<GameManager>().playerInfo.childAmount >= 1){
					plGm.GetComponent<PlayerController>().currentChild++;
					plGm.GetComponent<GameManager>().playerInfo.MyChildren++;

					// The fade image is shown, and the coroutine hides it again after 2 seconds.
					fadeToSex.GetComponent<UnityEngine.UI.Image>().enabled = true;
					StartCoroutine(fade());
					fadeToSex.StartFade();
					
					allyLover.GetComponent<allyScript>().iFuckedWithYou = true;
					// hChild is a template. It is set up as an allied child, copied by Instantiate
					// next to the partner offset 2 units on x and z, and then every change is
					// undone so the template stays neutral. Instantiate copies the current state,
					// so the setup must come before it and the reset after it.
					hChild.GetComponent<allyScript>().iAmYourChild = true;
					hChild.GetComponent<allyScript>().isAlly = true;

					GetComponent<SphereCollider>().enabled = false;
					btnGetAlly.SetActive(false);
					btnGetChild.SetActive(false);
					timer = 0.3f;
					hChild.GetComponent<SphereCollider>().enabled = true;
					hChild.GetComponent<CapsuleCollider>().radius = 1.4f;
					hChild.GetComponent<CapsuleCollider>().center = new Vector3(0,1.7f,0.27f);
					hChild.tag = "ally";
					Instantiate(hChild, new Vector3(allyLover.transform.position.x + 2, allyLover.transform.position.y, allyLover.transform.position.z + 2), allyLover.transform.rotation);
					hChild.GetComponent<allyScript>().iAmYourChild = false;
					hChild.GetComponent<SphereCollider>().enabled = false;
					hChild.GetComponent<allyScript>().isAlly = false;
					hChild.GetComponent<CapsuleCollider>().radius = 0.8f;
					hChild.GetComponent<CapsuleCollider>().center = new Vector3(0,0.86f,0.27f);
					hChild.tag = "neutral";
					plGm.GetComponent<GameManager>().playerInfo.childAmount --;
					FindObjectOfType<LANRIDORFlurry>().pSetEventStr("Player get a new child");
				}
			}

		}
	}

	IEnumerator fade() {
		yield return new WaitForSeconds(2f);
		fadeToSex.GetComponent<UnityEngine.UI.Image>().enabled = false;
	}
}
