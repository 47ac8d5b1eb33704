/*
 * t runs at double speed, so after 3 s of game time the object rises 230 units per second. After 5
 * s it destroys itself, and also its parent if iMustKillMyParent is set.
 */
using UnityEngine;

public class TutorSc : MonoBehaviour {

    private float t;
    public bool iMustKillMyParent;

	// Update is called once per frame
	void Update () {
        t += Time.deltaTime * 2;
        if (t > 6.0f)
        {
            transform.localPosition += new Vector3(0, 230, 0) * Time.deltaTime;
        }
        if (t > 10.0f)
        {
            if (iMustKillMyParent)
            {
                Destroy(transform.parent.gameObject);
            }
            Destroy(gameObject); 
        }
	}
}
