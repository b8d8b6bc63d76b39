/*
 * Base UI panel whose Show and Hide toggle the GameObject and record visibility in isShow.
 */
using UnityEngine;

public class PanelView : MonoBehaviour {

	public bool isShow;
	
	public virtual void Show(){
		isShow = true;
		gameObject.SetActive(true);
	}
	
	public virtual void UpdateInfo(){
		
	}
	
	public void Hide(){
		isShow = false;
		gameObject.SetActive(false);
	}
}
