/*
 * Forwards message requests to one MessagePopup through a singleton set in Awake. A message shown
 * with no callbacks counts as a waiting popup, which EscapeMessage will not close. The overloads
 * with callbacks and HideMessage clear that flag.
 */
using UnityEngine;

public class PopupManager : MonoBehaviour
{
    private static PopupManager _instance = null;
    public static PopupManager instance { get { return _instance; } }

    public MessagePopup messagePopup;
    private bool isWaitPopup;

    public bool CheckEnableMessage()
    {
        return messagePopup.isShow;
    }

    void Awake()
    {
        _instance = this;
    }

    public void ShowMessage(string message, System.Action okFunc, System.Action cancelfunc)
    {
        isWaitPopup = false;
        messagePopup.Show(message, okFunc, cancelfunc);
    }

    public void ShowMessage(string message, System.Action okFunc)
    {
        isWaitPopup = false;
        messagePopup.Show(message, okFunc);
    }

    public void ShowMessage(string message)
    {
        isWaitPopup = true;
        messagePopup.Show(message);
    }

    public void HideMessage()
    {
        isWaitPopup = false;
        messagePopup.Hide();
    }

    /// <summary>
    /// Closes the popup only if the last one was shown with callbacks or has been hidden since.
    /// </summary>
    public void EscapeMessage()
    {
        if (!isWaitPopup)
        {
            HideMessage();
        }
    }
}
