/*
 * Turns the first touch into a signed swipe length in the static length field: Began stores the
 * start point and resets length, Moved arms a flag that Stationary or Canceled clear, and Ended
 * measures only while the flag is armed.
 */
using UnityEngine;

public class _swipe : MonoBehaviour {
	
	/// <summary>
	/// Static, so every instance of this component shares one value.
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
				
				// Screen y goes into z, which keeps the swipe in the x–z plane.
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

					length = final.magnitude;
				
					// Leftward swipes come out negative: with start x 100, end x 40 and a distance
					// of 100, length becomes -100.
					if(startpos.x > endpos.x)
					{
						length = -length;
					}
				
				}
				
			}
		}
		
		
		
	}
}
