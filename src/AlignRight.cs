/*
 * Each time the object is enabled, this right-aligns its label for Arabic and left-aligns it for
 * every other language.
 */
using UnityEngine;

public class AlignRight : MonoBehaviour {
    void OnEnable()
    {
        if (Localization.language == "Arabic")
        {
            GetComponent<UILabel>().alignment = NGUIText.Alignment.Right;
        }
        else
        {
            GetComponent<UILabel>().alignment = NGUIText.Alignment.Left;
        }
    }
}
