/*
 * Keeps a marker at its parent's x and z, at its own height, with a fixed yaw of 180 degrees
 * whatever the parent's rotation.
 */
using UnityEngine;

public class iAmYourMarck : MonoBehaviour {
	Transform pl;
	// Use this for initialization
	void Start () {
		pl = transform.parent;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(pl.position.x, transform.position.y, pl.position.z);
		transform.eulerAngles = Vector3.up * 180;
	}
}
