/*
 * Keeps the light off for delay seconds, then fades its intensity from the starting value to
 * finalIntensity over duration seconds, and can destroy the object afterwards.
 */
using UnityEngine;

[RequireComponent(typeof(Light))]
public class CFX_LightIntensityFade : MonoBehaviour
{
	public float delay = 0;
	public float duration = 1;
	public float finalIntensity = 0;
	
	private float baseIntensity;

	public bool autodestruct = false;
	private float lifetime;

	void Start ()
	{
		baseIntensity = GetComponent<Light>().intensity;
			
		if(delay > 0)
		{
			GetComponent<Light>().enabled = false;
		}
	}
	
	void Update()
	{
		if(delay > 0)
		{
			delay -= Time.deltaTime;
			if(delay <= 0)
			{
				GetComponent<Light>().enabled = true;
			}
		}
		else 
		{
			// The last Lerp uses a ratio below 1, so intensity can stop just short of
			// finalIntensity.
			if(lifetime/duration < 1)
			{	
				GetComponent<Light>().intensity = Mathf.Lerp(baseIntensity, finalIntensity, lifetime/duration);

				lifetime += Time.deltaTime;
			}
			else if(autodestruct)
			{
				Destroy(gameObject);
			}
		}
	}
}
