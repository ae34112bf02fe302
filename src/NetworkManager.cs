using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

/// <summary>
/// Carries the network remote over OSC on UDP. It listens on one port; as a client it talks to the
/// peer (its server), as a server to every remote that said hello. Messages received on the network
/// thread are queued by the MessageManager and handed to the registered listeners on the main
/// thread, in Update.
/// </summary>
public class NetworkManager : MonoBehaviour
{
	/// <summary>Port this game listens on (GAME_OSC_PORT); 0 takes a free port, set here by Start.</summary>
	public int port = 9000;
	/// <summary>IP address of the peer (GAME_OSC_PEER): the server when this game is a client.</summary>
	public string peerAddress = "127.0.0.1";
	/// <summary>Port that the peer and every client listen on (GAME_OSC_PEER_PORT).</summary>
	public int peerPort = 9001;
	/// <summary>Whether remotes join this game (GAME_OSC_SERVER=1) rather than it joining the peer.</summary>
	public bool runAsServer = false;

	internal MessageManager messageManager;

	private Osc _listener;
	private Osc _mainClient;
	private Dictionary<int, Osc> _clients = new Dictionary<int, Osc>();
	private Dictionary<int, Dictionary<string, OscReadMessageCallback>> _listeners = new Dictionary<int, Dictionary<string, OscReadMessageCallback>>();
	private int _nextClientId;

	void Awake()
	{
		port = int.Parse(Setting("GAME_OSC_PORT", port.ToString()));
		peerAddress = Setting("GAME_OSC_PEER", peerAddress);
		peerPort = int.Parse(Setting("GAME_OSC_PEER_PORT", peerPort.ToString()));
		runAsServer = Setting("GAME_OSC_SERVER", runAsServer ? "1" : "0") == "1";

		// Built here so that the InputManager can subscribe to it in EntryPoint.Start.
		messageManager = new MessageManager();
	}

	/// <summary>
	/// EntryPoint comes before this on the boot object, so its Start has already made this the
	/// JalleTix NetworkManager, which the MessageManager goes through.
	/// </summary>
	void Start()
	{
		try
		{
			_listener = new Osc(port, messageManager.QueueReadMessage);
			port = _listener.LocalPort;
		}
		catch (SocketException e)
		{
			Debug.LogWarning("NetworkManager: cannot listen on port " + port + ": " + e.Message);
		}

		if (runAsServer)
		{
			// Heard from any sender, so that a new remote's hello reaches ConnectNewClient.
			messageManager.RegisterListeners(-1);
		}
		else
		{
			int serverId = AddClient(peerAddress);
			_mainClient = ClientForId(serverId);
			messageManager.RegisterListeners(serverId);
			messageManager.SendHello();
		}
	}

	void Update()
	{
		messageManager.DoUpdate();
	}

	void OnDestroy()
	{
		if (_listener != null)
		{
			_listener.Close();
		}
		foreach (Osc client in _clients.Values)
		{
			client.Close();
		}
	}

	internal bool IsServer
	{
		get
		{
			return runAsServer;
		}
	}

	/// <summary>
	/// The link to the server when this game is a client; null on a server.
	/// </summary>
	internal Osc MainClient
	{
		get
		{
			return _mainClient;
		}
	}

	/// <summary>
	/// A_clientId -1 registers for messages from any sender that has no listener of its own.
	/// </summary>
	internal void RegisterExternalListener(string a_address, OscReadMessageCallback a_callback, int a_clientId)
	{
		Dictionary<string, OscReadMessageCallback> listeners;
		if (!_listeners.TryGetValue(a_clientId, out listeners))
		{
			listeners = new Dictionary<string, OscReadMessageCallback>();
			_listeners.Add(a_clientId, listeners);
		}
		listeners[a_address] = a_callback;
	}

	/// <summary>
	/// Hands a received message to the listener for its address, the sender's own or else one for
	/// any sender. The listener reads the sender's IP address first, then the message's values.
	/// </summary>
	internal void ReadMessageOnMT(OscMessage a_message)
	{
		OscReadMessageCallback callback = FindListener(IdForIp(a_message.sender), a_message.address);
		if (callback == null)
		{
			callback = FindListener(-1, a_message.address);
		}
		if (callback == null)
		{
			Debug.Log("NetworkManager: nothing listens to " + a_message.address + " from " + a_message.sender);
			return;
		}

		a_message.values.Insert(0, a_message.sender);
		try
		{
			callback(new OscReader(a_message));
		}
		catch (Exception e)
		{
			// As the engine does with a script's exception: logged, and the next message is read.
			Debug.LogException(e);
		}
	}

	/// <summary>
	/// Sends to one client, or with -1 to every client (for a client, its server).
	/// </summary>
	internal void Send(OscWriter a_message, int a_clientId)
	{
		if (a_clientId == -1)
		{
			foreach (Osc client in _clients.Values)
			{
				client.Send(a_message.Message);
			}
			return;
		}

		Osc target = ClientForId(a_clientId);
		if (target == null)
		{
			Debug.LogWarning("NetworkManager: no client " + a_clientId + " for " + a_message.Message.address);
			return;
		}
		target.Send(a_message.Message);
	}

	internal Osc ClientForId(int a_clientId)
	{
		Osc client;
		_clients.TryGetValue(a_clientId, out client);
		return client;
	}

	internal Osc ClientForIp(string a_ip)
	{
		return ClientForId(IdForIp(a_ip));
	}

	/// <summary>
	/// -1 for an address that is no client's.
	/// </summary>
	internal int IdForIp(string a_ip)
	{
		foreach (KeyValuePair<int, Osc> client in _clients)
		{
			if (client.Value.ip == a_ip)
			{
				return client.Key;
			}
		}
		return -1;
	}

	/// <summary>
	/// A remote said hello: it becomes a client once, gets its own listeners, and is welcomed.
	/// </summary>
	internal void ConnectNewClient(string a_ip)
	{
		int clientId = IdForIp(a_ip);
		if (clientId == -1)
		{
			clientId = AddClient(a_ip);
			messageManager.RegisterListeners(clientId);
			Debug.Log("NetworkManager: client " + clientId + " joined from " + a_ip);
		}
		messageManager.SendWelcome(clientId);
	}

	internal void OnConnectionSucceed()
	{
		Debug.Log("NetworkManager: connected to the server " + peerAddress + ":" + peerPort);
	}

	internal void DisconnectClient(int a_clientId)
	{
		Osc client = ClientForId(a_clientId);
		if (client == null)
		{
			return;
		}
		client.Close();
		_clients.Remove(a_clientId);
		_listeners.Remove(a_clientId);
		Debug.Log("NetworkManager: client " + a_clientId + " left");
	}

	/// <summary>
	/// The server said farewell: its link and listeners go, so nothing more is heard from it.
	/// </summary>
	internal void DisconnectFromServer()
	{
		DisconnectClient(IdForIp(peerAddress));
		_mainClient = null;
	}

	private int AddClient(string a_ip)
	{
		int clientId = _nextClientId++;
		_clients.Add(clientId, new Osc(a_ip, peerPort));
		return clientId;
	}

	private OscReadMessageCallback FindListener(int a_clientId, string a_address)
	{
		Dictionary<string, OscReadMessageCallback> listeners;
		OscReadMessageCallback callback = null;
		if (_listeners.TryGetValue(a_clientId, out listeners))
		{
			listeners.TryGetValue(a_address, out callback);
		}
		return callback;
	}

	private static string Setting(string a_name, string a_default)
	{
		string value = Environment.GetEnvironmentVariable(a_name);
		return string.IsNullOrEmpty(value) ? a_default : value;
	}
}
