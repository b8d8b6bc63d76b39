/*
 * Keeps the scene's character entries and, in Start, copies them into an array where each entry
 * sits at the slot given by its own index field. The static instance set in Awake lets other code
 * reach the lookups, which only work after Start has run.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {
	
	public CharInfo[] charInfoArr;
	public CharInfo[] sortCharInfoArr;
	
	#region Singleton  
	static CharacterManager _instance;
	public static CharacterManager instance{
		get{
			return _instance;
		}
	}
	#endregion

	void Awake(){
		_instance = this;
	}
	
	void Start () {
		// Each ci.index must lie between 0 and Length-1 or the assignment throws. A repeated index
		// is logged, and the later entry overwrites the earlier one.
		sortCharInfoArr = new CharInfo[charInfoArr.Length];
		foreach(CharInfo ci in charInfoArr){
			if(sortCharInfoArr[ci.index] != null){
				Debug.Log("ERR   "+ci.index);	
			}
			
			sortCharInfoArr[ci.index] = ci;
		}
		Debug.Log(sortCharInfoArr.Length);
	}
	
	public CharInfo GetCharacterInfo(int i){
		// Slot 0 is skipped, so valid i runs from 0 to Length-2. For example, with 5 entries i=3
		// returns slot 4, and i=4 logs an error and returns null.
		if(sortCharInfoArr == null || sortCharInfoArr.Length - 1 <= i){
			Debug.LogError("Out of Range");
			return null ;	
		}
		return sortCharInfoArr[i+1];
	}

	public int GetCharCount (){
		return sortCharInfoArr.Length - 1 ;
	}

}

[System.Serializable]
public class CharInfo{
	
	public string name = string.Empty;
	public int index;
	
	public string charName_kr = string.Empty ;
	public string charName_en = string.Empty;
	
	public int price;
	
	public bool isUseable;
	public  tk2dSpriteAnimation  sprAnim;
}
