/*
 * Launches ducks from a recycled pool. OnEnable stores the array sizes. GenerateDucks then starts
 * an endless loop that takes ducks in turn and places each one at a random start transform. It
 * pushes the duck toward that transform's first child and then waits spawnTime seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DuckManager : MonoBehaviour {

    public Transform[] duckPos; //line to raycast
    int duckPosLength;
    int duckPosCtrl;

    public GameObject[] ducks;
    int ducksLength;
    int duckCtl;

    [Range(1f,10f)]
    public float spawnTime; //max 10 spawn time
	// Use this for initialization
	void OnEnable () {
        // The lengths are read only here, so changes to either array after enable are not picked
        // up by the loop.
        duckPosLength = duckPos.Length;
        ducksLength = ducks.Length;
    }
	
	public void GenerateDucks() {

        StartCoroutine(_GenerateDucks());
    }


    IEnumerator _GenerateDucks()
    {
       
        while (true)
        {
            // The int overload of Random.Range excludes the upper bound, so any start position can
            // be chosen.
            duckPosCtrl = Random.Range(0, duckPosLength);

            // Switching the duck off and on again reruns its OnEnable, which resets its HP, size
            // and shrink effect.
            ducks[duckCtl].SetActive(false);
            ducks[duckCtl].SetActive(true);

            ducks[duckCtl].transform.position = duckPos[duckPosCtrl].position;

            //addforce towards the end position
            ducks[duckCtl].GetComponent<Rigidbody2D>().AddForce((duckPos[duckPosCtrl].GetChild(0).position - duckPos[duckPosCtrl].position) * Random.Range(0.3f, 0.6f),ForceMode2D.Impulse );

            // Round-robin over the pool: once the last duck is used, the index goes back to 0.
            duckCtl++;
            if (duckCtl == ducksLength)
            {
                duckCtl = 0;
            }
            yield return new WaitForSeconds(spawnTime);
        }
    }
}
