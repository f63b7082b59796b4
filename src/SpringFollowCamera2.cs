using UnityEngine;

// PLACEHOLDER: to be written (the camera's follow).
[System.Serializable]
public class SpringFollowCamera2 : MonoBehaviour
{
	public Transform target;
	public float huantime;
	public void SetTarget (Transform t) { target = t; }
}
