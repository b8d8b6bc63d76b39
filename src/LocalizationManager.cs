/*
 * Holds the localized text and sprite tables parsed from a JSON text asset. It also tracks every
 * registered LocalizationLabel and LocalizationSprite so that a language switch can refresh them.
 * The instance getter finds or creates the component and runs init, which parses the asset and
 * creates the registration lists that addLabel and addSprite need. setLocalization changes
 * selectedLocal and calls each registered object, and each object then reads back through getText
 * or getSprite. Languages are matched to LanguageData fields by reflection on enum names, so each
 * LOCALIZATION member needs a field with the same name.
 */
using UnityEngine;
using System.Collections.Generic;


public class LocalizationManager : MonoBehaviour
{

    private static LocalizationManager _instance = null;
    public static LocalizationManager instance
    {
        get
        {
            // Unity's bool conversion treats a destroyed component as false, so a destroyed
            // instance is looked up or created again.
            if (!_instance)
            {
                _instance = (LocalizationManager)FindObjectOfType(typeof(LocalizationManager));

                if (!_instance)
                {
                    GameObject go = new GameObject();
                    go.name = "LocalizationManager";

                    _instance = go.AddComponent<LocalizationManager>();
                }

                // init runs only when the cached instance is resolved. A newly created object has
                // no localizationDB, so init returns false and leaves the data and lists null.
                _instance.init();
            }


            return _instance;
        }
    }

    public enum LOCALIZATION
    {
        en_us,
        ko_kr
    }

    public LOCALIZATION defaultLocal = LOCALIZATION.en_us;
    public LOCALIZATION selectedLocal = LOCALIZATION.en_us;

    public TextAsset localizationDB;
    LocalizationData localizationData;
    List<LocalizationLabel> localLabelList;
    List<LocalizationSprite> localSprList;

    bool _isInit = false;


    public bool init()
    {
        // In play mode a second call returns early. Outside play mode every call reparses the
        // asset and replaces both lists, which drops earlier registrations.
        if (Application.isPlaying && _isInit)
        {
            return true;
        }

        if(localizationDB == null)
        {
            return false;
        }

        string dataStr = localizationDB.text;
        // JsonFx fills the LocalizationData fields by name, so the JSON is expected to carry
        // language and nguiSpriteName arrays.
        localizationData = JsonFx.Json.JsonReader.Deserialize<LocalizationData>(dataStr);



        localLabelList = new List<LocalizationLabel>();
        localSprList = new List<LocalizationSprite>();

        _isInit = true;
        return true;
    }

    public void setLocalization(string localStr)
    {
        LOCALIZATION newLocal = LOCALIZATION.en_us;
        // Matching ignores case, and every other string selects en_us; for example "KO_KR" gives
        // ko_kr and "ja_jp" gives en_us.
        switch (localStr.ToLower())
        {
            case "ko_kr":
                newLocal = LOCALIZATION.ko_kr;
                break;

            default:
                newLocal = LOCALIZATION.en_us;
                break;

        }

        selectedLocal = newLocal;

        //notificationToObject of selectedLocal
        notificationAllLocalizationObjects();
    }

    public void addLabel(LocalizationLabel label)
    {
        // The Contains check keeps each component registered once.
        if (!localLabelList.Contains(label))
        {
            localLabelList.Add(label);
        }
    }

    public void addSprite(LocalizationSprite spr)
    {
        if (!localSprList.Contains(spr))
        {
            localSprList.Add(spr);
        }
    }

    public void notificationAllLocalizationObjects()
    {
        if (localLabelList != null)
        {
            // Destroyed components compare equal to null through Unity's operator, so they are
            // pruned before the loop calls into them.
            localLabelList.RemoveAll(label => label == null);
            foreach (LocalizationLabel label in localLabelList)
            {
                label.setLocalization();
            }
        }

        if (localSprList != null)
        {
            localSprList.RemoveAll(spr => spr == null);
            foreach (LocalizationSprite spr in localSprList)
            {
                spr.setLocalization();
            }
        }
    }

    // LOCALIZATION FUNCTIONS
    public string getText(string key)
    {
        return getText(key, selectedLocal);
    }
    
    public string getText(string key, LOCALIZATION lang)
    {
		return getText(key, lang.ToString());
	}

