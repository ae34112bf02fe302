/*
 * Builds a vertical column of text labels from a text asset and scrolls it. Init reads the asset
 * line by line and creates one label per non-blank line. Each line starts with a five-character
 * tag that picks the font, size and vertical gap from the table built in the constructor. Labels
 * are stacked downward from the last placed one. Update moves the scroll view by ScrollingSpeed
 * per second while its position test holds, and Clear destroys every created label.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Font, size and vertical gap for one line tag.
/// </summary>
public struct PrivacyPolicyManagerItem
{
	public string FontName
	{
		get
		{
			return SavedFontName;
		}
		set
		{
			SavedFontName = value;
		}
	}

	/// <summary>
	/// Loads the prefab from Resources by SavedFontName on first read and caches it in this struct
	/// value. It returns null when nothing loads or the prefab has no UIFont.
	/// </summary>
	public UIFont ItemFont
	{
		get
		{
			if (FontPrefab == null)
			{
				FontPrefab = (UnityEngine.Resources.Load(SavedFontName) as UnityEngine.GameObject);
			}
			if (FontPrefab != null)
			{
				return FontPrefab.GetComponent<UIFont>();
			}
			return null;
		}
	}

	public float FontSize;

	public float Offset;

	private UnityEngine.GameObject FontPrefab;

	private string SavedFontName;
}

public class PrivacyPolicyManager : UnityEngine.MonoBehaviour
{

	public PrivacyPolicyManager()
	{
		ScrollingSpeed = 0.1f;
		scrollAutomatic = true;
		this.labels = new System.Collections.Generic.List<UnityEngine.GameObject>();
		// Each tag is exactly five characters, matching the Substring(0, 5) split in UpdateLabel.
		// Offset is the distance moved down from the base y before placing a line with that tag.
		System.Collections.Generic.Dictionary<string, PrivacyPolicyManagerItem> itemDataBase = new System.Collections.Generic.Dictionary<string, PrivacyPolicyManagerItem>();
		itemDataBase.Add("[TI1]", new PrivacyPolicyManagerItem { FontName = "CommonFont", FontSize = 200f, Offset = 450f });
		itemDataBase.Add("[TI2]", new PrivacyPolicyManagerItem { FontName = "CommonFont", FontSize = 150f, Offset = 300f });
		itemDataBase.Add("[TI3]", new PrivacyPolicyManagerItem { FontName = "CommonFont", FontSize = 150f, Offset = 160f });
		itemDataBase.Add("[ITM]", new PrivacyPolicyManagerItem { FontName = "CommonFont", FontSize = 100f, Offset = 150f });
		this.CreditsItemDataBase = itemDataBase;
	}

	/// <summary>
	/// The reader and previous are reset here, so Init can run again after Clear.
	/// </summary>
	internal virtual void Init()
	{
		this.IsFirstLabel = false;
		this.ScrollViewPanel = this.ScrollView.GetComponent<UIPanel>();
		this.Reader = new ByteReader(this.PolicyFile);
		bool hasMore = true;
		this.previous = null;
		int index = 0;
		// CreateNewLabel returns false at end of file. The label created on that last pass stays
		// in the list with its placeholder text and provisional position.
		while (hasMore)
		{
			hasMore = this.CreateNewLabel(index);
			index++;
		}
		this.ScrollView.ResetPosition();
	}

	private void Update()
	{
		// Auto-scroll needs at least one label, a placed label, scrollAutomatic on, and the clip
		// offset at or above the last placed label's y plus half the view height.
		if (this.labels.Count > 0 && this.previous != null && this.ScrollViewPanel.clipOffset.y >= this.previous.transform.localPosition.y + this.ScrollViewPanel.GetViewSize().y / 2f && this.scrollAutomatic)
		{
			this.ScrollView.MoveAbsolute(new UnityEngine.Vector3(0f, this.ScrollingSpeed * UnityEngine.Time.deltaTime, 0f));
		}
	}

	private bool CreateNewLabel(int i)
	{
		return this.UpdateLabel(this.InstantiateCreditLabel(i).GetComponent<CreditElement>());
	}

	protected virtual UnityEngine.GameObject InstantiateCreditLabel(int i)
	{
		UnityEngine.GameObject gameObject = null;
		gameObject = new UnityEngine.GameObject("New Game Object #" + i);
		gameObject.AddComponent<UILabel>();
		gameObject.GetComponent<UILabel>().text = "Bob";
		gameObject.layer = base.gameObject.layer;
		gameObject.transform.parent = base.transform;
		// This provisional position is 45 units per index below StartingOffset, so index 3 sits at
		// StartingOffset minus 135. UpdateLabel overwrites it when the line's tag is known.
		gameObject.transform.localPosition = new UnityEngine.Vector3(0f, this.StartingOffset - (float)i * 45f, -1f);
		gameObject.AddComponent<CreditElement>();
		gameObject.GetComponent<UILabel>().width = 1600;
		gameObject.GetComponent<UILabel>().height = 300;
		gameObject.transform.localScale = UnityEngine.Vector3.one;
		this.labels.Add(gameObject);
		return gameObject;
	}

	/// <summary>
	/// Base y for each label: the first placed label starts at half the view height, the second
	/// from StartingOffset, and every later one from the previous label's y. For example, with a
	/// 1000-high view and StartingOffset 0, lines [TI1], [ITM] and [ITM] land at 50, -150 and -300.
	/// Returns false only when the file is exhausted.
	/// </summary>
	private bool UpdateLabel(CreditElement Label)
	{
		float y = this.StartingOffset;
		if (this.previous != null)
		{
			if (!this.IsFirstLabel)
			{
				y = this.previous.transform.localPosition.y;
			}
			else
			{
				this.IsFirstLabel = false;
			}
		}
		else
		{
			this.IsFirstLabel = true;
			y = this.ScrollViewPanel.GetViewSize().y / 2f;
			Label.transform.localPosition = new UnityEngine.Vector3(0f, y, 0f);
		}
		string text = string.Empty;
		text = this.Reader.ReadLine();
		// Blank and whitespace-only lines are skipped without creating extra labels.
		while (text != null && text.Trim() == string.Empty)
		{
			text = this.Reader.ReadLine();
		}
		if (text == null)
		{
			return false;
		}
		// Every non-blank line must be at least five characters long, or Substring throws.
		string key = text.Substring(0, 5);
		// A line with an unknown tag leaves its label unplaced and does not update previous, so
		// the next label stacks from the last known one.
		if (this.CreditsItemDataBase.ContainsKey(key))
		{
			y -= this.CreditsItemDataBase[key].Offset;
			Label.transform.localPosition = new UnityEngine.Vector3(0f, y, 0f);
			Label.SetItem(text.Substring(5), this.CreditsItemDataBase[key]);
			this.previous = Label;
		}
		return true;
	}

	/// <summary>
	/// Destroys every label created by Init and empties the list.
	/// </summary>
	internal void Clear()
	{
		for (int i = 0; i < this.labels.Count; i++)
		{
			UnityEngine.Object.Destroy(this.labels[i]);
		}
		this.labels.Clear();
	}

	public UIPanel ScrollPanel;

	public UIScrollView ScrollView;

	public float ScrollingSpeed;

	public UnityEngine.TextAsset PolicyFile;

	public bool scrollAutomatic;

	public float StartingOffset;

	private List<UnityEngine.GameObject> labels;

	private CreditElement previous;

	private UIPanel ScrollViewPanel;

	private bool IsFirstLabel;

	private ByteReader Reader;

	private System.Collections.Generic.Dictionary<string, PrivacyPolicyManagerItem> CreditsItemDataBase;
}
