/*
 * Flashes a UI Image. StartFade sets its alpha to intensity, and Update lowers it by speed per
 * second until it falls below zero, then clamps it to zero. For example, intensity 0.5 with speed
 * 1 fades in about half a second.
 */
using UnityEngine;
using UnityEngine.UI;
public class FadeRed : MonoBehaviour {

	public bool on;

	public float intensity;
	public float speed;

	private float t;

	private Color cimg;

	void Awake(){
		t=0;
	}

	public void StartFade(){
		GetComponent<Image>().color = new Color(GetComponent<Image>().color.r,GetComponent<Image>().color.g,GetComponent<Image>().color.b,intensity);
		t = intensity;
		on = true;
	}

	// Update is called once per frame
	void Update () {
		if(on){
			t -= Time.deltaTime*speed;
			GetComponent<Image>().color = new Color(GetComponent<Image>().color.r,GetComponent<Image>().color.g,GetComponent<Image>().color.b,t);
			if(t < 0){
				t = 0;
				GetComponent<Image>().color = new Color(GetComponent<Image>().color.r,GetComponent<Image>().color.g,GetComponent<Image>().color.b,0);
				on = false;
			}
		}
	}
}
