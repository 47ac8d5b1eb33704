/*
 * Sets the player's inair flag from trigger contact with objects on layer 12: false while
 * touching, true once contact ends.
 */
using UnityEngine;

public class airChecker : MonoBehaviour {

	public PlayerController pl;
	// Use this for initialization
	void Start () {
		pl = GameObject.Find ("GameManager").GetComponent<PlayerController> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void OnTriggerStay(Collider coll) {
		if(coll.gameObject.layer == 12){
			pl.inair = false;
		}
	}
	void OnTriggerExit(Collider col){
		if(col.gameObject.layer == 12){
			pl.inair = true;
		}
	}
}
