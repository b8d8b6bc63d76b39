/*
 * Adds to the base button by opening linkURL when clicked, after the base click handling runs.
 */
using UnityEngine;
using System;


public class UISimpleLinkBtn : UISimpleBtn
{
    public string linkURL;

    protected override void onClick(GameObject go)
    {
        base.onClick(go);
        Application.OpenURL(linkURL);
    }

    public void SetLinkBtn(string url="")
    {
        if (string.IsNullOrEmpty(url))
        {
            Hide();
        }
        else
        {
            if(!url.StartsWith("http://") && !url.StartsWith("https://"))            
            {
                url = "http://" + url;
            }
            linkURL = url;
            Show();
        }
    }
}
