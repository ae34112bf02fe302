using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenshotTests : GameTest
{
    private static void Fire(string key, string arg)
    {
        Singleton<JalleTix>.Instance.EventManager.FireEvent(key, new BKEventParameter { strArgs = arg });
    }

    private static T Named<T>(GameObject go, string name) where T : BKPanel
    {
        go.name = name;
        return go.AddComponent<T>();
    }

    /// <summary>The boot, what the level scene holds that the mode's start reads, then the mode in its
    /// play state.</summary>
    private static Ben10GameMode Level()
    {
        Boot.BuildEntryPoint();
        RunFrames(3);
        TestScene.BuildUIRoot();
        GameObject inputs = new GameObject("InputSettings");
        // The object is inactive while the camera and InputSettings are added, so Unity runs
        // neither Awake until both are in place.
        inputs.SetActive(false);
        TestScene.Child<InputCamera>(inputs, "Camera");
        inputs.AddComponent<InputSettings>();
        inputs.SetActive(true);
        // The level is selected before the mode is built, because the mode's start reads it.
        Singleton<JalleTix>.Instance.GameManager.SetLevelSelected("W1L1");
        new GameObject("Feedback").AddComponent<Ben10FeedbackManager>();
        new GameObject("Scene").tag = "Scene";
        new GameObject("Traps").AddComponent<Gameplay.TrapManageur>();
        MiscScene.Panels(p => Named<BKPanel>(p, "PausePanel"), p => Named<BKPanel>(p, "HomeConfirmationPanel"));
        GameObject go = new GameObject("Ben10GameMode");
        go.SetActive(false);
        MiscScene.State<TransitionState>(go).duration = 1000f;
        return MiscScene.Mode<Ben10GameMode>(go.GetComponent<TransitionState>());
    }

    [Fact]
    public void ShotsTakenInALevelShowWatermarkedInTheResultsAndTheChosenOneIsSaved()
    {
        Ben10GameMode mode = Level();
        Gameplay.HealthManager hero = new GameObject("Hero").AddComponent<Gameplay.HealthManager>();
        // Three hits of 30 damage produce exactly one screenshot.
        for (int i = 0; i < 3; i++) hero.TakeDamage(30);
        Assert.Single(mode.screenshotList);

        ResultPanel results = null;
        MiscScene.Panels(go =>
        {
            results = go.AddComponent<ResultPanel>();
            results.ScoreLabel = TestScene.Child<UILabel>(go, "Score");
            results.HighScorePointLabel = TestScene.Child<UILabel>(go, "HighScore");
            results.TitleLabel = TestScene.Child<UILabel>(go, "Title");
            results.screenshotPreview = TestScene.Child<UITexture>(go, "Preview");
            // There are two miniature slots for one shot, so the second slot's parent stays
            // hidden.
            results.screenshotPreviewMiniatures = new UITexture[2];
            for (int i = 0; i < 2; i++)
            {
                results.screenshotPreviewMiniatures[i] = TestScene.Child<UITexture>(new GameObject("Slot" + i), "Miniature");
                results.screenshotPreviewMiniatures[i].transform.parent.parent = go.transform;
                results.screenshotPreviewMiniatures[i].gameObject.AddComponent<BKButton>().eventKey = "SelectScreenshot";
            }
            results.starScore = new UISprite[0];
            results.tweenPanel = TestScene.Child<TweenAlpha>(go, "PreviewTween");
            results.saveButton = TestScene.Child<BKButton>(go, "Save");
            results.saveButton.eventKey = "SaveScreen";
            results.arrowsScreenShot = new[] { new GameObject("Back"), new GameObject("Forward") };
            return results;
        });
        Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("ResultPanel");
        RunFrames(15);

        Texture2D shot = mode.screenshotList[0];
        Assert.Same(shot, results.screenshotPreviewMiniatures[0].mainTexture);
        // GetPixel counts y from the bottom, so these pixels sit near the top-right corner where
        // the watermark is checked.
        Assert.Equal(Color.white, shot.GetPixel(Screen.width - 10, Screen.height - 12));
        Assert.Equal(Color.black, shot.GetPixel(Screen.width - 20, Screen.height - 12));
        Assert.False(results.screenshotPreviewMiniatures[1].transform.parent.gameObject.activeSelf);
        Assert.Equal(Localization.Get("GAME_HUB_WIN"), results.TitleLabel.text);

        results.screenshotPreviewMiniatures[0].SendMessage("OnClick");
        Assert.Same(shot, results.screenshotPreview.mainTexture);
        // Saving writes one file into DataDir/Ben10Screenshots at full screen width, then hides
        // the save button.
        results.saveButton.SendMessage("OnClick");
        string[] saved = Directory.GetFiles(Path.Combine(DataDir, "Ben10Screenshots"));
        Assert.Single(saved);
        // LoadImage resizes the 2x2 texture to the image it reads.
        Texture2D read = new Texture2D(2, 2);
        read.LoadImage(File.ReadAllBytes(saved[0]));
        Assert.Equal(Screen.width, read.width);
        Assert.False(results.saveButton.gameObject.activeSelf);
    }

    [Fact]
    public void GalleryShowsTheSavedPhotosBrowsesThemAndTellsWhenNoneIsSaved()
    {
        GalleryPanel gallery = null;
        TestScene.BuildUIRoot();
        MiscScene.Panels(go =>
        {
            gallery = go.AddComponent<GalleryPanel>();
            gallery.screenShotView = TestScene.Child<UITexture>(go, "View");
            gallery.screenSHotViewTween = TestScene.Child<TweenAlpha>(go, "ViewTween");
            gallery.photoContener = new GameObject("Photos");
            gallery.photoContener.transform.parent = go.transform;
            gallery.prefab = new GameObject("Preview");
            TestScene.Child<UITexture>(gallery.prefab, "Photo");
            TestScene.Child<BKButton>(gallery.prefab, "Button").eventKey = "SelectScreenshot";
            gallery.labelNoDirectory = TestScene.Child<UILabel>(go, "NoPhoto");
            gallery.scrollbar = TestScene.Child<UIScrollBar>(go, "Scroll");
            gallery.arrows = new[] { new GameObject("Previous"), new GameObject("Next") };
            return gallery;
        });
        GameObject modeObject = new GameObject("BKMenuGameMode");
        modeObject.SetActive(false);
        MiscScene.Mode<BKMenuGameMode>(MiscScene.State<GalleryState>(modeObject, "GalleryPanel"));
        RunFrames(15);
        Assert.True(gallery.gameObject.activeSelf);
        // With no screenshot folder yet, the no-photo label is shown.
        Assert.True(gallery.labelNoDirectory.gameObject.activeSelf);

        // Widths 3, 4 and 5 tell the photos apart. Their child order is not relied on, so the
        // widths are sorted.
        for (int i = 3; i <= 5; i++) ScreenshotManager.SaveImage(new Texture2D(i, 2), "Ben10Screen", "Ben10Screenshots", "jpg");
        // Hiding and requesting the panel again makes the gallery read the folder anew.
        Singleton<JalleTix>.Instance.UIManager.HideSpecificPanel("GalleryPanel");
        RunFrames(15);
        Singleton<JalleTix>.Instance.UIManager.RequestPanelAdditive("GalleryPanel");
        RunFrames(15);
        Assert.False(gallery.labelNoDirectory.gameObject.activeSelf);
        Transform photos = gallery.photoContener.transform;
        Assert.Equal(3, photos.childCount);
        Assert.Equal(new[] { 3, 4, 5 }, Enumerable.Range(0, 3).Select(i => photos.GetChild(i).GetComponentInChildren<UITexture>().mainTexture.width).OrderBy(w => w));

        photos.GetChild(1).GetComponentInChildren<BKButton>().SendMessage("OnClick");
        Assert.Same(photos.GetChild(1).GetComponentInChildren<UITexture>().mainTexture, gallery.screenShotView.mainTexture);
        Assert.True(gallery.arrows[0].activeSelf && gallery.arrows[1].activeSelf);
        Fire("NextPhoto", null);
        Assert.Same(photos.GetChild(2).GetComponentInChildren<UITexture>().mainTexture, gallery.screenShotView.mainTexture);
        // On the last photo the forward arrow hides, and on the first the back arrow hides.
        Assert.False(gallery.arrows[1].activeSelf);
        Fire("PreviousPhoto", null);
        Fire("PreviousPhoto", null);
        Assert.Same(photos.GetChild(0).GetComponentInChildren<UITexture>().mainTexture, gallery.screenShotView.mainTexture);
        Assert.False(gallery.arrows[0].activeSelf);
    }
}
