using UnityEngine;

public class Init : MonoBehaviour {

	public GameObject[] prefs;

	// Use this for initialization
	void Awake () {
		foreach(GameObject g in prefs){
			Instantiate(g);
		}
	}
}
