/*
 * Character selection panel. The prev and next buttons step charIndex around the roster and
 * preview it through GameManager, and SetButton shows select for owned characters or buy with the
 * price otherwise. Selecting saves the index to GameData and returns to the title. Buying spends
 * coins, unlocks the character, refreshes every panel and reports collection achievements, while
 * too few coins opens a prompt that leads to the coin shop.
 */
using UnityEngine;

public class UI_CharacterSelect : PanelView {
	
	private const string achievement_character_1 = "ACHIEVEMENT_ID_CHARACTER_1";
	private const string achievement_character_5 = "ACHIEVEMENT_ID_CHARACTER_5";
	private const string achievement_character_11 = "ACHIEVEMENT_ID_CHARACTER_11";
	
	public tk2dSpriteAnimator player;
	public int charIndex;
	
	public UISimpleBtn selectBtn;
	public UISimpleBtn buyBtn;
	public UILabel charPrice;
	public UISimpleBtn prevBtn;
	public UISimpleBtn nextBtn;
	
	public UI_CoinDisplayer coinDisplay;
	
	private void Start()
	{
		selectBtn.clickHandler = SetCharacter;
		buyBtn.clickHandler = BuyCharacter;
		prevBtn.clickHandler = PrevChar;
		nextBtn.clickHandler = NextChar;
	}
	
	public override void Show ()
	{
		base.Show();
		
		// Starts from the saved character each time, so browsing that was not saved on an earlier
		// visit is dropped.
		charIndex = GameData.instance.charIndex;
		SetButton();
		SelectCharator();
		coinDisplay.SetCoin(GameData.instance.coin);
	}
	
	private void SelectCharator()
	{
		GameManager.instance.ChangeChar(charIndex);
	}
	
	private void SetCharacter(){
		Debug.Log("SetCharacter");
		GameData.instance.charIndex = charIndex;
		GameData.instance.saveGameData();
		UIManager.instance.ShowTitle();
		
		SoundManager.instance.BtnSound();
	}
	
	private void PrevChar(){
		// Adding the count before the modulo keeps the result non-negative: with 11 characters,
		// index 0 steps back to (0-1+11)%11 = 10.
		charIndex = (charIndex-1 + CharacterManager.instance.GetCharCount()) % CharacterManager.instance.GetCharCount();
		GameManager.instance.ChangeChar(charIndex);
		SetButton();
		
		SoundManager.instance.SelectSound();
	}
	
	private void NextChar(){
		// Here the added count does not change the result: with 11 characters, 10 goes to
		// (10+1+11)%11 = 0.
		charIndex = (charIndex+1 + CharacterManager.instance.GetCharCount()) % CharacterManager.instance.GetCharCount();
		GameManager.instance.ChangeChar(charIndex);
		SetButton();
		
		SoundManager.instance.SelectSound();
	}
	
	public override void UpdateInfo ()
	{
		base.UpdateInfo ();
		coinDisplay.SetCoin(GameData.instance.coin);
	}
	
	private void SetButton(){
		CharInfo cInfo = CharacterManager.instance.GetCharacterInfo(charIndex);

		if(GameData.instance.CheckUseableChar(charIndex))
		{
			selectBtn.Show();
			buyBtn.Hide();
		}
		else
		{
			selectBtn.Hide();
			buyBtn.Show();
			// {0:n0} adds group separators and no decimals, e.g. 12000 shows as 12,000 in a
			// culture using commas.
			charPrice.text = string.Format("{0:n0}", cInfo.price);
		}
	}
	
	private void BuyCharacter()
	{
		CharInfo cInfo = CharacterManager.instance.GetCharacterInfo(charIndex);
		// An owned character has nothing to buy, so this branch does nothing.
		if(GameData.instance.CheckUseableChar(charIndex))
		{
		}
		else if(GameData.instance.checkCoin(cInfo.price))
		{
			GameData.instance.useCoin(cInfo.price);
			GameData.instance.AddUseableChar(charIndex);
			SetButton();
			UIManager.instance.UpdateInfo();
			
			Debug.Log("BuyCharacter   " + GameData.instance.GetUseableCharCount());
			// Progress counts owned characters minus one against targets of 2, 5 and 11: owning 3
			// reports 100, 40 and about 18.2 percent.
			Social.ReportProgress(achievement_character_1, (GameData.instance.GetUseableCharCount()-1)*100f/2f, (s)=>{});
			Social.ReportProgress(achievement_character_5, (GameData.instance.GetUseableCharCount()-1)*100f/5f, (s)=>{});
			Social.ReportProgress(achievement_character_11, (GameData.instance.GetUseableCharCount()-1)*100f/11f, (s)=>{});
			
			SoundManager.instance.BuySound();
		}
		else
		{
			// The prompt's OK callback opens the coin shop.
			PopupManager.instance.ShowMessage(LocalizationManager.instance.getText("NOT_ENOUGH_COIN"), UIManager.instance.ShowCoinShop);
		}
	}
}
