using UnityEngine;

public class HealthIndicator : MonoBehaviour {

	private GameObject p;
	public BotController botc;

	public Transform ind;
	public Transform indb;

	public float proc;

	// Use this for initialization
	void Awake () {
		p = GameObject.Find("Camera");
	}
	
	// Update is called once per frame
	void Update () {
		proc = botc.healthCurrent/botc.healthMax;
		if(proc < 0){
			proc = 0;
		}
		ind.localScale = new Vector3(proc,1,1);
		indb.localScale = new Vector3(1-proc,1,1);
		transform.LookAt(p.transform.position);

	}
}
