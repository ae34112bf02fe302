/*
 * Shows a policy web page, picked by the main menu's requestedWebVew value, in a UniWebView. When
 * online, it loads the live URL read from localization and downloads the same page into
 * persistentDataPath/<page>/<language>.html. When offline, it loads that saved copy, or else the
 * copy under streaming assets. OnEnable must run before ResetCredits, since every path reads the
 * game mode it stores.
 */
using System;
using System.Collections;
using System.IO;
using System.Net.Sockets;
using UnityEngine;

internal class PrivacyPolicyPanel : BKMenuPanel
{
	/// <summary>
	/// Reloads the page through LoadUIPrivacy; each call repeats the connectivity check and, when
	/// online, a fresh download.
	/// </summary>
	internal void ResetCredits()
	{
		this.LoadUIPrivacy();
	}

	/// <summary>
	/// Undoes the web view setup from LoadUIPrivacy: it hides the view with no slide and
	/// deactivates its object.
	/// </summary>
	private void OnDisable()
	{
		this.UnregisterForEvents();
		this.Webview.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
		this.Webview.gameObject.SetActive(false);
	}

	private void OnEnable()
	{
		this.RegisterForEvents();
		this._menuGameMode = Singleton<JalleTix>.Instance.GameManager.GetCurrentGameMode<MainMenuGameMode>();
	}

	/// <summary>
	/// These hide the base methods with empty bodies, so OnEnable and OnDisable register and
	/// unregister nothing.
	/// </summary>
	protected new void RegisterForEvents()
	{
	}

	protected new void UnregisterForEvents()
	{
	}

	/// <summary>
	/// Builds the localization key from the enum name in upper case, so Privacy reads
	/// COMMON_URL_PRIVACY; the localized value is the URL.
	/// </summary>
	public string GetRightUrl()
	{
		return Localization.Get("COMMON_URL_" + this._menuGameMode.requestedWebVew.ToString().ToUpper());
	}

	/// <summary>
	/// Maps each page to an anchor fragment; any other value yields an empty string.
	/// </summary>
	public string GetWebArgument()
	{
		switch (this._menuGameMode.requestedWebVew)
		{
		case MainMenuGameMode.ERequestedWebVew.TOS:
			return "/#textBox_tou_a";
		case MainMenuGameMode.ERequestedWebVew.Privacy:
			return "/#textBox_priv_a";
		case MainMenuGameMode.ERequestedWebVew.AMT:
			return "/#textBox_analytics_a";
		case MainMenuGameMode.ERequestedWebVew.ADS:
			return "/#textBox_ads_a";
		default:
			return string.Empty;
		}
	}

	/// <summary>
	/// Waits for the download to finish, then overwrites the cache file with the response bytes.
	/// The folder must already exist, and LoadUIPrivacy creates it whenever the file is missing.
	/// </summary>
	private IEnumerator UpdateLocalHtml(WWW data, string filePath)
	{
		yield return data;
		File.WriteAllBytes(filePath, data.bytes);
		yield break;
	}

