/*
 * Makes the aim sway to show breathing. On enable it picks the transform to move and a sway range
 * based on the gun's tag. Each MoveAim call, unless the gun is reloading, starts a coroutine that
 * eases that transform toward a random nearby point. StopCoroutine ends any sway that is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class BreathBarScript : MonoBehaviour
{

    Transform aimTransform;
    Vector2 nextPos;

    bool shouldMove;
    float timeToMove;

    float minMove;
    float maxMove;

    private void OnEnable()
    {
        if (LevelManagerScript.Instance.aim.activeSelf)
        {
            aimTransform = LevelManagerScript.Instance.aimPos;
        }
        else
        {
            aimTransform = LevelManagerScript.Instance.gun.transform;
        }

        aimTransform = LevelManagerScript.Instance.gun.transform;

        // A gun tagged "Sniper" sways within ±0.25 on each axis; every other gun sways within
        // ±0.75.
        if (LevelManagerScript.Instance.gun.tag == "Sniper")
        {
            minMove = -0.25f;
            maxMove = 0.25f;
        }
        else
        {
            minMove = -0.75f;
            maxMove = 0.75f;
        }
    }

    void MoveAim()
    {
        //disabled in case if gun is reloading
        if (!LevelManagerScript.Instance.gunScript.reloading)
        {
            // Resets the shared timer so the new sway gets its full two seconds.
            timeToMove = 0;
            StartCoroutine(_MoveAim());
        }
    }


    IEnumerator _MoveAim()
    {

        // The target is offset from the current position, so repeated sways can drift further from
        // the starting point.
        nextPos = new Vector2(aimTransform.position.x + Random.Range(minMove, maxMove), aimTransform.position.y + Random.Range(minMove, maxMove));

        // The sway ends after two seconds of frame time, or earlier once x exactly reaches the
        // target.
        while (timeToMove < 2 )
        {
            timeToMove += Time.deltaTime;

            // Each frame covers 0.2·deltaTime of the remaining gap, about 0.33% at 60 fps, so the
            // drift is slow and eases out.
            aimTransform.position = Vector2.Lerp(aimTransform.position, nextPos, 0.2f * Time.deltaTime);
            if (aimTransform.position.x == nextPos.x)
            {
                timeToMove = 2;
            }
            yield return null;
        }

    }

    void StopCoroutine()
    {
        // Stops every coroutine on this component, not only the sway.
        StopAllCoroutines();
    }
}
