/*
 * Turns this object to face the main camera every frame.
 */
using UnityEngine;

public class lookatCam : MonoBehaviour {
	Transform cam;
	// Use this for initialization
	void Start () {
		cam = Camera.main.transform;
	}
	
	// Update is called once per frame
	void Update () {
		transform.LookAt(cam);
	}
}
