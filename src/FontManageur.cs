/*
 * Picks and caches the UIFont that matches the current localization language. ChangeFont releases
 * any cached font and then loads a font prefab from Resources by exact language name, falling back
 * to the Latin font. GetCurrentFont loads lazily from Localization.language when nothing is
 * cached. Awake copies the Inspector font name strings into static fields shared by all instances.
 */
using UnityEngine;

class FontManageur : MonoBehaviour
{


    public string normalFont;
    public string arabicFont;
    public string syriliqueFont;
    public string simplifiedChinese;
    public string traditionalChinese;
    public string thai;
    public string hindi;

    private static string NormalFont=null;
    private static string ArabicFont;
    private static string SyriliqueFont;
    private static string SimplifiedChinese;
    private static string TraditionalChinese;
    private static string Thai;
    private static string Hindi;


    private static UIFont _currentFont;
    
    
    void Awake()
    {
        
        NormalFont = normalFont;
        ArabicFont = arabicFont;
        SyriliqueFont = syriliqueFont;
        SimplifiedChinese = simplifiedChinese;
        TraditionalChinese = traditionalChinese;
        Thai = thai;
        Hindi = hindi;
    }



    /// <summary>
    /// Only acts when a font is cached: it drops the static reference and asks Unity to unload
    /// unreferenced assets, so the old font is freed only once no other object still holds it.
    /// </summary>
    internal static void UnloadCurrentFont()
    {
        if (_currentFont != null)
        {
            _currentFont = null;
            Resources.UnloadUnusedAssets();
        }
    }
    /// <summary>
    /// Compares exact language names. Russian and Bulgarian share the Cyrillic font, and any
    /// unmatched name, including null, gets the Latin font. Each matching branch returns straight
    /// after loading, so only one font is ever cached.
    /// </summary>
    internal static void ChangeFont(string newLanguage)
    {
        // Releases the previous font before its replacement is loaded.
        UnloadCurrentFont();

        if (newLanguage == "Arabic")
        {
            _currentFont = (Resources.Load("Font/IOS/ArabicFont") as GameObject).GetComponent<UIFont>();
            return;
        }



        if (newLanguage == "Russian" || newLanguage == "Bulgarian")
        {
            _currentFont = (Resources.Load("Font/IOS/SyriliqueFont") as GameObject).GetComponent<UIFont>();
            return;
        }


        if (newLanguage == "SimpChinese")
        {
            _currentFont = (Resources.Load("Font/IOS/SimplC") as GameObject).GetComponent<UIFont>();
            return;
        }



        if (newLanguage == "TradChinese")
        {
            _currentFont = (Resources.Load("Font/IOS/tradC") as GameObject).GetComponent<UIFont>();
            return;
        }



        if (newLanguage == "Thai")
        {
            _currentFont = (Resources.Load("Font/IOS/Thai") as GameObject).GetComponent<UIFont>();
            return;
        }



        if (newLanguage == "Hindi")
        {
            _currentFont = (Resources.Load("Font/IOS/Hindi") as GameObject).GetComponent<UIFont>();
            return;
        }


        var defaultFront = Resources.Load("Font/IOS/LatinFont");


        _currentFont = (Resources.Load("Font/IOS/LatinFont") as GameObject).GetComponent<UIFont>();



    }

    /// <summary>
    /// Loads the font for Localization.language on first use and after UnloadCurrentFont, so
    /// callers never receive a null font unless loading itself fails.
    /// </summary>
    internal static UIFont GetCurrentFont()
    {   
        
        if (_currentFont == null)
        {
            ChangeFont( Localization.language );
        }
        return _currentFont;
    }

}
