/*
 * Modal message box with up to two buttons. The Show overloads set the text, store callbacks and
 * pick which of OK and cancel are visible, then move the popup to the origin. Hide parks it
 * off-screen at x 3000 instead of deactivating it. Each button click clears its stored handler,
 * hides the popup, runs the handler and plays the button sound.
 */
using UnityEngine;
using System;

public class MessagePopup : MonoBehaviour {
	public UISimpleBtn okBtn;
	public UISimpleBtn cancelBtn;
	public UILabel messageLabel;
	
	public bool isShow;
	
	private Action okHandler;
	private Action cancelHandler;
	
	void Start () {
		okBtn.clickHandler = OnClickOk;
		cancelBtn.clickHandler = OnClickCancel;
		
		Hide();
	}
	
	void Update () {
	
	}
	
	public void Show(string message, Action okFunc, Action cancelFunc){
		messageLabel.text = message;
		okHandler = okFunc;
		cancelHandler = cancelFunc;
		
		okBtn.Show();
		cancelBtn.Show();
		Show();
	}
	
	public void Show(string message, Action okFunc){
		messageLabel.text = message;
		okHandler = okFunc;
		
		okBtn.Show();
		cancelBtn.Hide();
		Show();
	}
	
	public void Show(string message){
		messageLabel.text = message;
		
		okBtn.Hide();
		cancelBtn.Hide();
		Show();
	}
	
	public void Show(){
		isShow = true;
		transform.localPosition = Vector3.zero;
	}
	
	public void Hide(){
		isShow = false;
		transform.localPosition = new Vector3(3000,0,0);
	}
	
	/// <summary>
	/// Hide runs before the handler, so a handler can show this popup again.
	/// </summary>
	private void OnClickOk(){
		Action handler = okHandler;
		// Clearing the field first means a later click cannot run the same callback again.
		okHandler = null;
		Hide();
		if(handler != null)
		{
			handler();
		}
		SoundManager.instance.BtnSound();
	}
	
	private void OnClickCancel(){
		Action handler = cancelHandler;
		cancelHandler = null;
		Hide();
		if(handler != null)
		{
			handler();
		}
		SoundManager.instance.BtnSound();
	}
}
