using System;

/// <summary>
/// Caches each reachability result for UPDATE_TIMESPAN seconds (3), so the plugin is queried at
/// most about once per 3 s for each status.
/// </summary>
internal class NetworkStatusManager
{
	protected static int UPDATE_TIMESPAN = 3;

	protected TimeSpan _timespan;
	protected DateTime _internetLastUpdate;
	protected bool _canReachInternet;
	internal NetworkStatusCallback onInternetStatusChanged;
	protected DateTime _lanLastUpdate;
	protected bool _canReachLan;
	internal NetworkStatusCallback onLanStatusChanged;

	internal NetworkStatusManager()
	{
		_canReachInternet = false;
		_timespan = new TimeSpan(0,0,UPDATE_TIMESPAN);
	}

	internal void Update()
	{
		// Polls only when there are listeners. The getter updates the field, so the value passed
		// on is the new status.
		if(onInternetStatusChanged != null && onInternetStatusChanged.GetInvocationList().Length > 0)
		{
			bool old = _canReachInternet;
			bool current = this.CanReachInternet;
			if(old != current)
			{
				onInternetStatusChanged(_canReachInternet);
			}
		}

		if(onLanStatusChanged != null && onLanStatusChanged.GetInvocationList().Length > 0)
		{
			bool old = _canReachLan;
			bool current = this.CanReachLan;
			if(old != current)
			{
				onLanStatusChanged(_canReachLan);
			}
		}
	}

	internal bool CanReachInternet
	{
		get
		{
			// _internetLastUpdate starts at DateTime.MinValue, so the first read always refreshes.
			if( (DateTime.Now - _internetLastUpdate) > _timespan )
			{
				_internetLastUpdate = DateTime.Now;
				_canReachInternet = RefreshInternetStatus();
			}

			return _canReachInternet;
		}
	}

	internal bool RefreshInternetStatus()
	{
		return BFNetworkStatus.CanReachInternet();
	}

	internal bool CanReachLan
	{
		get
		{
			if( (DateTime.Now - _lanLastUpdate) > _timespan )
			{
				_lanLastUpdate = DateTime.Now;
				_canReachLan = RefreshLanStatus();
			}

			return _canReachLan;
		}
	}

	internal bool RefreshLanStatus()
	{
		return BFNetworkStatus.CanReachLan();
	}
}
