/*
 * Sets up the character's legacy Animation clips once at start, then picks idle, walk2 or run from
 * the speed that SelectAI sends through SendMessage("SetSpeed").
 */
using UnityEngine;

[System.Serializable]
public class SelectAnimation : MonoBehaviour {
	public float minimumWalkSpeed = 0.3f;
    /// <summary>
    /// With these thresholds the speeds 1 and 3 sent by SelectAI both play walk2, 0 plays idle, and
    /// only a speed above 4 plays run.
    /// </summary>
    public float minimumRunSpeed = 4f;
	
	public void Start() {
        //set the layer we need for each animation
		animation.wrapMode = WrapMode.Loop;
		animation["jumpstart"].layer = 1;
		animation["jumpstart"].wrapMode = WrapMode.ClampForever;
		animation["jump"].layer = 1;
		animation["jump"].wrapMode = WrapMode.Loop;
		animation["jumpend"].layer = 1;
		animation["jumpend"].wrapMode = WrapMode.Once;
		animation["jumpend2"].layer = 1;
		animation["jumpend2"].wrapMode = WrapMode.Once;

		// Each attack segment gets its own higher layer and plays once, so a segment cross-faded
		// in overrides the one before it.
		animation["duan01"].layer = 1;
		animation["duan02"].layer = 2;
		animation["duan03"].layer = 3;
		animation["duan04"].layer = 4;
		animation["duan05"].layer = 5;
		animation["duan01"].wrapMode=WrapMode.Once;
		animation["duan02"].wrapMode=WrapMode.Once;
		animation["duan03"].wrapMode=WrapMode.Once;
		animation["duan04"].wrapMode=WrapMode.Once;
		animation["duan05"].wrapMode=WrapMode.Once;

		animation["chang01"].layer = 1;
		animation["chang02"].layer = 2;
		animation["chang03"].layer = 3;
		animation["chang01"].wrapMode=WrapMode.Once;
		animation["chang02"].wrapMode=WrapMode.Once;
		animation["chang03"].wrapMode=WrapMode.Once;
		// Stopping first clears any clip already playing, so idle starts alone.
		animation.Stop ();
        animation.Play("idle");
	}
	
	//根据速度切换动画
	public void SetSpeed(float speed) {
		//跑步动画
		if (speed > minimumRunSpeed)
            animation.CrossFade("run", 0.3f);
		//走的控制 播放走的动画
		if (speed <= minimumRunSpeed)
			if (speed <= minimumWalkSpeed)
				
				animation.CrossFade("idle");
			else
				animation.CrossFade("walk2",0.2f);
    }

}
