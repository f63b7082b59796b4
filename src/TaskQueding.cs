/*
 * At start, finds a Taskwork in the scene and makes it UIB's invoke target.
 */
using UnityEngine;

[System.Serializable]
public class TaskQueding : MonoBehaviour
{
	public UIButton UIB;
	public Taskwork TK;
	
	public virtual void Start ()
	{
		this.TK = FindObjectOfType( typeof( Taskwork ) ) as Taskwork;
		this.UIB.scriptWithMethodToInvoke = TK;
	}
	
	public virtual void Update ()
	{
		
	}
}
