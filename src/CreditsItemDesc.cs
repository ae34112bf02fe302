/*
 * Holds one credits style (font size, spacing and font resource name) and resolves ItemFont by
 * loading the named prefab from Resources when none is cached, returning its UIFont or null.
 */
using UnityEngine;

public struct CreditsItemDesc
{
    public float FontSize;
    public float Offset;
    private GameObject FontPrefab;
    private string SavedFontName;
    public string FontName
    {
        set
        {
            SavedFontName = value;
        }
        get
        {
            return SavedFontName;
        }
    }

    public UIFont ItemFont
    {
        get
        {
            if(FontPrefab == null)
                FontPrefab = Resources.Load(SavedFontName) as GameObject;
            
            if(FontPrefab != null)
                return FontPrefab.GetComponent<UIFont>();
            else
                return null;
        }
    }
}
