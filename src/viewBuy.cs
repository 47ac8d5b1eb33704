/*
 * Shop tile for the skin at index id. Buying a texture charges textureCount[id] once and records
 * ownership in PlayerPrefs, while a colour is charged on every purchase.
 */
using UnityEngine;
using uCPf;

public class viewBuy : MonoBehaviour {

	public Sprite[] spArray;
	public Texture[] textureArray;
	public Material horseView;
	public int[] textureCount;
	public bool[] bought;
	public int id;
	public UnityEngine.UI.Image colorPicker;
	public int colorCount;
	public GameManager gm;
	public ColorPicker cP;
	public GameObject MyCoin;


	// Use this for initialization
	void Start () {
		GetComponent<UnityEngine.UI.Image>().sprite = spArray[id];
		// Only the key's presence matters, so an owned skin hides its price coin on every load.
		if(PlayerPrefs.HasKey("CustomSkinCoin" + id))
		{
			MyCoin.SetActive(false);
			bought[id] = true;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void buyTexture(){
		if(!bought[id]){
			if(gm.playerInfo.xpCurrency >= textureCount[id]){
				gm.playerInfo.xpCurrency -= textureCount[id];
				horseView.mainTexture = textureArray[id];
				bought[id] = true;
				MyCoin.SetActive(false);
				PlayerPrefs.SetInt("CustomSkinCoin" + id, 1);
				gm.GetComponent<PlayerController>().currentHair ++;
			}
		} else {
			horseView.mainTexture = textureArray[id];
		}
	}

	public void buyColor(){
		// There is no ownership check, so each colour change costs colorCount.
		if(gm.playerInfo.xpCurrency >= colorCount){
			gm.playerInfo.xpCurrency -= colorCount;
			horseView.color = colorPicker.color;
			gm.GetComponent<PlayerController>().currentColor ++;
		}
	}
/// <summary>
/// Puts the picker back to the material's current colour, undoing a selection that was not paid
/// for.
/// </summary>
public void resetColor() {
	if(colorPicker.color != horseView.color){
		colorPicker.color = horseView.color;
		cP.color = horseView.color;
	}
}
}
