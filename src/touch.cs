/*
 * Steps through a countX by countY sprite-sheet texture at scrollSpeed frames per second and turns
 * the object to face the main camera horizontally.
 */
using UnityEngine;

[System.Serializable]
public class touch : MonoBehaviour {

	private Camera cameraToLookAt;
	public int scrollSpeed = 10;
	public int countX = 4;
	public int countY = 2;
	private float offsetX = 0;
	private float offsetY = 0;
	private Vector2 singleTexSize;
		
	 public virtual void Start ()
	{
		cameraToLookAt = Camera.main;
		singleTexSize = new Vector2(1.0F / countX, 1.0F / countY);
		this.renderer.material.mainTextureScale = singleTexSize;
	}
	
	 public virtual void Update ()
	{
		float index = Mathf.Floor(Time.time * scrollSpeed);
		offsetX = index/countX;
		// With countX 4 and countY 2, index 5 gives offsetX 1.25 and offsetY -(5-1)/2/4 = -0.5.
		offsetY = -(index - index%countX)/countY/countX;
		this.renderer.material.SetTextureOffset ("_MainTex", new Vector2(offsetX, offsetY));
		
		
		
		Vector3 targetAngle = cameraToLookAt.transform.position - this.transform.position;
		targetAngle.x = 0;
		targetAngle.z = 0;
		// The target keeps the camera's x and z at this object's height.
		this.transform.LookAt(cameraToLookAt.transform.position - targetAngle);
		this.transform.Rotate (90, 0, 0);
	}
}
