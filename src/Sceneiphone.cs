/*
 * Each frame, matches the screen orientation to the device when it is held in either landscape
 * orientation; other orientations leave it unchanged.
 */
using UnityEngine;

[System.Serializable]
public class Sceneiphone : MonoBehaviour {
	
	public virtual void Update (){

	if(Input.deviceOrientation==DeviceOrientation.LandscapeLeft)
 	if(iPhoneSettings.screenOrientation!=iPhoneScreenOrientation.LandscapeLeft)
 	iPhoneSettings.screenOrientation=iPhoneScreenOrientation.LandscapeLeft;
	
	if(Input.deviceOrientation==DeviceOrientation.LandscapeRight)
 	if(iPhoneSettings.screenOrientation!=iPhoneScreenOrientation.LandscapeRight)
 	iPhoneSettings.screenOrientation=iPhoneScreenOrientation.LandscapeRight;
}
	
	/// <summary>
	/// Keeps this object alive across level loads, so orientation tracking continues in every
	/// scene.
	/// </summary>
	public virtual void Awake () {DontDestroyOnLoad (this);}
}
