/*
 * Walks the player through a screenshot flow using a popup label and three arrows. initTuto shows
 * the popup with the first arrow and subscribes to EventManager events. Selecting a screenshot
 * moves the popup to targets[0] with the save hint. Saving moves it to targets[1] with the close
 * hint and shows CloseScreen. Hiding the preview closes the popup and reveals BTNext. The
 * subscriptions are removed in OnDestroy.
 */
using UnityEngine;


public class TutoScreenShot : MonoBehaviour
{
   
    public Transform[] targets;
    public UILabel labelTuto;
    public GameObject popUp;
    public GameObject[] Arrow;
    [SerializeField]
    private float marginH;
    [SerializeField]
    private float marginV;
    public BKButton CloseScreen;
    public BKButton BTNext;
    private Vector3 targetPosition = Vector3.zero;
    

    public void initTuto()
    {
        showPanel(true);
        RegisterForEvents();
        CloseScreen.gameObject.SetActive(false);
        BTNext.gameObject.SetActive(false);

    }


    /// <summary>
    /// Arrow needs at least three entries; both showing and hiding reset the arrows to the first
    /// one.
    /// </summary>
    public void showPanel(bool show)
    {
        popUp.SetActive(show);
        gameObject.SetActive(show);
        Arrow[0].SetActive(true);
        Arrow[1].SetActive(false);
        Arrow[2].SetActive(false);
    }

    protected void RegisterForEvents()
    {
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("SaveScreen", OnSaveScreenButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("SelectScreenshot", OnScreenSelectedButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("HidPreview", OnHidePreviewButtonPressed);
    }

    protected void UnregisterForEvents()
    {
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("SaveScreen", OnSaveScreenButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("SelectScreenshot", OnScreenSelectedButtonPressed);
        Singleton<JalleTix>.Instance.EventManager.UnregisterForEvent("HidPreview", OnHidePreviewButtonPressed);
    }

    void OnSaveScreenButtonPressed(BKEventParameter args)
    {
        labelTuto.text = Localization.Get("TUTO_SCREEN_SHOT_CLOSE");
        // For Arabic, the text is swapped around its first X, e.g. "A X B" becomes " B X A ". The
        // text must contain an X, and anything after a second X is dropped.
        if (Localization.language.Equals("Arabic"))
        {
            string[] txt =labelTuto.text.Split('X');
            labelTuto.text = txt[1] + " X " + txt[0];
        }
        nextTarget(1);
        Arrow[1].SetActive(false);
        Arrow[2].SetActive(true);
        CloseScreen.gameObject.SetActive(true);
    }

    void OnScreenSelectedButtonPressed(BKEventParameter args)
    {
        labelTuto.text = Localization.Get("TUTO_SCREEN_SHOT_SAVE");
        nextTarget(0);
        Arrow[0].SetActive(false);
        Arrow[1].SetActive(true);
       
    }

    void OnHidePreviewButtonPressed(BKEventParameter args)
    {
        Arrow[2].SetActive(false);
        showPanel(false);
        BTNext.gameObject.SetActive(true);
    }
    /// <summary>
    /// Reparents the popup under the chosen target, then tweens it over one second to the (marginH,
    /// marginV) offset, and refreshes the label font for the current language.
    /// </summary>
    void nextTarget( int target)
    {
       transform.rotation =new Quaternion(0,0,0,0);
        Vector3 Offset = new Vector3(marginH,marginV,0); 
        transform.parent = targets[target];

       TweenPosition tween= TweenPosition.Begin(gameObject, 1, Offset);
       tween.delay = 0;
        labelTuto.bitmapFont = FontManageur.GetCurrentFont();
    }

    void OnDestroy()
    {
        UnregisterForEvents();
    }


  
}
