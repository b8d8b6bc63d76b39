/*
 * Blinks a UISprite: while active, a timer advances each frame and wraps once it passes delay,
 * hiding the sprite in the first half of each cycle and showing it in the second.
 */
using UnityEngine;

public class BlickObject : MonoBehaviour {

	public UISprite spr;
	public float delay = 1f;
	public bool isAutoStart;
	
	private float count;
	private bool isBlink;
	
	// Use this for initialization
	void Start () {
		if(isAutoStart)StartBlink();
	}
	
	// Update is called once per frame
	void Update () {
		if(!isBlink)return;
		count += Time.deltaTime;
		if(count > delay)count = 0f;
		Debug.Log(count > delay/2);
		spr.enabled = count > delay/2;
	}
	
	private void StartBlink(){
		isBlink = true;
		count = 0f;
	}
	
	private void StopBlink(){
		isBlink = false;
		spr.enabled = true;
	}
}
