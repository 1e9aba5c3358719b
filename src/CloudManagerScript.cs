/*
 * Shows clouds from a fixed pool. GenerateCloud adds a cloud only while at most two are counted as
 * active. It cycles through the first four pool entries, gives each cloud the left and right
 * endpoints and calls Move on it. ClearSkies hides every cloud, moves them all to the left
 * position and resets both counters.
 */
using UnityEngine;

public class CloudManagerScript : MonoBehaviour {

    int cloudCtrl;

    public Color bridgeColor;
    public Color roadColor;
    public Color desertColor;
    public Sprite[] cloudSprites;

    public GameObject[] clouds;
    public GameObject leftPosition;
    public GameObject rightPosition;

    [HideInInspector]
    public int activeClouds;
    
    public void GenerateCloud () {
        // The check is done before incrementing, so up to three clouds can be counted as active at
        // once.
        if (activeClouds <= 2)
        {
            activeClouds++;

            // The index wraps at 4, so only clouds 0 to 3 are ever brought out by this method.
            if (cloudCtrl >= 4)
            {
                cloudCtrl = 0;
            }

            clouds[cloudCtrl].SetActive(true);
            // Stops any leftover movement on the reused cloud before it gets new endpoints and
            // starts again.
            clouds[cloudCtrl].GetComponent<CloudsScript>().StopAllCoroutines();

            clouds[cloudCtrl].GetComponent<CloudsScript>().leftPosition = leftPosition.transform;
            clouds[cloudCtrl].GetComponent<CloudsScript>().rightPosition = rightPosition.transform;

            clouds[cloudCtrl].GetComponent<CloudsScript>().Move();

            cloudCtrl++;
        }
    }

    public void ClearSkies()
    {
        for(int i = 0;i < clouds.Length; i++)
        {
            clouds[i].SetActive(false);
            clouds[i].transform.position = leftPosition.transform.position;
        }
        activeClouds = 0;
        cloudCtrl = 0;
    }
}
