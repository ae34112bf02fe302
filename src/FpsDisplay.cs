/*
 * Shows an averaged frame rate and the screen resolution on a UILabel on the same object. When
 * MotionSkeleton is active, it also shows that system's capture rate. The label is refreshed and
 * recolored every updateInterval seconds.
 */
using UnityEngine;

public class FpsDisplay : MonoBehaviour
{
	public float	updateInterval = 0.5f;

	private float	accum = 0;
	private int		frames = 0;
	private float	timeleft;

	void Start()
	{
		if( !GetComponent<UILabel>() )
		{
			// Without a UILabel the component disables itself, so Update never runs.
			enabled = false;
			return;
		}
		
		timeleft = updateInterval;  
	}
	
	void Update()
	{
		timeleft -= Time.deltaTime;
		// This averages per-frame rates taken from unscaled time, while timeleft counts down in
		// scaled time.
		accum += 1f/Time.unscaledDeltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if( timeleft <= 0.0 )
		{
			// display two fractional digits (f2 format)
			float fps = accum/frames;
			string format = System.String.Format("{0:F2} FPS",fps);
			GetComponent<UILabel>().text = format;
			GetComponent<UILabel>().text += " ; " + Screen.currentResolution.width.ToString() + " ; " + Screen.currentResolution.height.ToString();
			if (MotionSkeleton.isActive() == true)
			{
				GetComponent<UILabel>().text += " | " + MotionSkeleton.getCaptureFPS() + " CAM FPS";
			}
			
			// Red below 10, yellow from 10 up to 30, green at 30 and above.
			if(fps < 10)
				GetComponent<UILabel>().material.color = Color.red;
			else if(fps < 30)
				GetComponent<UILabel>().material.color = Color.yellow;
			else
				GetComponent<UILabel>().material.color = Color.green;
			timeleft = updateInterval;
			accum = 0.0f;
			frames = 0;
		}
	}
}
