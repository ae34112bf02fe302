/*
 * Stores Time.time plus the configured delay at Start, then destroys its own GameObject on the
 * first frame Time.time reaches that moment.
 */
using UnityEngine;

public class DestroyAfterTime : MonoBehaviour
{

    public float timeToBeDestroy;
    private float timeRimaining;

	void Start ()
    {
        timeRimaining = Time.time + timeToBeDestroy;
	}
	
	void Update ()
    {
	    if(Time.time >= timeRimaining)
        {
            Destroy(this.gameObject);
        }
	}
}
