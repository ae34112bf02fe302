/// <summary>
/// Callback that receives one flag: whether the internet could be reached.
/// </summary>
internal delegate void NetworkStatusCallback(bool a_canReachInternet);
