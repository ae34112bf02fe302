using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class NetworkTests : GameTest
{
    /// <summary>
    /// Port 0 lets the OS pick a free loopback port. BootWithPeer reads it back.
    /// </summary>
    private readonly UdpClient _peer = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
    private NetworkManager _network;

    public override void Dispose()
    {
        base.Dispose();
        _peer.Close();
    }

    /// <summary>Boots the game as a client of the peer, and waits for its hello.</summary>
    private void BootWithPeer()
    {
        _network = Boot.BuildEntryPoint().GetComponent<NetworkManager>();
        // The peer port is set before the first frame, so the hello goes to this peer.
        _network.peerPort = ((IPEndPoint)_peer.Client.LocalEndPoint).Port;
        RunFrames(1);
        // With a timeout, Receive throws a SocketException instead of blocking forever when no
        // hello arrives.
        _peer.Client.ReceiveTimeout = 2000;
        IPEndPoint from = null;
        Assert.Equal("/hello", Osc.Unpack(_peer.Receive(ref from)).address);
    }

    private void Send(string address, params object[] values)
    {
        byte[] packet = Osc.Pack(new OscMessage { address = address, values = new ArrayList(values) });
        _peer.Send(packet, packet.Length, new IPEndPoint(IPAddress.Loopback, _network.port));
    }

    private static void RunUntil(Func<bool> done)
    {
        Stopwatch watch = Stopwatch.StartNew();
        // This gives up after 2 seconds and leaves the failure to the caller's assert. The short
        // sleep gives the UDP packet time to arrive.
        while (!done() && watch.ElapsedMilliseconds < 2000)
        {
            PlayerLoop.RunFrame();
            Thread.Sleep(2);
        }
    }

    [Fact]
    public void RemoteBackKeyDownThenUpFiresBack()
    {
        BootWithPeer();
        int backs = 0;
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent(BKEventType.Back, a => backs++);
        Singleton<JalleTix>.Instance.InputManager.EnableBackKey();
        bool down = false;
        // The handler gets the pressed flag. The OR keeps it true once a press has been seen.
        Singleton<JalleTix>.Instance.InputManager.managedKeys[EInputManageKey.Back].onPressed += d => down |= d;

        // A last value of 1 is a press, which does not fire Back. The release with 0 does.
        Send("/keyCodeDowUpClient", 0, 1);
        RunUntil(() => down);
        Assert.True(down);
        Assert.Equal(0, backs);
        Send("/keyCodeDowUpClient", 0, 0);
        RunUntil(() => backs > 0);
        Assert.Equal(1, backs);
    }

    [Fact]
    public void RemoteFireEventFiresThatEventWithItsArgument()
    {
        BootWithPeer();
        List<string> args = new List<string>();
        Singleton<JalleTix>.Instance.EventManager.RegisterForEvent("Remote", a => args.Add(a.strArgs));

        Send("/fireEvent", "Remote", "hi");
        RunUntil(() => args.Count > 0);
        Assert.Equal(new[] { "hi" }, args);
    }
}
