/*
 * In-game HUD showing the score, a time bar whose sprite reflects remaining time or a short flash,
 * and left/right touch hints chosen by the current block value.
 */
using UnityEngine;
using DG.Tweening;

public class UI_GamePanel : PanelView {
	public UILabel gameScore;
	public UIProgressBar progressBar;
	public UISprite frontProgress;
	
	public UISpriteAnim_custom leftTouch;
	public UISpriteAnim_custom rightTouch;

	private float tiemBarBlinkTime;
	
	public override void UpdateInfo ()
	{
		gameScore.text = string.Format("{0:n0}", GameManager.instance.gameScore);
	}
	
	private void Start(){
	}
	
	private void Update(){
		// While the blink timer counts down, the flash sprite from ShowBlink stays; afterwards the
		// sprite is chosen each frame by fill, switching at 0.3 or below.
		if(tiemBarBlinkTime < 0)
		{
			frontProgress.spriteName = (progressBar.value > 0.3f ? "time_bar02" : "time_bar_04");
		}
		else
		{
			tiemBarBlinkTime -= Time.deltaTime;
		}
	}
	
	public void showTouch(GameManager.BLOCK_VALUE bv){
		switch(bv){
		case GameManager.BLOCK_VALUE.NONE:
			leftTouch.gameObject.SetActive(false);
			rightTouch.gameObject.SetActive(false);
			break;
		case GameManager.BLOCK_VALUE.LEFT:
			leftTouch.gameObject.SetActive(true);
			rightTouch.gameObject.SetActive(false);
			break;
		case GameManager.BLOCK_VALUE.RIGHT:
			leftTouch.gameObject.SetActive(false);
			rightTouch.gameObject.SetActive(true);
			break;
		case GameManager.BLOCK_VALUE.DOUBLE:
			leftTouch.gameObject.SetActive(true);
			rightTouch.gameObject.SetActive(true);
			break;
		}
		// Both animations restart with an endless loop count whether or not their object was just
		// enabled.
		leftTouch.play(-1);
		rightTouch.play(-1);
	}
	
		

	public void setTimeBar(float current, float max, bool blink = false){
		// Fill is current over max, e.g. 3 of 10 gives 0.3, which Update shows with the low-time
		// sprite.
		progressBar.value = current/max;
	}
	
	
	public void ShowBlink()
	{
		// Holds the flash sprite for about 0.1 seconds before Update restores the fill-based
		// sprite.
		tiemBarBlinkTime = 0.1f;
		frontProgress.spriteName = "time_bar_03";
	}
}
