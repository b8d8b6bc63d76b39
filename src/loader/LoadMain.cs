/*
 * Splash loader that fades two logos out one after another and then loads mainScene. Each fade
 * drops alpha linearly from 1 to 0 over fadeDuration, and step records which logo is showing, so
 * with the default 3 seconds the scene loads after about 6.
 */
using UnityEngine;

namespace loader
{
public class LoadMain : MonoBehaviour {
	public Camera cam;
	public Color bgColor;
	
	public string mainScene;
	
	public UITexture logo;
	public Texture logo_0;
	public Texture logo_1;

	private AsyncOperation async;
	
	public float fadeDuration = 3f;
	private float fadeCount;
	private bool isFadeOut;
	
	private int step;

	
	// Use this for initialization
	void Start () {
		cam.backgroundColor = bgColor;
		step = 0;
		logo.mainTexture = logo_0;
		fadeout();
	}
	
	private void fadeout()
	{
		isFadeOut = true;
		fadeCount = 0f;
	}
	
	// Update is called once per frame
	void Update () {
		if(isFadeOut)
		{
			fadeCount += Time.deltaTime;
			
			logo.alpha = 1f-fadeCount/fadeDuration;
			
			if(fadeCount >= fadeDuration)
			{
				if(step == 0)
				{
					step = 1;
					logo.mainTexture = logo_1;
					fadeout();
				}
				else
				{
					isFadeOut = false;
					Application.LoadLevel(mainScene);
				}
				
			}
		}
	}
}
}
