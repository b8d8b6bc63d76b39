/*
 * Shows a localized NGUI sprite. It registers with LocalizationManager on start, then sets the
 * sprite name and the x and y scale of the transform from the SpriteData found for the key and the
 * current language.
 */
using UnityEngine;

public class LocalizationSprite : MonoBehaviour
{
    public UISprite spr;
    public LocalizationManager.LOCALIZATION selectedlocal;
    public string key;
    public SpriteData sprData;
    void Start()
    {
        if (spr == null)
        {
            spr = GetComponent<UISprite>();
        }

        LocalizationManager.instance.addSprite(this);

        selectedlocal = LocalizationManager.instance.selectedLocal;

        setLocalization();
    }

    public void setLocalization()
    {
        setLocalization(LocalizationManager.instance.selectedLocal);
    }

    public void setLocalization(LocalizationManager.LOCALIZATION lang)
    {
        if (spr == null)
        {
            spr = GetComponent<UISprite>();
        }
        // copyData keeps a separate copy, so later edits to sprData do not change the entry held
        // in the manager's table.
        sprData = copyData(LocalizationManager.instance.getSprite(key, lang));
        spr.spriteName = sprData.spriteName;
        // The two-argument Vector3 constructor sets z to 0; for example, scales of 1 and 1 give a
        // localScale of (1, 1, 0).
        spr.transform.localScale = new Vector3(sprData.xScale, sprData.yScale);
    }

    private SpriteData copyData(SpriteData org)
    {
        SpriteData newdata = new SpriteData();

        newdata.lang = org.lang;
        newdata.spriteName = org.spriteName;
        newdata.xScale = org.xScale;
        newdata.yScale = org.yScale;

        return newdata;
    }
}
