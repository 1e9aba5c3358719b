/*
 * Keeps one weapon's round count in static fields shared by every instance, writes it as
 * "count/max" to a named label each frame, and resets reload_script_kriss.OnceReloaded when the
 * count is 0 or set to 15.
 */
using UnityEngine;
using UnityEngine.UI;

public class bullets_kriss : MonoBehaviour
{

	private bullets_kriss bullets;

	
	public static int Bullets = 15;

	public static int max_bullets = 15;

	public static void inc_bulets() {
		
		Bullets++;

	}


	// Use this for initialization
	void Start()
	{
		GameObject obj = GameObject.Find("txt_bullets_num");

		if (obj == null)
		{
			Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
		}


		bullets = obj.GetComponent<bullets_kriss>();

	

		Bullets = 0;
	}



	// Update is called once per frame
	void Update()
	{
		// The label is looked up by name every frame; with 7 rounds it reads "7/15".
		GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets.ToString() +  "/" + max_bullets.ToString();



		if(Bullets == 0) {

			reload_script_kriss.OnceReloaded = false;
			
		}


	}

	public void dec_bulets()
	{
		if (main_init._unlimitAmmo == false) { //NOTE: Unlimit Ammo
			Bullets--;

			// Clamp so the count stays at or above zero.
			if (Bullets < 0)
			{
				Bullets = 0;
			}
		}
	}

	public void set_bulets(int i)
	{
		Bullets = i;


		if (Bullets == 15) {
			
			reload_script_kriss.OnceReloaded = false;
		}

	}


}
