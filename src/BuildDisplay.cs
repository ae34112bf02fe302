/*
 * Shows "Build " plus strVersion in white on this object's GUIText, and disables itself when there
 * is none.
 */
using UnityEngine;

public class BuildDisplay : MonoBehaviour {

    public static string strVersion = "1.1";

	void Start () {

        if (!GetComponent<GUIText>())
        {
            this.enabled = false;
            return;
        }

        GetComponent<GUIText>().text = "Build "+strVersion;
        GetComponent<GUIText>().material.color = Color.white;

	}
	
	
}
