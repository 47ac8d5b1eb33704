/*
 * Records the last object a trigger touched, ignoring layer 12 and objects tagged ally or neutral,
 * for PlayerController to act on. Leaving a food, Animal, water or food1 object clears the record,
 * and a food target is also dropped once it is over 11 units away.
 */
using UnityEngine;

public class PlayerTriggerCollider : MonoBehaviour {
	public string coltag;
	public GameObject colobj;
	public float freezet;
	public float d;


	void Update() {
		freezet -= Time.deltaTime;

		if( freezet < 0 ) {
			freezet = 0;
		}
		else if( freezet >= 0 ) {
			if( coltag == "food" ) {
				if( colobj != null ) {
					d = Vector3.Distance(colobj.transform.position, transform.position);

					if( d > 11 ) {
						freezet = 0;
						colobj = null;
						// This sets the text "null", not a null reference, so tag comparisons
						// simply fail.
						coltag = "null";
					}
				}
			}
		}
	}

	void OnTriggerStay( Collider col ) {
		// Each staying collider overwrites the record, so with several overlaps the target can
		// switch between them.
		if( col.gameObject != null && col.gameObject.layer != 12 && !col.CompareTag("ally") && !col.CompareTag("neutral")) {
			colobj = col.gameObject;
			coltag = col.gameObject.tag;

			if( col.gameObject.tag == "food" ) {
				freezet = 1.2f;
			}
		}
	}

	void OnTriggerExit( Collider col ) {
		if( col.CompareTag("food") || col.CompareTag("Animal") || col.CompareTag("water") || col.CompareTag("food1") ) {
			colobj = null;
			coltag = null;
		}
	}
}
