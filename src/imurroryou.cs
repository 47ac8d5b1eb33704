/*
 * Copies the GameManager's currency text into this object's Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class imurroryou : MonoBehaviour {
	public GameManager gm;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		GetComponent<Text>().text = gm.CurrencyText.text;
	}
}
