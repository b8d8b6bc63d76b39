/*
 * Fills a row of IconBtn slots with links to other apps listed in a JSON array. SetBannerData
 * downloads the list and falls back first to the copy cached in PlayerPrefs, then to defualtData.
 * It caches the text it used and deserializes it. SetDatas then filters and ranks the entries, and
 * SetBtns binds them to the buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JsonFx.Json;

public class CrossBanner : MonoBehaviour
{
    const string DATAKEY = "CROSSBANNER";

    public IconBtn[] btns;

    public string wwwURL;               // 베너 json파일

    public TextAsset defualtData;

    public string appID;                // 프로젝트 특수문자 일 경우 pid로 해야 함.

    public List<CrossBannerInfo> dataInfos;

    public bool isStarted;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        // isStarted becomes true only once the data has been applied, so any Init call after that
        // does nothing.
        if(isStarted == false)
        {
            StartCoroutine("SetBannerData");
        } 
    }

    IEnumerator SetBannerData()
    {
        WWW www = new WWW(wwwURL);

        string dataStr = string.Empty;

        yield return www;

        // An empty response counts as a failure, just like a failed download.
        if(www.isDone && string.IsNullOrEmpty(www.text) == false)
        {
            Debug.Log("GET WWW DATA");
            dataStr = www.text;
        }
        else
        {
            Debug.Log("GET local DATA");
            dataStr = PlayerPrefs.GetString(DATAKEY, string.Empty);

            if(dataStr == string.Empty)
            {
                Debug.Log("GET defualtData DATA");
                dataStr = defualtData.text;
            }
        }

        www.Dispose();

        // Whatever text was used, fallback included, becomes the cached copy for the next run.
        PlayerPrefs.SetString(DATAKEY, dataStr);

        CrossBannerInfo[] _dataInfos = JsonReader.Deserialize<CrossBannerInfo[]>(dataStr);

        isStarted = true;

        SetDatas(_dataInfos);
    }

    private void SetDatas(CrossBannerInfo[] data)
    {
        dataInfos = new List<CrossBannerInfo>();

        foreach(CrossBannerInfo info in data)
        {
            
            // Skips this app's own entry and any entry whose Play Store link is empty or set to
            // -1.
            if (info.appID != appID)                                // 같은 게임이 아님
            {
                if(string.IsNullOrEmpty(info.playstore) || info.playstore == "-1")      // 구글 플레이가 존재하지 앟음
                {
                    continue;
                }

                dataInfos.Add(info);
            }
        }

        dataInfos.Sort((CrossBannerInfo r1, CrossBannerInfo r2) =>
        {
            // Sorts by appRank with the highest first, so ranks 3, 7, 5 become 7, 5, 3.
            return r2.appRank.CompareTo(r1.appRank);
        });

        SetBtns();
    }

    private void SetBtns()
    {
        for(int i=0; i<btns.Length; i++)
        {
            // With three buttons and two entries, buttons 0 and 1 get the entries and button 2 is
            // hidden.
            if(dataInfos.Count > i)
            {
                btns[i].gameObject.SetActive(true);
                btns[i].SetIconInfo(dataInfos[i]);
            }
            else
            {
                btns[i].gameObject.SetActive(false);
            }
        }
    }
}

public class CrossBannerInfo
{
    public string  iconURL;
    public string  appName;
    public string  appID;
    public string  playstore;
    public string  appstore;
    public int     appRank;
}
