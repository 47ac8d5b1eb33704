using UnityEngine;

// Sits on the GameManager object; BotController counts each kill in killCurrent.
public class MissionManager : MonoBehaviour {

	public int killCurrent;
}
