// Stands in for the UDP OSC transport plug-in (Osc, OscMessage), which can't be had: a small working
// replacement written from the OSC 1.0 format, sending and receiving real UDP datagrams. A packet is
// the address pattern, the type tag string (",iifs..."), then the arguments: int32, float32, string
// or blob, big-endian, each part padded with zeros to a multiple of 4 bytes. Booleans tagged T/F
// (OSC 1.1) are read too; bundles are not.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// One OSC message: its address and its argument values (int, float, string, byte[]).
/// </summary>
public class OscMessage
{
	public string address;
	public ArrayList values = new ArrayList();
	/// <summary>IP address of the sender, set on a received message.</summary>
	public string sender;
}

/// <summary>
/// A UDP link: to one remote host (ip, port) that messages are sent to, or, built with a local
/// port, a listener that hands every message it receives to its handler on its own thread.
/// </summary>
public class Osc
{
	public bool isHandlersRegistered;
	/// <summary>Time at which a message from this link was last read on the main thread.</summary>
	public float lastMessageTime;
	public readonly string ip;
	public readonly int port;

	private UdpClient _udp;
	private OscMessageHandler _handler;
	private volatile bool _closed;

	public Osc(string a_ip, int a_port)
	{
		ip = a_ip;
		port = a_port;
		_udp = new UdpClient();
	}

	/// <summary>
	/// Listens on a_localPort (0 takes a free port, see LocalPort). Throws SocketException when
	/// the port is taken.
	/// </summary>
	public Osc(int a_localPort, OscMessageHandler a_handler)
	{
		_udp = new UdpClient(a_localPort);
		_handler = a_handler;
		Thread thread = new Thread(Receive);
		thread.IsBackground = true;
		thread.Start();
	}

	public int LocalPort
	{
		get
		{
			return ((IPEndPoint)_udp.Client.LocalEndPoint).Port;
		}
	}

	public void OnMessageReceived()
	{
		lastMessageTime = Time.realtimeSinceStartup;
	}

	public void Send(OscMessage a_message)
	{
		byte[] packet = Pack(a_message);
		try
		{
			_udp.Send(packet, packet.Length, ip, port);
		}
		catch (SocketException e)
		{
			Debug.LogWarning("Osc: cannot send " + a_message.address + " to " + ip + ":" + port + ": " + e.Message);
		}
	}

	public void Close()
	{
		_closed = true;
		_udp.Close();
	}

	private void Receive()
	{
		IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
		while (!_closed)
		{
			byte[] packet;
			try
			{
				packet = _udp.Receive(ref from);
			}
			catch (SocketException)
			{
				continue;
			}
			catch (ObjectDisposedException)
			{
				return;
			}

			OscMessage message = null;
			try
			{
				message = Unpack(packet);
			}
			catch (Exception)
			{
				// A malformed packet is dropped.
			}
			if (message != null)
			{
				message.sender = from.Address.ToString();
				_handler(message);
			}
		}
	}

	public static byte[] Pack(OscMessage a_message)
	{
		List<byte> packet = new List<byte>();
		List<byte> arguments = new List<byte>();
		StringBuilder tags = new StringBuilder(",");
		foreach (object value in a_message.values)
		{
			if (value is int)
			{
				tags.Append('i');
				arguments.AddRange(BigEndian(BitConverter.GetBytes((int)value)));
			}
			else if (value is float)
			{
				tags.Append('f');
				arguments.AddRange(BigEndian(BitConverter.GetBytes((float)value)));
			}
			else if (value is string)
			{
				tags.Append('s');
				AddString(arguments, (string)value);
			}
			else if (value is byte[])
			{
				byte[] blob = (byte[])value;
				tags.Append('b');
				arguments.AddRange(BigEndian(BitConverter.GetBytes(blob.Length)));
				arguments.AddRange(blob);
				arguments.AddRange(new byte[(4 - blob.Length % 4) % 4]);
			}
			else
			{
				throw new ArgumentException("OSC carries no " + (value == null ? "null" : value.GetType().Name) + " (" + a_message.address + ")");
			}
		}
		AddString(packet, a_message.address);
		AddString(packet, tags.ToString());
		packet.AddRange(arguments);
		return packet.ToArray();
	}

	/// <summary>
	/// Returns null for a bundle or an unknown type tag; throws on a packet cut short.
	/// </summary>
	public static OscMessage Unpack(byte[] a_packet)
	{
		int index = 0;
		OscMessage message = new OscMessage();
		message.address = ReadString(a_packet, ref index);
		if (!message.address.StartsWith("/"))
		{
			return null;
		}

		string tags = index < a_packet.Length ? ReadString(a_packet, ref index) : ",";
		for (int i = 1; i < tags.Length; ++i)
		{
			switch (tags[i])
			{
				case 'i':
					message.values.Add(BitConverter.ToInt32(ReadWord(a_packet, ref index), 0));
					break;
				case 'f':
					message.values.Add(BitConverter.ToSingle(ReadWord(a_packet, ref index), 0));
					break;
				case 's':
					message.values.Add(ReadString(a_packet, ref index));
					break;
				case 'b':
					int length = BitConverter.ToInt32(ReadWord(a_packet, ref index), 0);
					byte[] blob = new byte[length];
					Array.Copy(a_packet, index, blob, 0, length);
					index += length + (4 - length % 4) % 4;
					message.values.Add(blob);
					break;
				case 'T':
					message.values.Add(true);
					break;
				case 'F':
					message.values.Add(false);
					break;
				default:
					return null;
			}
		}
		return message;
	}

	private static byte[] BigEndian(byte[] a_bytes)
	{
		if (BitConverter.IsLittleEndian)
		{
			Array.Reverse(a_bytes);
		}
		return a_bytes;
	}

	private static byte[] ReadWord(byte[] a_packet, ref int a_index)
	{
		byte[] word = new byte[4];
		Array.Copy(a_packet, a_index, word, 0, 4);
		a_index += 4;
		return BigEndian(word);
	}

	/// <summary>
	/// The string's bytes, then one to four zeros so that the length is a multiple of 4.
	/// </summary>
	private static void AddString(List<byte> a_bytes, string a_value)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(a_value);
		a_bytes.AddRange(bytes);
		a_bytes.AddRange(new byte[4 - bytes.Length % 4]);
	}

	private static string ReadString(byte[] a_packet, ref int a_index)
	{
		int end = Array.IndexOf(a_packet, (byte)0, a_index);
		if (end < 0)
		{
			throw new ArgumentException("OSC string without its terminating zero");
		}
		string value = Encoding.UTF8.GetString(a_packet, a_index, end - a_index);
		a_index = end + 1 + (4 - (end + 1) % 4) % 4;
		return value;
	}
}
