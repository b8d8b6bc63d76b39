/*
 * Holds the player's persistent state as a lazily created singleton around one SavedData object.
 * It stores that state as JSON in PlayerPrefs and in a file in the temporary cache folder. The
 * stored text wraps the SavedData JSON together with a hash of it. Loading reads only PlayerPrefs
 * and falls back to fresh defaults when nothing is stored or the hash does not match. loadGameData
 * or setUserData must run before any accessor, since every accessor reads userData, and purchase
 * results arrive in OnPaymentComplete, which grants coins and saves.
 */
using UnityEngine;
using System.IO;
using JsonFx.Json;
using System.Text;
using System;
using Ixmezo;
using Ixmezo.utils;

//데이터를 담는 클래스
public class GameData
{
    private int _bestScore;
    /// <summary>
    /// Null until setUserData or loadGameData runs.
    /// </summary>
    public SavedData userData;

    private static GameData _instance = null;
    public static GameData instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameData();
            }
            return _instance;
        }
    }

    private string saveDataPath;

    #region getter & setter
    /// <summary>
    /// Setting this reports a finished run's score. The value is added to totalScore and kept as
    /// best only if it is higher. For example, best 30 and total 100 with a set of 20 gives best 30
    /// and total 120.
    /// </summary>
    public int bestScore
    {
        get
        {
            return userData.bestScore;
        }
        set
        {
            userData.totalScore += value;
            userData.bestScore = Mathf.Max(userData.bestScore, value);
        }
    }

    public int totalScore
    {
        get
        {
            return userData.totalScore;
        }
    }

    public int charIndex
    {
        get
        {
            return userData.charIndex;
        }
        set
        {
            userData.charIndex = value;
        }
    }

    public int coin
    {
        get
        {
            return userData.coin;
        }
    }
    #endregion

    /// <summary>
    /// A null argument installs the defaults from the SavedData constructor.
    /// </summary>
    public void setUserData(SavedData data = null)
    {
        if (data == null)
        {
            userData = new SavedData();
            
        }
        else
        {
            userData = data;
        }
    }

    /// <summary>
    /// Does not save. GameOver and ProductItem call saveGameData afterwards.
    /// </summary>
    public void addCoin(int n)
    {
        userData.coin += n;
    }

    public bool checkCoin(int n)
    {
        return (userData.coin >= n);
    }

    /// <summary>
    /// When the balance is short, it returns false and leaves the balance unchanged. On success it
    /// saves at once.
    /// </summary>
    public bool useCoin(int n)
    {
        if(!checkCoin(n))
        {
            Debug.Log("you need more coin!!");
            return false;
        }

        userData.coin -= n;
        saveGameData();
        return true;
        
    }
    
    private string getSaveDataPath()
    {
        if(saveDataPath == null)
        {
            // The path is computed once and then cached.
            saveDataPath = Application.temporaryCachePath + "/UserInfo.log"; 
        }
        return saveDataPath;
    }

    //데이터 파일 저장
    public void saveGameData()
    {
        // This local shadows the field, so instance.userData is what gets serialized.
        UserSaveData userData = new UserSaveData();
        userData.data = JsonWriter.Serialize(instance.userData);
        // The hash covers the inner JSON string exactly as written. loadGameData hashes that same
        // string before deserializing it.
        userData.securityCode = SecurityData.SHAstring(userData.data);
        string str = JsonWriter.Serialize(userData);
        File.WriteAllText(getSaveDataPath(), str);
        PlayerPrefs.SetString("saveGameData", str);
    }

    public void loadGameData()
    {
        // Only PlayerPrefs is read back here. The file written by saveGameData is not consulted.
        string data = PlayerPrefs.GetString("saveGameData",string.Empty);
        if (data == string.Empty)
        {
            setUserData();
            return;
        }

        UserSaveData loaded_userData = JsonReader.Deserialize<UserSaveData>(data);
        bool isCheater = false;
        // A hash mismatch discards the stored data and starts from defaults. The defaults are not
        // stored until the next saveGameData.
        if (SecurityData.SHAstring(loaded_userData.data) != loaded_userData.securityCode && !isCheater)
        {
            Debug.LogError("-----userInfo Sha1 Err");
            setUserData();
            return;
        }
        SavedData loaded_data = JsonReader.Deserialize<SavedData>(loaded_userData.data);
        setUserData(loaded_data);
    }

    #region char sys
    public int GetUseableCharCount()
    {
        return userData.useableCharIndexArr.Count;
    }

    public bool CheckUseableChar(int index)
    {
        return userData.useableCharIndexArr.Contains(index);
    }

    /// <summary>
    /// Saves even when the character is already in the list.
    /// </summary>
    public void AddUseableChar(int index)
    {
        if (!CheckUseableChar(index))
        {
            userData.useableCharIndexArr.Add(index);
        }
        saveGameData();
    }
    #endregion Char

    #region Payment
    // 결제 완료 후 호출되는 콜백함수입니다.
    public void OnPaymentComplete(PaymentHandlerInfo info)
    {
        // Only successful buy or missing-purchase results are handled, and only the first payment
        // in the array. The item is granted and then finished only when checkLocalAuth accepts it.
        if (info.isSuccess == true)
        {
            if (info.request == IxmezoPaymentGate.PAYMENT_REQUEST.REQ_BUY_ITEM || info.request == IxmezoPaymentGate.PAYMENT_REQUEST.REQ_MISSING_PURCHASE)
            {
                if (info.payments != null && info.payments.Length > 0)
                {
                    PaymentInfo paymentInfo = info.payments[0];

                    if (IxmezoPaymentGate.instance.checkLocalAuth(paymentInfo))
                    {
                        ProductItem(paymentInfo.productId);
                        IxmezoPaymentGate.instance.finishItem(paymentInfo);
                    }
                }
            }

        }
        else
        {
            // Any unsuccessful result shows the cancel message.
            PopupManager.instance.ShowMessage(LocalizationManager.instance.getText("PURCHASE_CANCEL"), null);
        }
    }

    /// <summary>
    /// Maps product ids to coin grants: ff_coin_1000 gives 500, ff_coin_6000 gives 3000 and
    /// ff_coin_14000 gives 7000. Other ids do nothing. Each grant shows the amount, saves and
    /// refreshes the UI.
    /// </summary>
    public void ProductItem(string id)
    {
        if (id == "ff_coin_1000")
        {
            PopupManager.instance.ShowMessage(string.Format(LocalizationManager.instance.getText("PURCHASE_COMPLETE"), 500), null);
            addCoin(500);
            saveGameData();
            UIManager.instance.UpdateInfo();
        }
        else if (id == "ff_coin_6000")
        {
            PopupManager.instance.ShowMessage(string.Format(LocalizationManager.instance.getText("PURCHASE_COMPLETE"), 3000), null);
            addCoin(3000);
            saveGameData();
            UIManager.instance.UpdateInfo();
        }
        else if (id == "ff_coin_14000")
        {
            PopupManager.instance.ShowMessage(string.Format(LocalizationManager.instance.getText("PURCHASE_COMPLETE"), 7000), null);
            addCoin(7000);
            saveGameData();
            UIManager.instance.UpdateInfo();
        }
    }
    #endregion
    

}
