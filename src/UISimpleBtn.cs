/*
 * Button wrapper that registers with UIEventListener on Start and forwards each click to
 * clickHandler, then to clickHandlerWithIndex with index, skipping whichever is null.
 */
using UnityEngine;
using System;

public class UISimpleBtn : MonoBehaviour {

	public Action clickHandler;
	public Action<int> clickHandlerWithIndex;
	public int index = -1;
	
	void Start () {
		init();
	}
	
	public virtual void init()
	{
		UIEventListener.Get(gameObject).onClick = onClick;
	}
	
	public virtual void Show(){
		gameObject.SetActive(true);
	}
	
	public virtual void Hide(){
		gameObject.SetActive(false);
	}

	protected virtual void onClick(GameObject go){
		if(clickHandler != null)
		{
			clickHandler();
		}
		if(clickHandlerWithIndex != null)
		{
			clickHandlerWithIndex(index);
		}
	}
	
}
