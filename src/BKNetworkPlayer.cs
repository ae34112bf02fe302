using System;

internal class BKNetworkPlayer : IOscSerializable
{
	internal int clientId;
	internal string username = String.Empty;
	internal bool isReady;

	internal BKNetworkPlayer()
	{
		username = String.Empty;
		clientId = -1;
	}

	internal BKNetworkPlayer(int a_clientId, string a_username)
	{
		username = a_username;
		clientId = a_clientId;
	}

	/// <summary>
	/// Only the username goes on the wire, so a deserialized player keeps clientId -1 and isReady
	/// false.
	/// </summary>
	public virtual void OscSerialize(OscWriter a_writer)
	{
		a_writer.Write(username);
	}

	public virtual void OscDeserialize(OscReader a_reader)
	{
		username = a_reader.ReadString();
	}
}
