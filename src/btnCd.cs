/*
 * Shows a cooldown overlay on a skill button. It keeps the parent Button disabled while the timer
 * runs, or while the player lacks the energy or water that the skill costs.
 */
using UnityEngine;

public class btnCd : MonoBehaviour {

	public float timer, startTimer;
	public int water, energy;
    public PlayerController pl;
    public float CD_multiplier = 1;

	// Use this for initialization
	void Start () {
		pl = GameObject.Find ("GameManager").GetComponent<PlayerController> ();
	}
	
	// Update is called once per frame
	void Update () {
		if(timer > 0){
			GetComponent<UnityEngine.UI.Image>().enabled = true;
			timer -= Time.deltaTime;
			transform.parent.GetComponent<UnityEngine.UI.Button>().interactable = false;
		} else {
			if(pl.energyCurrent >= energy && pl.waterCurrent >= water){
				transform.parent.GetComponent<UnityEngine.UI.Button>().interactable = true;
			} else {
				transform.parent.GetComponent<UnityEngine.UI.Button>().interactable = false;
			}
		}
		// The fill shrinks from 1 to 0 as the timer runs down.
		GetComponent<UnityEngine.UI.Image>().fillAmount = timer / startTimer;
	}

	/// <summary>
	/// Example: xTime 10 with CD_multiplier 0.5 gives a 5 second cooldown.
	/// </summary>
	public void SetTimer (int xTime){
        startTimer = xTime * CD_multiplier;
        timer = startTimer;
	}
}
