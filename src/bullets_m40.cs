/*
 * Keeps one static round count for the M40, shared by every instance, and writes it each frame as
 * "count/max" into the Text on the object named txt_bullets_num. Other scripts change the count
 * through inc_bulets, dec_bulets and set_bulets. An empty count or a set to exactly 30 clears
 * reload_script_m40.OnceReloaded.
 */
using UnityEngine;
using UnityEngine.UI;

public class bullets_m40 : MonoBehaviour
{
    private bullets_m40 bullets;

    public static int Bullets = 30;
    public static int max_bullets = 30;

    public static void inc_bulets()
    {
        Bullets++;
    }

    void Start()
    {
        GameObject obj = GameObject.Find("txt_bullets_num");

        if (obj == null)
        {
            Debug.LogError("Couldn't find an object with tag 'txt_bullets_num' . ");
        }
        else
        {
            bullets = obj.GetComponent<bullets_m40>();
        }

        // Because Bullets is static, each new instance resets the shared count from its initial 30
        // to 0.
        Bullets = 0;

    }


    void Update()
    {
        GameObject.Find("txt_bullets_num").GetComponent<Text>().text = Bullets.ToString() + "/" + max_bullets.ToString();

        if (Bullets == 0)
        {
            reload_script_m40.OnceReloaded = false;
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
            // With 0 rounds, decrementing gives -1, which is clamped back to 0.
            if (Bullets < 0)
            {
                Bullets = 0;
            }
        }
    }



    public void set_bulets(int i)
    {
        Bullets = i;
        if (Bullets == 30)
        {
            reload_script_m40.OnceReloaded = false;
        }
    }
}
