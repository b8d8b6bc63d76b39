/*
 * Shows one cross-promoted app. SetIconInfo sets the label and store link, then Load downloads the
 * icon into the attached UITexture.
 */
using UnityEngine;
using System.Collections;

public class IconBtn : MonoBehaviour
{
    public bool pixelPerfect;

    public UISimpleLinkBtn btn;
    public UILabel appName;

    private Texture2D mTex;
    public string url = "http://www.yourwebsite.com/logo.png";

	// Use this for initialization
	void Start () 
    {
    }

    public void SetIconInfo(CrossBannerInfo info)
    {
        appName.text = info.appName;
        btn.linkURL = info.playstore;

        url = info.iconURL;

        StartCoroutine("Load");
    }

    public IEnumerator Load()
    {
        WWW www = new WWW(url);
        yield return www;
        
        mTex = www.texture;

        // A texture exactly 8 wide is kept in mTex but not displayed.
        if (mTex != null && mTex.width != 8)
        {
            UITexture ut = GetComponent<UITexture>();
            ut.mainTexture = mTex;
            if (pixelPerfect) ut.MakePixelPerfect();
        }
        
        www.Dispose();
    }

    void OnDestroy()
    {
        // Destroys the downloaded texture together with this button, including one that was never
        // displayed.
        if(mTex != null)
        {
            GameObject.Destroy(mTex);
        }
    }
}
