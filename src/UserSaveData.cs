/*
 * The envelope that GameData stores: the SavedData JSON text plus its hash, which is checked on
 * load.
 */
using UnityEngine;

public class UserSaveData{

    public string data;
    public string securityCode;

    public UserSaveData()
    {
    }
}
