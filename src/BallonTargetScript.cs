/*
 * Gives a pooled balloon target a random HP of 1 to 3 each time it is enabled, with HP setting
 * both its colour and its size. ReduceHP lowers HP by one per call and recolours the balloon. When
 * HP reaches zero, the balloon hides itself, reports its score and spawns a short-lived particle
 * effect.
 */
using UnityEngine;
using UnityEngine.UI;


public class BallonTargetScript : MonoBehaviour {

    int HP;
    int value;

    GameObject particles;

    private void OnEnable()
    {
        // The int overload of Random.Range excludes its upper bound, so HP is 1, 2 or 3; fewer
        // hits means a bigger balloon.
        HP = Random.Range(1, 4);
        if (HP == 1) {
            GetComponent<SpriteRenderer>().color = Color.yellow;
            transform.localScale = new Vector2(3f, 3f);
        }

        else if (HP == 2) {
            GetComponent<SpriteRenderer>().color = Color.magenta;
            transform.localScale = new Vector2(2f, 2f);
        }
   
        else {
            GetComponent<SpriteRenderer>().color = Color.red;
            transform.localScale = new Vector2(1.5f, 1.5f);
        }
        // The score is fixed at the starting HP, so a 3-HP balloon still pays 3 after two hits.
        value = HP;

        for(int i = 0; i < transform.childCount; i++)
        {
            // Removes any children left attached from an earlier activation before the balloon is
            // reused.
            Destroy(transform.GetChild(i).gameObject);        
        }

    }

    //SINGLE SHOT
    void ReduceHP()
    {
        
        HP--;

        if (HP == 2) {
            GetComponent<SpriteRenderer>().color = Color.magenta;
        }
        else if (HP == 1) {
            GetComponent<SpriteRenderer>().color = Color.yellow;
        }

        else if (HP == 0) {
            // Deactivating comes first, so the balloon stops taking hits before the score and
            // effects are handled.
            gameObject.SetActive(false);
                LevelManagerScript.Instance.ChangeComboAndScore(1, value);

            particles = Instantiate(LevelManagerScript.Instance.particles, transform.position, Quaternion.identity);
            Destroy(particles, 1.2f);
          
        }
    }

}
