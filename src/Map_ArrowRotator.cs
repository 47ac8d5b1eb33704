using UnityEngine;

public class Map_ArrowRotator : MonoBehaviour {

    Transform playerTransform;

	// Use this for initialization
	void Start () {
        playerTransform = GameObject.Find("Player").transform;
	}
	
	// Update is called once per frame
	void Update () {
        transform.eulerAngles = new Vector3(0, playerTransform.eulerAngles.y + 180f, 0);
	}
}
