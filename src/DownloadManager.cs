using UnityEngine;
using System.Collections;
using System.Collections.Generic;

internal class TrackDL
{
	internal int TrackID;
	internal DLStatus Status;
	internal float Progress;
	internal TrackDL(int id)
	{
		TrackID = id;
		Status = DLStatus.NotStarted;
		Progress = 0.0f;
	}
}

/// <summary>
/// Tracks download one at a time. Only the head of DownloadTracks is ever started, and each
/// finished download calls UpdateDLList again to start the next.
/// </summary>
internal class DownloadManager : Singleton<DownloadManager> {

	internal delegate void TrackDownloadHandler(int trackId);
	internal static event TrackDownloadHandler OnTrackDownloaded;

	internal delegate void TrackDownloadProgressHandler(int trackId, float progress);
	internal static event TrackDownloadProgressHandler OnTrackDownloadProgress;

	internal delegate void TrackDownloadErrorHandler(int trackId);
	internal static event TrackDownloadErrorHandler OnTrackDownloadError;

	internal AssetBundle lastbundle;

	List<TrackDL> DownloadTracks = new List<TrackDL>();

	internal bool canConnect()
	{
		bool reality = true;
		return (Application.internetReachability != NetworkReachability.NotReachable && IsConnectionToServerOk() == reality );
	}

	internal static bool IsConnectionToServerOk()
	{
		return true;
	}

	internal void OnTrackNeedsDL ( int trackID )
	{
		TrackDL tr = new TrackDL(trackID);
		DownloadTracks.Add(tr);
		UpdateDLList();
	}

	void UpdateDLList()
	{
		if(DownloadTracks.Count == 0)
			return;

		TrackDL tr = DownloadTracks[0];
		
		switch(tr.Status)
		{
		case DLStatus.NotStarted:
			Singleton<JalleTix>.Instance.GetScheduler().StartCoroutine(Download(tr));
			break;
		case DLStatus.InProgress:
			break;
		// The head is removed before the event fires, so a handler that queues another track sees
		// the finished one already gone.
		case DLStatus.Done:
			DownloadTracks.RemoveAt(0);
			if(OnTrackDownloaded != null)
				OnTrackDownloaded(tr.TrackID);
			// Recursing lets the next queued track start as soon as this one has been reported.
			UpdateDLList();
			break;
		case DLStatus.Error:
			DownloadTracks.RemoveAt(0);
			tr.Status = DLStatus.NotStarted;
			if(OnTrackDownloadError != null)
				OnTrackDownloadError(tr.TrackID);
			UpdateDLList();
			break;
		}
		
	}

	// vérifie si le fichier est en cache et est bien remis à jour
	bool checkIfInstalled(int id, int version)
	{
		string TrackFilename = getTrackHostURL(id);
		// Caching keys entries by URL and version, so this URL and version must match the ones
		// used to download.
		return Caching.IsVersionCached(TrackFilename, version);
	}
	// update du fichier en cache
	internal void BumpTimeStamp(int id, int version)
	{
		if(checkIfInstalled(id, version))
		{
			string TrackFilename = getTrackHostURL(id);
			Caching.MarkAsUsed(TrackFilename,version);
		}
	}

	internal string getTrackHostURL(int trkid)
	{
		return getHostURL() + "/" + getTrackFilename(trkid);
	}

	internal bool UninstallTrack(int trkid)
	{
		return false;
	}

	internal bool UninstallTracks()
	{
		return Caching.CleanCache();
	}

	string getHostURL()
	{
		string URL = "http://ztrack1.mobile.example/srv.php";
		return URL;
	}

	string getLocalTrackFilename(int id)
	{
		const string plateform_code = "2";
		var uuid = SystemInfo.deviceUniqueIdentifier;
		var str = "dl" + id + "?uuid=" + uuid + "&tid=" + id + "&pl=" + plateform_code;
		return str;
	}

	string getTrackFilename(int id)
	{
		string TrackFilename = string.Empty;
		return TrackFilename;
	}

	/// <summary>
	/// Multiply-by-33, XOR-each-char hash seeded with 5381; an empty string gives 5381, and "a"
	/// gives 5381*33 = 177573, XOR 97 = 177604. uint wraps on overflow in the default unchecked
	/// context.
	/// </summary>
	uint dohash(string str) {
		uint hash = 5381;
		int len = str.Length;
		int c = 0;
		var chars = str.ToCharArray();
		
		for(;c < len;++c)
			hash = (hash*33) ^ chars[c];
		
		return hash;
	}
	
	/// <summary>
	/// The fresh TrackDL is not added to DownloadTracks, so this bypasses the queue. Its completion
	/// still calls UpdateDLList.
	/// </summary>
	internal IEnumerator Download(int id)
	{
		TrackDL t = new TrackDL(id);
		yield return Singleton<JalleTix>.Instance.GetScheduler().StartCoroutine(Download(t));
	}

	/// <summary>
	/// The previous bundle is unloaded first, keeping assets already loaded from it, so only one
	/// bundle stays referenced. Nothing is fetched unless version 1 is already cached.
	/// </summary>
	internal IEnumerator LoadFromCache ( string completepath, int id )
	{
		if (lastbundle != null)
		{
			lastbundle.Unload(false);
			lastbundle = null;
		}

		if (Caching.IsVersionCached(completepath,1))
		{
			WWW cachedfile = WWW.LoadFromCacheOrDownload(completepath,1);
			yield return cachedfile;
			if (cachedfile.isDone && cachedfile.error == null)
			{
				lastbundle = cachedfile.assetBundle;
			}
		}
	}

	IEnumerator Download(TrackDL track)
	{
		track.Status = DLStatus.InProgress;
		string completepath = getTrackHostURL(track.TrackID);

		// Wait for the Caching system to be ready
		while (!Caching.ready)
		{
			yield return null;
		}

		// The version is fixed at 1 here and in LoadFromCache; the two must agree or cache lookups
		// miss.
		using( WWW download = WWW.LoadFromCacheOrDownload (completepath,1)  )
		{

			download.threadPriority = ThreadPriority.BelowNormal;
			while (!download.isDone)
			{

				// on facilite le tests
				if(Debug.isDebugBuild)
				{
					// The random 20–50 ms wait spreads progress over more steps so progress events
					// can be watched.
					yield return new WaitForSeconds(UnityEngine.Random.Range(0.02f,0.05f));
				}

				
				if (download.error != null)
				{
					break;
				}
								
				// Progress is reported only on gains of at least 1%: after 0.10, the next event
				// needs 0.11 or more.
				if(download.progress >= (track.Progress + 0.01) )
				{
					track.Progress = download.progress;

					if(OnTrackDownloadProgress != null)
						OnTrackDownloadProgress(track.TrackID, track.Progress);
				}
				
				yield return null;
			}
			
			// error is checked again here because the break leaves the loop before isDone turns
			// true.
			if(download.error != null)
			{
				track.Status = DLStatus.Error;

				UninstallTrack(track.TrackID);
			}
			else
			{
				track.Status = DLStatus.Done;

				// Only the cached file is wanted. The bundle is unloaded at once, leaving any
				// assets it loaded in place.
				if(download.assetBundle)
				{
					download.assetBundle.Unload(false);
				}
			}
			
			download.Dispose();
		}
		// Runs after Status is set, so a head marked Done or Error is removed and the next track
		// starts.
		UpdateDLList();
	}
}
