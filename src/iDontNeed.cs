/*
 * Hides its GameObject at start when gm.playerInfo.GameMode is 0.
 */
using UnityEngine;

public class iDontNeed : MonoBehaviour {
	public GameManager gm;
	// Use this for initialization
	void Start () {
	if(gm.playerInfo.GameMode == 0){
			gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
