using System.Collections;
using UnityEngine;

public class CloudsScript : MonoBehaviour {

    public Transform leftPosition;
    public Transform rightPosition;

    public void Move()
    {
        StartCoroutine(_Move());
    }

    IEnumerator _Move()
    {
        // Drifts right at one unit a second, then waits at the left edge for its next pass.
        while (transform.position.x < rightPosition.position.x)
        {
            transform.position = new Vector2(transform.position.x + Time.deltaTime, transform.position.y);
            yield return null;
        }
        transform.position = leftPosition.position;
        transform.parent.GetComponent<CloudManagerScript>().activeClouds--;
        gameObject.SetActive(false);
    }
}
