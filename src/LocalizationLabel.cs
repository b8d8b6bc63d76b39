/*
 * Shows localized text on an NGUI label. On start it registers with the shared
 * LocalizationManager, which calls setLocalization again whenever the selected language changes.
 */
using UnityEngine;

public class LocalizationLabel : MonoBehaviour
{
    public UILabel label;
    public LocalizationManager.LOCALIZATION selectedlocal;
    public string key; // 참조키
    public string textData; // 파일 보기 편하게 넣어둔 참조데이터

    void Start()
    {
        if (label == null)
        {
            label = GetComponent<UILabel>();
        }

        LocalizationManager.instance.addLabel(this);

        // selectedlocal is recorded only here, so it keeps the language from start even after
        // later refreshes.
        selectedlocal = LocalizationManager.instance.selectedLocal;

        setLocalization();
    }

    public void setLocalization()
    {
        setLocalization(LocalizationManager.instance.selectedLocal);
    }

    public void setLocalization(LocalizationManager.LOCALIZATION lang)
    {
        if (label == null)
        {
            label = GetComponent<UILabel>();
        }
        // An unknown key yields "-".
        string text = LocalizationManager.instance.getText(key, lang);
        label.text = text;
        textData = text;
    }
}
