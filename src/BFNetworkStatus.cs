public class BFNetworkStatus
{
	internal static bool CanReachInternet()
	{
		// Opens and disposes a Java class handle on every call; AndroidJavaClass works only on an
		// Android player.
		using(var pluginClass = new UnityEngine.AndroidJavaClass("com.selmelix.bfnetworkstatus.NetworkUtils"))
		{
			bool returnBool = pluginClass.CallStatic<bool>("CanReachInternet");
			return returnBool;
		}
	}

	internal static bool CanReachLan()
	{
		using(var pluginClass = new UnityEngine.AndroidJavaClass("com.selmelix.bfnetworkstatus.NetworkUtils"))
		{
			bool returnBool = pluginClass.CallStatic<bool>("CanReachLan");
			return returnBool;
		}
	}
}
