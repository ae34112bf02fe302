/*
 * Loads screenshot files from a folder under persistent data each time the panel is enabled,
 * builds a three-column grid of previews from the last files in the directory listing, and shows a
 * selected one full size. OnEnable reads the files, and createNewPreview turns each file into a
 * texture and a preview instance. Event handlers registered on enable move a shared selection
 * index, which setScreenshotView clamps and uses to pick the displayed texture. destroyAllPrefab
 * frees instances and textures on re-enable, disable and destroy, so previews are rebuilt for each
 * enabled period.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

internal class GalleryPanel : BKMenuPanel
{
    public UITexture screenShotView;
    public TweenAlpha screenSHotViewTween;
    public GameObject photoContener;
    public GameObject prefab;
    public UILabel labelNoDirectory;
    public UIScrollBar scrollbar;

    /// <summary>
    /// Share of the UI root height, and of the screen width converted to root units, that the
    /// full-size view fills.
    /// </summary>
    [Range(0f,1f)]
    public float pourcentageSizeOfScreen = 0.8f;
    /// <summary>
    /// Stays -1 until a preview is selected; setScreenshotView pulls it back to the last preview
    /// when it leaves the valid range.
    /// </summary>
    private int indexCurrrentSelectedScreenshot = -1;

    public int numberMaxOfPhoto = 9;    //the maximum number of screenshots displayed
    private List<GameObject> allInstance;
    private string path;
    private string[] nameOfFile;
    private int size;
    private int currentNumberPhotos;
    public GameObject[] arrows;
    private List<Texture2D> photos;

    protected override void Awake()
    {
        base.Awake();
        path = Application.persistentDataPath + "/Ben10Screenshots";

        UIRoot root = NGUITools.FindInParents<UIRoot>(gameObject);

        // Converts screen pixels into the UI root's virtual units so the view keeps the screen's
        // aspect. Example: activeHeight 1536 on a 1024x768 screen gives 2, so width is 1024*2*0.8
        // = 1638 and height is 1536*0.8 = 1229.
        float pixelSizeAdjustment = root.activeHeight / (float)Screen.height;
        screenShotView.height = Mathf.RoundToInt(root.activeHeight * pourcentageSizeOfScreen);
        screenShotView.width = Mathf.RoundToInt(Screen.width * pixelSizeAdjustment * pourcentageSizeOfScreen);

        if(Application.platform == RuntimePlatform.Android)
        {
            path = Application.persistentDataPath + "/Ben10Screenshots";
        }
        allInstance = new List<GameObject>();
    }

    private void OnEnable()
    {
        Debug.Log("Enable");        
        // Recreated on every enable because destroyAllPrefab can leave it null.
        photos = new List<Texture2D>();
        RegisterForEvents();
        labelNoDirectory.gameObject.SetActive(false);
        // A missing folder and an empty folder both show the no-directory label.
        if (Directory.Exists(path))
        {
            nameOfFile = Directory.GetFiles(path);
            Debug.Log(nameOfFile.Length);
            if (nameOfFile.Length == 0)
            {
                labelNoDirectory.gameObject.SetActive(true);
            }
            else
            {
                // Clears previews from an earlier enable before rebuilding.
                destroyAllPrefab();

                size = nameOfFile.Length;
                // Only the tail of the listing is kept: with 12 files and a maximum of 9, files 3
                // to 11 are used.
                currentNumberPhotos = Mathf.Min(size, numberMaxOfPhoto);

                float sensX = -500.0f;    //need to change when the number of element in a row is changing
                float sensY = 830.0f;    //need to change when the number of element in a row is changing

                for (int i = 0; i < currentNumberPhotos; i++)
                {
                    // Every third preview starts a new row, so x resets to -500 and y drops by
                    // 365. The first row sits at y 465 with x -500, 0 and 500, and the second row
                    // at y 100.
                    if (i % 3 == 0) //3 elements in a row
                    {
                        sensX = -500.0f;
                        sensY -= 365.0f;
                    }
                    else
                    {
                        sensX += 500.0f;
                    }

                    createNewPreview(i, sensX, sensY);
                }
                StartCoroutine(refreshScrollBar());
            }
        }
        else
        {
            labelNoDirectory.gameObject.SetActive(true);
        }
    }

    IEnumerator refreshScrollBar()
    {
        // Waits two frames before fixing the scroll bar size at 0.9.
        yield return null;
        yield return null;
        scrollbar.barSize = 0.9f;
    }

    /// <summary>
    /// Reads the file for slot i, counted from the start of the kept tail, and decodes it into a
    /// new texture; LoadImage replaces the 2x2 size. It then instantiates a preview under the
    /// container at the given local position. The slot index is stored as the button's string
    /// argument, which OnScreenSelectedButtonPressed parses back into the selection index.
    /// </summary>
    private void createNewPreview(int i, float positionX, float positionY)
    {
        Debug.Log("<b> Gallery : </b>" + nameOfFile[size - currentNumberPhotos + i]);
        byte[] byteTexture = File.ReadAllBytes(nameOfFile[size - currentNumberPhotos + i]);

        photos.Add(new Texture2D(2, 2));
        photos[photos.Count - 1].LoadImage(byteTexture);
        
        allInstance.Insert(i, Instantiate(prefab, photoContener.transform) as GameObject);
        allInstance[i].transform.localPosition = new Vector3(positionX, positionY);
        allInstance[i].GetComponentInChildren<UITexture>().mainTexture = photos[photos.Count - 1];
        allInstance[i].GetComponentInChildren<BKButton>().strArg = i.ToString();
    }

    protected override void OnTransitionOutComplete()
    {
        base.OnTransitionOutComplete();
    }

    /// <summary>
    /// Destroys each preview together with the texture at the same index, then empties both lists.
    /// photos is left null, so OnEnable recreates it before any preview is built. Does nothing when
    /// there are no instances.
    /// </summary>
    private void destroyAllPrefab()
    {
        if (allInstance != null && allInstance.Count > 0)
        {
            for (int i = 0; i < allInstance.Count; i++)
            {
                Destroy(allInstance[i]);
                Destroy(photos[i]);
            }
            allInstance.Clear();
            size = 0;
            photos.Clear();
            photos = null;
        }
    }

    private void OnDisable()
    {
        UnregisterForEvents();
        destroyAllPrefab();
    }

    private void OnDestroy()
    {
        destroyAllPrefab();
    }

    /// <summary>
    /// Binds the gallery's named events to their handlers. Paired with UnregisterForEvents in
    /// OnDisable.
    /// </summary>
    protected void RegisterForEvents()
    {        
        JalleTix.Instance.EventManager.RegisterForEvent("SelectScreenshot", OnScreenSelectedButtonPressed);        
        JalleTix.Instance.EventManager.RegisterForEvent("HidPreview", OnHidePreviewButtonPressed);
        JalleTix.Instance.EventManager.RegisterForEvent("NextPhoto", nextScreenshot);
        JalleTix.Instance.EventManager.RegisterForEvent("PreviousPhoto", previousScreenshot);
    }

    protected void UnregisterForEvents()
    {
        JalleTix.Instance.EventManager.UnregisterForEvent("SelectScreenshot", OnScreenSelectedButtonPressed);        
        JalleTix.Instance.EventManager.UnregisterForEvent("HidPreview", OnHidePreviewButtonPressed);
        JalleTix.Instance.EventManager.UnregisterForEvent("NextPhoto", nextScreenshot);
        JalleTix.Instance.EventManager.UnregisterForEvent("PreviousPhoto", previousScreenshot);
    }

    private void OnScreenSelectedButtonPressed(BKEventParameter args)
    {
        screenSHotViewTween.enabled = true;
        screenSHotViewTween.PlayForward();
        // The string argument is the slot index stored on the preview button in createNewPreview.
        indexCurrrentSelectedScreenshot = int.Parse(args.strArgs);
        setScreenshotView();
    }

    private void OnHidePreviewButtonPressed(BKEventParameter args)
    {
        screenSHotViewTween.PlayReverse();
    }

    private void nextScreenshot(BKEventParameter args)
    {        
        // No bounds check here, because setScreenshotView clamps the index.
        indexCurrrentSelectedScreenshot++;
        setScreenshotView();
    }

    private void previousScreenshot(BKEventParameter args)
    {
        indexCurrrentSelectedScreenshot--;
        setScreenshotView();
    }

    /// <summary>
    /// Hides arrows[0] on the first preview and arrows[1] on the last. An index outside 0 to
    /// currentNumberPhotos-1 becomes the last preview and the arrows are left as they are. With 5
    /// previews, going next from 4 gives 5, which is set back to 4.
    /// </summary>
    private void setScreenshotView()
    {
        if (indexCurrrentSelectedScreenshot >= 0 && indexCurrrentSelectedScreenshot < currentNumberPhotos)
        {
            arrows[1].SetActive(true);
            if (indexCurrrentSelectedScreenshot == 0)
            {
                arrows[0].SetActive(false);
            }
            else
            {
                arrows[0].SetActive(true);
            }

            if (indexCurrrentSelectedScreenshot == currentNumberPhotos - 1)
            {
                arrows[1].SetActive(false);
            }
            else
            {
                arrows[1].SetActive(true);
            }
        }
        else
        {
            indexCurrrentSelectedScreenshot = currentNumberPhotos - 1;
        }
        
        screenShotView.mainTexture = allInstance[indexCurrrentSelectedScreenshot].GetComponentInChildren<UITexture>().mainTexture;
    }
}
