/*
 * Recycles a fixed set of balloon objects forever. After one start, each cycle takes the next
 * balloon in turn, places it at a random spawn point and gives it a small negative gravity so it
 * rises, then waits 0.5 to 2 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BalloonSpawner : MonoBehaviour {

    public GameObject[] ballons;
    public Transform[] ballooonSpawnPositions;

    int ballonsUsed;
    float waitTime;
    int balloonLength;

    public void SpawnBalloons()
    {
        waitTime = 0.1f;
        balloonLength = ballons.Length;
        StartCoroutine(BalloonSpawning());
    }

    IEnumerator BalloonSpawning()
    {
        while (true)
        {
            yield return new WaitForSeconds(waitTime);

            // Wraps the index back to 0 once every balloon has been used, so the oldest one is
            // reused.
            if (ballonsUsed == balloonLength)
            {
                ballonsUsed = 0;
            }
            // Switching the balloon off and on again makes its OnEnable run, which resets its HP,
            // colour and size.
            ballons[ballonsUsed].SetActive(false);
            ballons[ballonsUsed].SetActive(true);
            // Indices 0 to 15 are drawn, so at least 16 spawn positions are needed.
            ballons[ballonsUsed].transform.position = ballooonSpawnPositions[Random.Range(0, 16)].position;


            // Gives a gravity scale between -0.02 and -0.005, so the balloon floats upward slowly.
            ballons[ballonsUsed].GetComponent<Rigidbody2D>().gravityScale = Random.Range(-0.005f, -0.02f);

            ballonsUsed++;

            waitTime = Random.Range(0.5f, 2f);
        }
    }
    
}
