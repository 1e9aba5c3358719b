/*
 * Records where the first touch starts on Began, arms a swipe flag on Moved, drops it on
 * Stationary or Canceled, and on Ended stores the signed start-to-end distance in the static
 * length.
 */
using UnityEngine;

public class _swipeInterst : MonoBehaviour {
	
	/// <summary>
	/// Shared by all instances of this class and reset to zero whenever a touch begins.
	/// </summary>
	static public float length = 0;
	
	bool SW;
	
	Vector3 final;
	Vector3 startpos;
	Vector3 endpos;
	
	
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				
				Debug.Log ("TouchPhase.Began");
				
				final = Vector3.zero;
				length = 0;
				SW = false;
				
				startpos = new Vector3(Input.GetTouch(0).position.x, 0, Input.GetTouch(0).position.y);				
				
			}
		}
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				SW = true;
			}
		}
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Canceled)
			{
				SW = false;
			}
		}
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Stationary)
			{
				// A finger that pauses just before lifting clears the flag, so Ended leaves length
				// at zero.
				SW = false;
			}
		}
		
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				
				Debug.Log ("TouchPhase.Ended");
				
				
				if(SW == true)
				{
				
					endpos = new Vector3(Input.GetTouch(0).position.x, 0, Input.GetTouch(0).position.y);	

					final = endpos - startpos;

					// For example, start (100,0,200) and end (40,0,120) differ by (-60,0,-80),
					// giving a magnitude of 100, which is negated to -100 below.
					length = final.magnitude;
				
					if(startpos.x > endpos.x)
					{
						length = -length;
					}
				
				}
				
			}
		}
		
		
		
	}
}
