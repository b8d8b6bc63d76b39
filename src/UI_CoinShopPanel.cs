/*
 * Coin shop panel whose three item buttons each play a sound, show a purchasing message and pass a
 * product ID to the payment gate; the close button hides the panel and Show re-initialises the
 * cross banner.
 */
using UnityEngine;

public class UI_CoinShopPanel : PanelView {

	public UISimpleBtn closeBtn;
	public UISimpleBtn coinItem_0;
	public UISimpleBtn coinItem_1;
	public UISimpleBtn coinItem_2;
	public CrossBanner banner;
	
	private void Start()
	{
		closeBtn.clickHandler = Hide;
		
		coinItem_0.clickHandler = Buy_1000;
		coinItem_1.clickHandler = Buy_6000;
		coinItem_2.clickHandler = Buy_14000;
	}
	
	public override void  Show ()
	{
		base.Show();
		banner.Init();
	}
	
	void Update () {
		
	}
	
	private void Buy_1000(){
		BuyItem("ff_coin_1000");
	}
	
	private void Buy_6000(){
		BuyItem("ff_coin_6000");
	}
	
	private void Buy_14000(){
		BuyItem("ff_coin_14000");
	}
	
	private void BuyItem(string itemID){
		SoundManager.instance.BtnSound();
		PopupManager.instance.ShowMessage("purchasing");
		IxmezoPaymentGate.instance.buyItem(itemID, string.Empty);
	}
	
	
}
