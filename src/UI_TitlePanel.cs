/*
 * Title screen panel that wires its buttons to UIManager's start, character select, leaderboard
 * and achievement actions, and refreshes the coin display on Start, on each Show and on
 * UpdateInfo.
 */
using UnityEngine;
using DG.Tweening;

public class UI_TitlePanel : PanelView {

	public UISimpleBtn startBtn;
	public UISimpleBtn charSelectBtn;
	public UI_CoinDisplayer coinDisplay;
	
	public UISimpleBtn rankBtn;
	public UISimpleBtn achievementBtn;
	
	public UISprite titleSpr;
	
	private void Start()
	{
		startBtn.clickHandler = UIManager.instance.StartGame;
		charSelectBtn.clickHandler = UIManager.instance.ShowCharSelect;
			
		coinDisplay.SetCoin(GameData.instance.coin);
		
		rankBtn.clickHandler = UIManager.instance.ShowRank;
		achievementBtn.clickHandler = UIManager.instance.ShowAchievement;
	}
	
	public override void Show ()
	{
		base.Show();
		coinDisplay.SetCoin(GameData.instance.coin);
		
		// Resizes the title sprite to its pixel size each time the panel appears.
		titleSpr.MakePixelPerfect();
	}
	
	public override void UpdateInfo ()
	{
		base.UpdateInfo ();
		coinDisplay.SetCoin(GameData.instance.coin);
	}
	
}
