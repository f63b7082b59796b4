/*
 * Turns the first touch's vertical drag into a per-frame scroll value y, with coasting after
 * release. s is the state: 4 is idle before any touch (y held at 1), 0 is tracking and 3 is
 * coasting.
 */
using UnityEngine;
[System.Serializable]
public class touch2 : MonoBehaviour {
	
	
	public int  y;
	public int  s;
	public float  v;
	public float mt;
	public int nt;
	public int t;
	
	public touch2() {
		
		mt=0.1f;
		
		}
	
	public virtual void Awake () {
		
		s=4;
		
		nt=(int)Time.time;
		
	}
	public virtual void Update () {
		// Touches are ignored until a second after Awake, measured from the whole-second value in
		// nt.
		if(Input.touchCount!=0&&!(nt+1>=Time.time))
		{
			y=0;
			if(Input.GetTouch(0).phase==TouchPhase.Began)
			{
			
				y=0;
				mt=0;
				v=0;
				if(!(t+1>=Time.time))
			 s=0;
			}
			
			
			if(Input.GetTouch(0).phase==TouchPhase.Moved)
			{
				y=	(int)Input.GetTouch(0).deltaPosition.y;
				mt+=Input.GetTouch(0).deltaTime;
			}
			if(Input.GetTouch(0).phase==TouchPhase.Stationary)
				y=0;
			if(Input.GetTouch(0).phase==TouchPhase.Ended)
			{
				mt+=Input.GetTouch(0).deltaTime;
				// The release speed is the accumulated move time times the last vertical delta.
				v=mt*Input.GetTouch(0).deltaPosition.y;
				if(!(t+1>=Time.time))
				s=3;
			}
			
		}
		
		
	/////////////////惯性滑动
		
		
		if(s==3)
		{
			y=	(int)v;
		
		
			// Coasting shrinks |v| by 0.1 per frame and reports the truncated v as y. A release v
			// of 2.0 takes about 20 frames to reach state 0.
			if(v>0.1f)
		v-=0.1f;
		else
		if(v<-0.1f)
		v+=0.1f;
		else
		s=0;
			
		}	
		
		if(s==4)
		y=1;
	}

	public virtual void Main () {}
}
