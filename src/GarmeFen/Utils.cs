/*
 * Static helpers: a screen resolution read once and cached, a smoothing step that adapts to frame
 * time, and a minutes and seconds formatter. The resolution is stored in two static fields that
 * the Res getter fills on its first read.
 */
using UnityEngine;

namespace GarmeFen
{
    class Utils
    {
        static bool ComputedResolution = false;
        static Vector2 ComputedResolutionVector;

        //<PRIROLOR>
        internal static bool HighEndDevice()
        {
            // Always reports a high-end device.
            bool iad = true; 
            return iad;
        }
        //</PRIROLOR>

        static void ComputeResolution()
        {
            ComputedResolutionVector = new Vector2(Screen.currentResolution.width, Screen.currentResolution.height);
            ComputedResolution = true;
        }

        /// <summary>
        /// Computed on the first read only, so later resolution changes are not reflected.
        /// </summary>
        public static Vector2 Res
        {
            get
            {
                if (!ComputedResolution)
                    ComputeResolution();
                return ComputedResolutionVector;
            }
        }
		
		//<PRIROLOR>
		public static void ComputeInertia (ref float v0, float v1, float Ine)
		{
			float t = Time.deltaTime;
			// Example: Ine 0.1 and deltaTime 0.02 give k = 5, so v0 = (4.5 v0 + v1) / 5.5, moving
			// about 18% toward v1; if Ine is below half a frame, k = 0.5 and v0 becomes v1.
			float k = Mathf.Max(Ine, 0.5f * t) / t;
			v0 = (v0 * (k - 0.5f) + v1) / (k + 0.5f);
		}
		//</PRIROLOR>

        public static void DrawSquare(float X, float Y, Color SquareColor, float SquareSize)
        {
        }

        //<PRIROLOR>
        public static string GetTimeStringFromFloat(float a_time, bool a_displayMs = true)
        {
            // Compute Minutes
            int mins = (int)(a_time/60.0f);
			
            // Compute Seconds
            int seconds = (int)(a_time - mins * 60);
			
            // Compute MilliSeconds
            int ms = (int)((a_time - (int)a_time) * 1000);

            // Create a string for the HUD
            if(a_displayMs)
                return string.Format("{0:d2}:{1:d2}:{2:d3}", mins, seconds, ms);
            // Example: 125.5 gives 2 minutes, 5 seconds and 500 ms, so "02:05:500", or "02:05"
            // without milliseconds.
            return string.Format("{0:d2}:{1:d2}", mins, seconds);
        }
        //</PRIROLOR>
    }
}
