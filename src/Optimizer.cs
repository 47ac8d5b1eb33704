/*
 * Culls objects by distance. Start gathers the active objects tagged gtag once. Each frame while
 * on, the next steps entries are checked round-robin: those at or beyond sqrDist squared distance
 * are deactivated and nearer ones reactivated. For example, 100 objects with steps 10 give a full
 * pass every 10 frames.
 */
using UnityEngine;

public class Optimizer : MonoBehaviour {

	public bool on;
	public float sqrDist;
	public int steps;

	public string gtag;

	private int x;

	private GameObject[] g;
	private Transform[] trg;

	private Vector3 vdist;

	private Transform tr;

	// Use this for initialization
	void Start () {
		tr = transform;
		g = GameObject.FindGameObjectsWithTag(gtag);
		trg = new Transform[g.Length];
		for(int i=0;i<g.Length;i++){
			trg[i] = g[i].transform;
		}
		Debug.Log( "<color=red>LOD OBJS = " + g.Length + "</color>" );
	}
	
	// Update is called once per frame
	void Update () {
		if(on){
			for(int k =1;k<=steps;k++){
				x++;
				if(x >= g.Length){
					x = 0;
				}
				if(x < g.Length && g[x] != null){
					vdist = trg[x].position - tr.position;
					
					if(g[x].activeSelf){
						if(vdist.sqrMagnitude >= sqrDist ){
							g[x].SetActive(false);
						}
					}else{
						if(vdist.sqrMagnitude <= sqrDist ){
							g[x].SetActive(true);
						}
					}
				}
			}
		}	
	}
}
