/*
 * Singleton that switches screens between title, character select, play and result. Each
 * transition sets curState, shows one panel and hides the rest, tweens gameStage to y -300 for
 * menus or 0 for play, and switches banner and music. Retries are counted down so that some of
 * them play a Unity ad first, and Escape backs out one level at a time.
 */
using UnityEngine;
using DG.Tweening;

public class UIManager : MonoBehaviour
{
	public enum STATE{
		   TITLE,
		   PLAY_GAME,
		   RESULT,
		   CHARACTER_SELECT
	   };
	
	public Transform gameStage;
	
	public PanelView titlePanel;
	public PanelView gameUIPanel;
	public PanelView gameoverUIPanel;
	public PanelView characterPanel;
	public PanelView coinShopPanel;
	
	
	private static UIManager _instance = null;
	public static UIManager instance{
		get{
			return _instance;
		}
	}
	
	private void Awake()
	{
		_instance = this;		
	}
	
	public STATE curState;

	void Start ()
	{
		// Starts the stage at the menu position so the first ShowTitle tween has nothing to move.
		gameStage.localPosition = new Vector3(0,-300f, 0f);
		coinShopPanel.Hide();
		ShowTitle();
		// Ten retries pass before the first ad check.
		retryCount = 10;
		AdManager.instance.onAdViewComplete = AdComplete;
	}
	
	public void ShowTitle()
	{
		AdManager.instance.HideBanner();
		curState = STATE.TITLE;
		
		GameManager.instance.HideFoods();
		titlePanel.Show();
		gameUIPanel.Hide();
		gameoverUIPanel.Hide();
		characterPanel.Hide();
		
		GameManager.instance.ChangeChar(GameData.instance.charIndex);
		DOTween.To(()=> gameStage.localPosition, y => gameStage.localPosition = y, new Vector3(0,-300f, 0f), 1);

		SoundManager.instance.PlayTitle();
	}
	
	public void ShowCharSelect()
	{
		AdManager.instance.HideBanner();
		curState = STATE.CHARACTER_SELECT;
		
		GameManager.instance.HideFoods();
		titlePanel.Hide();
		gameUIPanel.Hide();
		gameoverUIPanel.Hide();
		characterPanel.Show();
		
		DOTween.To(()=> gameStage.localPosition, y => gameStage.localPosition = y, new Vector3(0,-300f, 0f), 1);
		
		SoundManager.instance.PlayTitle();
		SoundManager.instance.BtnSound();
	}
	
	public void StartGame()
	{
		AdManager.instance.ShowBanner();
		curState = STATE.PLAY_GAME;
		
		GameManager.instance.ShowFoods();
		titlePanel.Hide();
		gameUIPanel.Show();
		gameoverUIPanel.Hide();
		characterPanel.Hide();
		
		GameManager.instance.gameStart();
		DOTween.To(()=> gameStage.localPosition, y => gameStage.localPosition = y, new Vector3(0,0f, 0f), 1);
		
		SoundManager.instance.PlayGame();
		SoundManager.instance.BtnSound();
	}
	
	private int retryCount;
	public void RestartGame()
	{
		// Once the counter falls below zero and an ad is available, it is reset to a value from 5
		// to 9 and the restart waits for AdComplete; with no ad the restart goes ahead and the
		// next retry checks again.
		retryCount--;
		if(retryCount < 0)
		{
			if(AdManager.instance.CheckUnityAdAble())
			{
				retryCount = Random.RandomRange(5,10);
				// Reassigned because the game-over bonus button points the same callback at its
				// own handler.
				AdManager.instance.onAdViewComplete = AdComplete;
				AdManager.instance.PlayUnityAd();
				return;
			}
		}
		
		_RestartGame();
		SoundManager.instance.BtnSound();
	}
	
	private void _RestartGame(){
		curState = STATE.PLAY_GAME;
		titlePanel.Hide();
		GameManager.instance.ShowFoods();
		gameUIPanel.Show();
		gameoverUIPanel.Hide();
		characterPanel.Hide();
		
		GameManager.instance.restartGame();
		DOTween.To(()=> gameStage.localPosition, y => gameStage.localPosition = y, new Vector3(0,0f, 0f), 1);
		
		SoundManager.instance.PlayGame();
	}
	
	/// <summary>
	/// A failed ad leaves the result screen up; the next retry restarts directly since the counter
	/// was just reset.
	/// </summary>
	private void AdComplete(bool isSuccess, string msg){
		if(isSuccess)
		{
			_RestartGame();
		}
	}
	
	public void GameOver()
	{
		curState = STATE.RESULT;
		
		// ShowGameOver runs one second later and only if the state is still RESULT, so leaving the
		// result state earlier cancels it.
		Invoke("ShowGameOver", 1f);
		SoundManager.instance.StopBGM();
	}
	
	private void ShowGameOver(){
		if(curState != STATE.RESULT) return;
		titlePanel.Hide();
		gameUIPanel.Hide();
		characterPanel.Hide();
		gameoverUIPanel.Show();
		
		SoundManager.instance.GameOverSound();
	}
	
	public void UpdateInfo(){
		gameUIPanel.UpdateInfo();
		titlePanel.UpdateInfo();
		characterPanel.UpdateInfo();
		gameoverUIPanel.UpdateInfo();
	}
	
	public void ShowCoinShop(){
		coinShopPanel.Show();
	}
	
	public void ShowAchievement()
	{
		Social.ShowAchievementsUI();
		SoundManager.instance.BtnSound();
	}
	
	public void ShowRank()
	{
		Social.ShowLeaderboardUI();
		SoundManager.instance.BtnSound();
	}
	
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
		{			
			if(PopupManager.instance.CheckEnableMessage())
			{
				PopupManager.instance.EscapeMessage();
			}
			else if(coinShopPanel.isShow)
			{
				coinShopPanel.Hide();
			}
			else if(curState == STATE.CHARACTER_SELECT || curState == STATE.RESULT)
			{
				ShowTitle();
			}
			else if(curState != STATE.PLAY_GAME)
			{
				// Only the title screen reaches here, since play is excluded and the other states
				// were handled above.
				PopupManager.instance.ShowMessage(LocalizationManager.instance.getText("WANT_QUIT"), QuitApp);
			}
		}
	}
	
	
	private void QuitApp(){
		Application.Quit();
	}
}
