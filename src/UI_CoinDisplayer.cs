/*
 * Shows a coin total with thousands separators and opens the coin shop, with a button sound, when
 * its shop button is pressed.
 */
using UnityEngine;

public class UI_CoinDisplayer : MonoBehaviour {

	public UISimpleBtn shopBtn;
	public UILabel coinLabel;
	
	// Use this for initialization
	void Start () {
		shopBtn.clickHandler = GotoShop;
	}
	
	public void SetCoin(int n){
		coinLabel.text = string.Format("{0:n0}", n);
	}
	
	private void GotoShop(){
		UIManager.instance.ShowCoinShop();
		SoundManager.instance.BtnSound();
	}
}
