/*
 * Fades an Image to transparent at 1.1 alpha per second, about 0.9 seconds from opaque. It then
 * resets the image to opaque white while sas, the remaining repeat count, is above zero.
 */
using UnityEngine;

public class fadeStats : MonoBehaviour {
	public int sas;
	UnityEngine.UI.Image im;

	// Use this for initialization
	void Start () {
		im = GetComponent<UnityEngine.UI.Image>();
	}
	
	// Update is called once per frame
	void Update () { 
		if(im.color.a > 0){
			Color color = im.color;
			color.a -= Time.deltaTime * 1.1f;
			im.color = color;
		} else {
			if(sas > 0){ 
				im.color = new Color(1,1,1,1);
				sas --;
			}
		}
	}
}
