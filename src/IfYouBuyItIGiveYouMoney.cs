using UnityEngine;

// Sits on the GameManager object: GameManager.SaveTutor gives its money once, while "money" is 0.
public class IfYouBuyItIGiveYouMoney : MonoBehaviour {

	public int money;

	public void getMoney () {
		GetComponent<GameManager>().playerInfo.xpCurrency += money;
		PlayerPrefs.SetInt("xpCurrency", GetComponent<GameManager>().playerInfo.xpCurrency);
		PlayerPrefs.SetInt("money", money);
	}
}