	public string getText(string key, string langStr)
    {
        // This is a linear search by key, and the first entry with a matching key wins.
        foreach(LanguageData data in localizationData.language)
        {
            if(key == data.key)
            {
                string text = GetPropertyValue(data, langStr);
                
                // A missing or empty entry for the requested language falls back to defaultLocal,
                // or to an empty string if that is missing too. Both paths turn each #n# into a
                // newline, so "A#n#B" becomes two lines.
                if (string.IsNullOrEmpty(text))
                {
					Debug.LogError(string.Format("langStr : {0} is not Contain.", langStr));
					return (GetPropertyValue(data, defaultLocal.ToString()) ?? string.Empty).Replace("#n#", "\n");
				}
                else
                {
                    return text.Replace("#n#", "\n");
                }
            }
        }

        // An unknown key returns "-" instead of null.
        Debug.LogError(string.Format("key : {0} is not Contain.", key));
        return "-";
    }

    public string GetPropertyValue(object obj, string propertyName)
    {
        // This looks up a public field named exactly propertyName, not a property. It returns null
        // when the field is absent or unset.
        System.Type stype = obj.GetType();
        System.Reflection.FieldInfo fieldInfo = stype.GetField(propertyName);
        if (fieldInfo != null && fieldInfo.GetValue(obj) != null)
        {
            return fieldInfo.GetValue(obj).ToString();
        }

        return null;
    }

    public void setText(string key, string text, LOCALIZATION lang)
    {
        // Updates the entry for an existing key, or appends a new LanguageData with only this
        // language filled in. The change affects the in-memory data only.
        foreach (LanguageData data in localizationData.language)
        {            
            if (key == data.key)
            {
                setPropertyValue(data, lang.ToString(), text);
                return;
            }
        }

        LanguageData newData = new LanguageData();
        newData.key = key;
        setPropertyValue(newData, lang.ToString(), text);
        localizationData.language.Add(newData);
    }

    public void setPropertyValue(object obj, string propertyName, string value)
    {
        System.Type stype = obj.GetType();
        System.Reflection.FieldInfo fieldInfo = stype.GetField(propertyName);
        // An unknown language name is logged and ignored.
        if (fieldInfo != null)
        {
            fieldInfo.SetValue(obj, value);
        }
        else
        {
            Debug.LogError(propertyName + " is not contains.");
        }
    }

    // NGUI SPRITE FUNCTIONS
    public SpriteData getSprite(string key)
    {
        return getSprite(key, selectedLocal);
    }

    public SpriteData getSprite(string key, LOCALIZATION lang)
    {
        return getSprite(key, lang.ToString());
    }

    /// <summary>
    /// Both a key without an entry for this language and an unknown key return a fresh SpriteData
    /// with an empty spriteName and a scale of 1, so callers never receive null.
    /// </summary>
    public SpriteData getSprite(string key, string langStr)
    {
        foreach (SpriteNameData data in localizationData.nguiSpriteName)
        {
            if (key == data.key)
            {
                foreach (SpriteData item in data.sprite)
                {
                    if (item.lang == langStr)
                    {
                        return item;
                    }
                }
                Debug.LogError(string.Format("langStr : {0} is not Contain.", langStr));
                return new SpriteData();
            }
        }

        Debug.LogError(string.Format("key : {0} is not Contain.", key));
        return new SpriteData();
    }

    /// <summary>
    /// An existing entry for the language is updated in place from the name and scales of data, and
    /// its lang is kept. Otherwise data itself is stored, so its lang must already equal
    /// lang.ToString() for getSprite to find it.
    /// </summary>
    public void setSprData(string key, SpriteData data, LOCALIZATION lang)
    {
        foreach (SpriteNameData nameData in localizationData.nguiSpriteName)
        {
            if (key == nameData.key)
            {
                foreach(SpriteData langData in nameData.sprite)
                {
                    if(langData.lang == lang.ToString())
                    {
                        langData.spriteName = data.spriteName;
                        langData.xScale = data.xScale;
                        langData.yScale = data.yScale;
                        return;
                    }

                }

                nameData.sprite.Add(data);

                return;
            }
        }

        SpriteNameData newNameData = new SpriteNameData();
        newNameData.key = key;
        newNameData.sprite = new List<SpriteData>();
        newNameData.sprite.Add(data);
        localizationData.nguiSpriteName.Add(newNameData);
    }
}


// LocalizationData Classes
public class LocalizationData
{
    public List<LanguageData> language;
    public List<SpriteNameData> nguiSpriteName;
}

public class LanguageData
{
    public string key;
    /// <summary>
    /// These field names must equal the LOCALIZATION member names because lookups use
    /// lang.ToString() with reflection.
    /// </summary>
    public string en_us;
    public string ko_kr;
}

public class SpriteNameData
{
    public string key;
    public List<SpriteData> sprite;
}

public class SpriteData
{
    /// <summary>
    /// lang holds a LOCALIZATION name such as ko_kr.
    /// </summary>
    public string lang;
    public string spriteName = string.Empty;
    public float xScale = 1f;
    public float yScale = 1f;
}
