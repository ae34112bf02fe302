/*
 * Shows one disclaimer page at a time, restarts at page 0 on each enable, and mirrors the current
 * index on the progress sprites and an "n/total" label.
 */
using UnityEngine;

public class DisclaimerPagesPanel : MonoBehaviour
{
    public GameObject[] DisclaimerPages;

    public UILabel progressLabel;
    public UISprite[] spritesProgress;

    private int CurrentPage = 0;

    public int CurrentlySelectedPage
    {
        get { return CurrentPage; }
        // The setter is empty, so assigning this property has no effect.
        private set { }
    }

    public bool NextPageAvailable
    {
        get { return (CurrentPage < (DisclaimerPages.Length - 1)); }
    }

    public bool PreviousPageAvailable
    {
        get { return (CurrentPage > 0); }
    }

    void OnEnable()
    {
        CurrentPage = 0;
        DisplayPage(CurrentPage);
    }

    void DisplayPage(int Index)
    {
        for (int PageIdx = 0; PageIdx < DisclaimerPages.Length; ++PageIdx)
        {
            DisclaimerPages[PageIdx].SetActive(PageIdx == Index);
        }

        // Every sprite is set to "bouton-ON" and then only the current index gets "bouton-OFF". A
        // page index beyond the sprite array leaves all sprites on.
        for(int d = 0; d < spritesProgress.Length; d++)
        {
            spritesProgress[d].spriteName = "bouton-ON";
        }

        if(Index < spritesProgress.Length)
            spritesProgress[Index].spriteName = "bouton-OFF";

        // For page index 1 of 3 pages, the label reads "2/3".
        if (progressLabel != null)
            progressLabel.text = "" + (Index + 1) + "/" + DisclaimerPages.Length;
    }

    public void GoToNextPage()
    {
        // Past the last page the index wraps to 0, whereas GoToPreviousPage stops at 0.
        if (CurrentPage < (DisclaimerPages.Length - 1))
        {
            ++CurrentPage;
            DisplayPage(CurrentPage);
        }
        else
        {
            CurrentPage = 0;
            DisplayPage(CurrentPage);
        }
    }

    public void GoToPreviousPage()
    {
        if (CurrentPage > 0)
        {
            --CurrentPage;
            DisplayPage(CurrentPage);
        }
    }
}
