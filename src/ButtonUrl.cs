/*
 * Opens a web channel page in the system browser.
 */
using UnityEngine;

public class ButtonUrl : MonoBehaviour {

	public void OpenUrlYouTube(){
		Application.OpenURL("https://www.youtube.com/channel/CHANNEL_ID_PLACEHOLDER?sub_confirmation=1");
	}

}
