/*
 * Turns the radar to the player's yaw and moves each blip in gr to the offset of the animal at the
 * same index in PlayerController.animals, using world x and z as local x and y. Blips are red for
 * aggressive bots, yellow for other bots and green for objects without a BotController, and are
 * hidden when out of range. gr needs at least as many entries as animals.
 */
using UnityEngine;
	using UnityEngine.UI;

	public class Radar : MonoBehaviour {
		private const float MAXR = 150f;
		public GameObject[] gr;
		Transform pltr;
		PlayerController plc;
		Color calpha;
		float x;
		float y;
		float a;
	
		void Awake() {
			calpha = new Color(1, 1, 1, 0);
			pltr = GameObject.Find("Player").transform;
			plc = GameObject.Find("GameManager").GetComponent<PlayerController>();
		}
	
		void Update() {
			a=pltr.transform.rotation.eulerAngles.y;
			transform.rotation=Quaternion.Euler(0,0,a);
		
			// Hiding every blip first keeps entries for destroyed animals invisible.
			for( int i = 0; i < gr.Length; i++ ) {
				gr[i].GetComponent<Image>().color=calpha;
			}
		
			for( int i = 0; i < plc.animals.Length; i++ ) {
				if( plc.animals[i] != null && i < plc.animals.Length ) {
				
					Vector3 dir = plc.animals[i].transform.position-pltr.position;
	
					// Compares squared distance, so the range is about 70 units.
					if( dir.sqrMagnitude < 4950f ) {
						if( plc.animals[i].GetComponent<BotController>() != null ) {
							if( plc.animals[i].GetComponent<BotController>().agressive ) {
								gr[i].GetComponent<Image>().color = Color.red;
							}
							else {
								gr[i].GetComponent<Image>().color = Color.yellow;
							}
						}
						else {
							gr[i].GetComponent<Image>().color = Color.green;
						}
					}
					else {
						gr[i].GetComponent<Image>().color = calpha;
					}

					a = pltr.rotation.eulerAngles.y;
					gr[i].transform.localPosition = new Vector3(dir.x, dir.z, 0);
				}
			}
		}

	}
