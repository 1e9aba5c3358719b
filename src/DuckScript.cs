/*
 * Sets up a duck target each time it is enabled. It draws a random HP of 1 to 3, picks a size from
 * it, clears its child objects and starts a slow shrink. ReduceHP scores and removes the duck in
 * one call, whatever its HP.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DuckScript : MonoBehaviour {

    int HP;
    int value;

    bool scaleDown;
    GameObject particles;

    private void OnEnable()
    {
        HP = Random.Range(1, 4);
        // Lower HP means a larger duck: HP 1 gives scale 3, HP 2 gives 2.5 and HP 3 gives 2.
        if (HP == 1)
        {
            transform.localScale = new Vector2(3f, 3f);
        }

        else if (HP == 2)
        {
            transform.localScale = new Vector2(2.5f, 2.5f);
        }

        else
        {
            transform.localScale = new Vector2(2f, 2f);
        }

        value = HP;

        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }

        StartCoroutine(ScaleDown());
    }

    //SINGLE SHOT

    void ReduceHP()
    {
        // A single hit pays the full value, which is equal to the starting HP.
        LevelManagerScript.Instance.ChangeComboAndScore(1, value);

        particles = Instantiate(LevelManagerScript.Instance.particles, transform.position, Quaternion.identity);
        Destroy(particles, 1.2f);
        // Deactivating the duck also stops its ScaleDown coroutine, as Unity does for inactive
        // objects.
        gameObject.SetActive(false);
    }

    IEnumerator ScaleDown()
    {
        scaleDown = true;
        // The shrink starts a quarter second after enable.
        yield return new WaitForSeconds(0.25f);


        while (scaleDown)
        {
            // Each frame moves the scale toward 1.25 by a fraction of 0.75·deltaTime, so the duck
            // slowly gets smaller as it flies.
            transform.localScale = Vector2.Lerp(transform.localScale, new Vector2(1.25f, 1.25f), 0.75f * Time.deltaTime);
            yield return null;
        }
    }
}
