/*
 * Holds the static round count for the 556 weapon, and each frame shows it against max_bullets, as
 * in "12/30", in the Text of the object named txt_bullets_num. Callers fire through dec_bulets
 * (skipped while main_init._unlimitAmmo is set) and refill through set_bulets or inc_bulets.
 * Reaching 0, or a set to exactly 30, clears reload_script_556.OnceReloaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class bullets_s556 : MonoBehaviour
{

    private bullets_s556 bullets;

    public static int Bullets = 30;
    public static int max_bullets = 30;

    public static void inc_bulets()
    {
        Bullets++;
    }

	void Start ()
    {
        GameObject obj = GameObject.Find("txt_bullets_num");

        if(obj == null)
        {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }
        else
        {
            bullets = obj.GetComponent<bullets_s556>();
        }

        // Being static, the count is shared, so this sets the magazine empty for all instances at
        // start.
        Bullets = 0;
    }
	
	
	void Update ()
    {
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets.ToString()+"/"+max_bullets.ToString();

        if (Bullets == 0)
        {
            reload_script_556.OnceReloaded = false;
        }
    }

    public void dec_bulets()
    {
        if (main_init._unlimitAmmo)
        {

        }
        else
        {
            Bullets--;
            if (Bullets < 0)
            {
                Bullets = 0;
            }
        }
    }

    public void set_bulets(int i)
    {
        Bullets = i;
        // Only the exact value 30 counts here, so a set to max_bullets clears the flag only while
        // max_bullets is 30.
        if (Bullets == 30)
        {
            reload_script_556.OnceReloaded = false;
        }
    }
}
