/*
 * Result panel. Show fills in current score, best score and coins earned, drops the score panel in
 * from y 1000 with a bounce over one second, and reveals the restart button only when that tween
 * completes. A bonus button appears when a Unity ad can play; watching it through grants 20 coins,
 * counts the view in saved user data and reports three ad-count achievements.
 */
using UnityEngine;
using DG.Tweening;

public class UI_GameOverPanel : PanelView {

	private const string achievement_showAD_1 = "ACHIEVEMENT_ID_SHOW_AD_1";
	private const string achievement_showAD_2 = "ACHIEVEMENT_ID_SHOW_AD_2";
	private const string achievement_showAD_3 = "ACHIEVEMENT_ID_SHOW_AD_3";

	public UILabel currentScore;
	public UILabel bestScore;
	public UILabel getCoin;
	
	public GameObject scorePanel;
	public UI_CoinDisplayer coinDisplay;
	
	public UISimpleBtn restartBtn;
	public UISimpleBtn charSelectBtn;
	public UISimpleBtn bonustCoinBtn;
	public UISimpleBtn rankBtn;
	public UISimpleBtn achievementBtn;
	
	private void Start()
	{
		restartBtn.clickHandler = UIManager.instance.RestartGame;
		charSelectBtn.clickHandler = UIManager.instance.ShowCharSelect;
		bonustCoinBtn.clickHandler = ShowAd_Bonus;
		rankBtn.clickHandler = UIManager.instance.ShowRank;
		achievementBtn.clickHandler = UIManager.instance.ShowAchievement;
	}
	
	public override void Show ()
	{
		base.Show();
		
		// Hidden until the drop-in tween finishes, so restart cannot be pressed mid-animation.
		restartBtn.Hide();
		
		currentScore.text = string.Format("{0:n0}", GameManager.instance.gameScore);
		bestScore.text = string.Format("{0:n0}", GameData.instance.bestScore);
		
		scorePanel.transform.localPosition = new Vector3(0f, 1000f, 0f);
		
		getCoin.text = string.Format("{0:n0}", GameManager.instance.addCoin);
		SetBonusCoinBtn();
		
		DOTween.To(()=> scorePanel.transform.localPosition, y => scorePanel.transform.localPosition = y, new Vector3(0f, 0f, 0f), 1).SetEase(Ease.OutBounce).OnComplete(Complete);
				
		UpdateInfo();
	}
	
	private void SetBonusCoinBtn(){
		Debug.Log(AdManager.instance.CheckUnityAdAble());
		if(!AdManager.instance.CheckUnityAdAble())
		{
			bonustCoinBtn.Hide();
		}
		else
		{
			bonustCoinBtn.Show();
		}
	}
	
	private void Complete(){
		restartBtn.Show();
	}
	
	public override void UpdateInfo ()
	{
		base.UpdateInfo ();
		coinDisplay.SetCoin(GameData.instance.coin);
	}
	
	private void ShowAd_Bonus(){
		// Hiding first allows one bonus ad per showing of the result screen.
		bonustCoinBtn.Hide();
		// Takes over the shared ad callback; UIManager re-registers its own before playing a retry
		// ad.
		AdManager.instance.onAdViewComplete = GetBonusCoinComplete;
		AdManager.instance.PlayUnityAd();
	}
	
	private void GetBonusCoinComplete(bool isSuccess, string msg){
		if(isSuccess)
		{
			// The OK callback refreshes the coin display, which by then reflects the 20 coins
			// added below.
			PopupManager.instance.ShowMessage(string.Format(LocalizationManager.instance.getText("SUCCESS_COMPLETE_AD"), 20), UpdateInfo);
			GameData.instance.addCoin(20);
			GameData.instance.userData.showAd_Count++;
			GameData.instance.saveGameData();
			
			// Targets are 10, 30 and 50 views: after 15 views the reports are 150, 50 and 30
			// percent.
			Social.ReportProgress(achievement_showAD_1, GameData.instance.userData.showAd_Count*100f/10, (s)=>{});
			Social.ReportProgress(achievement_showAD_2, GameData.instance.userData.showAd_Count*100f/30, (s)=>{});
			Social.ReportProgress(achievement_showAD_3, GameData.instance.userData.showAd_Count*100f/50, (s)=>{});
		}
		else
		{
			PopupManager.instance.ShowMessage(LocalizationManager.instance.getText("FAIL_COMPLETE_AD"));
		}
	}
}
