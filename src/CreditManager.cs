/*
 * Builds a scrolling credits list from a text asset. Init reads it through a ByteReader and makes
 * one label per non-blank line, each styled and spaced by its five-character tag, then resets the
 * scroll view. Update then moves the view along y by ScrollingSpeed per second. Clear destroys
 * every created label.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreditManager : MonoBehaviour 
{
	public UIPanel ScrollPanel;
	public UIScrollView ScrollView;
	public float ScrollingSpeed;
    public TextAsset CreditsFile;
    public float StartingOffset = -500;
    public bool scrollingAutomatic = true;

    /// <summary>
    /// Every created label, kept so Clear can destroy them; an empty list also keeps Update idle
    /// before Init.
    /// </summary>
    private List<GameObject> labels = new List<GameObject>();
    /// <summary>
    /// After Init this is the blank closing label, whose position sets Update's scroll limit.
    /// </summary>
    private CreditElement previous = null;

    private UIPanel ScrollViewPanel;
    bool IsFirstLabel;
    
    ByteReader Reader;

    /// <summary>
    /// Offset is how far below its starting point a line with that tag is placed.
    /// </summary>
    Dictionary<string, CreditsItemDesc> CreditsItemDataBase = new Dictionary<string, CreditsItemDesc> ()
    {
        {"[TI1]", new CreditsItemDesc() { FontName = "AllLatinFont", FontSize = 150, Offset = 300}},
        { "[TI2]", new CreditsItemDesc() { FontName = "AllLatinFont", FontSize = 75, Offset = 150 } },
        { "[TI3]", new CreditsItemDesc() { FontName = "AllLatinFont", FontSize = 75, Offset = 150 } },
        { "[ITM]", new CreditsItemDesc() { FontName = "AllLatinFont", FontSize = 50, Offset = 60 } }
    };

    internal virtual void Init ()
	{
        IsFirstLabel = false;
		ScrollViewPanel = ScrollView.GetComponent<UIPanel>();
        Reader = new ByteReader(CreditsFile);


        bool gogogo = true;

        previous = null;
        int counter = 0;

        while(gogogo)
        {
            // CreateNewLabel returns false only once the reader is exhausted, after adding one
            // closing blank label.
            gogogo = CreateNewLabel(counter);
            counter++;
        }

		ScrollView.ResetPosition();
	}

	void Update () 
	{
        if(labels.Count > 0)
        {
            // Example: closing label at -1020 in an 800-high view gives a limit of -620 for
            // clipOffset.y.
            if ((ScrollViewPanel.clipOffset.y >= previous.transform.localPosition.y + ScrollViewPanel.GetViewSize().y / 2) && scrollingAutomatic)
        	{
				ScrollView.MoveAbsolute(new Vector3(
					0, ScrollingSpeed * Time.deltaTime, 0));
			}
		}
	}

    bool CreateNewLabel(int i)
    {
        return UpdateLabel(InstantiateCreditLabel(i).GetComponent<CreditElement>());
    }

    protected virtual GameObject InstantiateCreditLabel(int i)
    {
        GameObject newObject = null;

        newObject = new GameObject("New Game Object #" + i);
        newObject.AddComponent<UILabel>();
        newObject.GetComponent<UILabel>().text = "Bob";
        newObject.layer = this.gameObject.layer;
        newObject.transform.parent = this.transform;
        newObject.transform.localPosition = new Vector3(0, StartingOffset - 45 * i, -1);
        newObject.AddComponent<CreditElement>();
        newObject.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeFreely;
        newObject.transform.localScale = Vector3.one;
        labels.Add(newObject);

        return newObject;
    }

    bool UpdateLabel(CreditElement Label)
	{
        float YOffset = StartingOffset;

        // The second label starts from StartingOffset, later ones from previous. Example, 800-high
        // view: [TI1] gives 400-300=100, then [ITM] -500-60=-560, then [ITM] -620.
        if(previous != null)
        {
            if(!IsFirstLabel)
                YOffset = previous.transform.localPosition.y;
            else
                IsFirstLabel = false;
        }
        else
        {
            IsFirstLabel = true;
            YOffset = ScrollViewPanel.GetViewSize().y / 2;
            Label.transform.localPosition = new Vector3(0, YOffset, 0) ;
        }
        
        string ReadLine = string.Empty;

        ReadLine = Reader.ReadLine();

        // Blank or whitespace-only lines are skipped and never get a label.
        while (ReadLine != null && ReadLine.Trim() == string.Empty)
            ReadLine = Reader.ReadLine();

        if (ReadLine == null)
        {
            // The closing blank label sits half a view height below the last placed label.
            YOffset -= ScrollViewPanel.GetViewSize().y * 0.5f;
            Label.transform.localPosition = new Vector3(0, YOffset, 0);

            Label.SetItem(" ", new CreditsItemDesc());
            previous = Label;

            return false;
        }
           
        string Descriptor = ReadLine.Substring(0, 5);

        // A tag missing from the table leaves this label as created and does not move previous.
        if (CreditsItemDataBase.ContainsKey(Descriptor))
        {
            YOffset -= CreditsItemDataBase[Descriptor].Offset;
            Label.transform.localPosition = new Vector3(0, YOffset, 0);

            Label.SetItem(ReadLine.Substring(5), CreditsItemDataBase[Descriptor]);
            previous = Label;
        }

        return true;
	}

    internal void Clear()
    {
        for(int i = 0; i < labels.Count; i++)
        {
            Destroy(labels[i]);
        }
        labels.Clear();
    }
    
}
