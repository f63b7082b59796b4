/*
 * Deactivates this object and its children at Start unless the loaded scene has build index 4.
 */
using UnityEngine;
using System;

[Serializable]
public class LoadedUI : MonoBehaviour
{
	//初始化幕次而存在
	public virtual void  Start (){
		if(Application.loadedLevel != 4)
			gameObject.SetActiveRecursively(false);
	}

	public virtual void  Update (){
	}
	public virtual void Main ()
	{
	}
}