	private void LoadUIPrivacy()
	{
		// The current language becomes the cache file name, so each language keeps its own copy
		// per page.
		this.langue = Localization.language;
		this.scrollBar.gameObject.SetActive(false);
		this.Webview.gameObject.SetActive(true);
		string text;
		// Connectivity picks the source: the live URL first, then the saved copy, then the bundled
		// copy.
		if (this.IsConnectedOnInternet())
		{
			text = this.GetRightUrl();
			// When no cache file exists yet for this page and language, its folder is made here; the
			// download below writes the file every time the device is online.
			if (!File.Exists(Application.persistentDataPath + '/' + this._menuGameMode.requestedWebVew.ToString() + '/' + this.langue + ".html"))
			{
				if (!Directory.Exists(Application.persistentDataPath + '/' + this._menuGameMode.requestedWebVew.ToString()))
				{
					Directory.CreateDirectory(Application.persistentDataPath + '/' + this._menuGameMode.requestedWebVew.ToString());
				}
				string[] directories = Directory.GetDirectories(Application.persistentDataPath + '/' + this._menuGameMode.requestedWebVew);
				for (int i = 0; i < directories.Length; i++)
				{
					Debug.LogError("FIX ATEMPT: FOLDER FOUND: " + directories[i] + " !!!!!!!!!!");
				}
				if (!Directory.Exists(Application.persistentDataPath + '/' + this._menuGameMode.requestedWebVew))
				{
					Debug.Log(string.Concat(new string[]
					{
						"FIX ATEMPT: Folder ",
						Application.persistentDataPath,
						"/",
						this._menuGameMode.requestedWebVew.ToString(),
						" does not exists !"
					}));
				}
				string[] files = Directory.GetFiles(Application.persistentDataPath + '/' + this._menuGameMode.requestedWebVew);
				for (int i = 0; i < files.Length; i++)
				{
					Debug.LogError("FIX ATEMPT: FILE FOUND: " + files[i] + " !!!!!!!!!!");
				}
				if (files.Length == 0)
				{
					Debug.LogError("FIX ATEMPT: persistant assets is empty !");
				}
				if (!Directory.Exists(Application.persistentDataPath + '/' + this._menuGameMode.requestedWebVew.ToString()))
				{
					Directory.CreateDirectory(Application.persistentDataPath + '/' + this._menuGameMode.requestedWebVew.ToString());
				}
			}
			// The download runs while the web view loads the live URL, and it refreshes the saved
			// copy even when one already exists.
			WWW data2 = new WWW(this.GetRightUrl());
			base.StartCoroutine(this.UpdateLocalHtml(data2, string.Concat(new string[]
			{
				Application.persistentDataPath,
				"/",
				this._menuGameMode.requestedWebVew.ToString(),
				"/",
				this.langue,
				".html"
			})));
		}
		else if (File.Exists(string.Concat(new string[]
		{
			Application.persistentDataPath,
			"/",
			this._menuGameMode.requestedWebVew.ToString(),
			"/",
			this.langue,
			".html"
		})))
		{
			// Offline with a saved copy: this is a URL for the file under persistentDataPath at
			// <page>/<language>.html.
			text = UniWebViewHelper.PersistentDataURLForPath(string.Concat(new string[]
			{
				this._menuGameMode.requestedWebVew.ToString(),
				"/",
				this.langue,
				".html"
			}));
		}
		else
		{
			// Neither online nor saved: fall back to the copy shipped under streaming assets at
			// the same relative path.
			text = UniWebViewHelper.StreamingAssetURLForPath(string.Concat(new string[]
			{
				this._menuGameMode.requestedWebVew.ToString(),
				"/",
				this.langue,
				".html"
			}));
		}
		// Both sources are loaded the same way and slid in from the bottom over 0.4 seconds.
		if (text == this.GetRightUrl())
		{
			this.Webview.Load(text, false);
			this.Webview.Show(false, UniWebViewTransitionEdge.Bottom, 0.4f, null);
		}
		else
		{
			this.Webview.Load(text, false);
			this.Webview.Show(false, UniWebViewTransitionEdge.Bottom, 0.4f, null);
		}
	}

	/// <summary>
	/// Treats a successful TCP connection to port 80 of the host that GAME_ONLINE_HOST names (by
	/// default a public web server) as being online; any exception counts as offline. The connect
	/// blocks the calling frame until it succeeds or fails.
	/// </summary>
	public bool IsConnectedOnInternet()
	{
		bool result;
		try
		{
			new TcpClient(Environment.GetEnvironmentVariable("GAME_ONLINE_HOST") ?? "www.google.com", 80).Close();
			result = true;
		}
		catch (Exception)
		{
			result = false;
		}
		return result;
	}

	private const string REGEX_DOMAIN_NAME = "(?:https|http)\\:\\/\\/((?:[A-Za-z0-9]*\\.?)*)\\/";

	public UIScrollBar scrollBar;

	public UIScrollView scrollView;

	public UILabel textPrivacyLabel;

	public UniWebView Webview;

	private WWW data;

	private string langue;

	public int cacheExpirationInDay = 2;

	private MainMenuGameMode _menuGameMode;
}
