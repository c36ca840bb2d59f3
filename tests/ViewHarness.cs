using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives a scene script in-process as the player builds it: the editor's side of the UDP protocol
/// (commands to 10666, "ack" on 11666), the mouse and keys, and the frame loop.
/// </summary>
public sealed class View : IDisposable
{
	private readonly UdpClient mAcks;
	private readonly UdpClient mCommands = new UdpClient();
	public readonly MonoBehaviour Script;

	public static IEnumerable<object[]> AllScripts()
	{
		foreach (string lName in new[] { "BaskScript", "HandScript", "SoccerScript", "NewBehaviourScript" })
		{
			yield return new object[] { lName };
		}
	}

	public View(string scriptName)
	{
		mAcks = new UdpClient(new IPEndPoint(IPAddress.Loopback, 11666));
		Script = Player.Scene.Build(scriptName);
		// The receiver binds 10666 on its own thread once Start has run; the static field may still
		// hold an earlier view's closed socket.
		FieldInfo lListener = Script.GetType().GetField("mListener", BindingFlags.Static | BindingFlags.NonPublic);
		object lEarlier = lListener.GetValue(null);
		Frame();
		Stopwatch lClock = Stopwatch.StartNew();
		while ((lListener.GetValue(null) == null || lListener.GetValue(null) == lEarlier) && lClock.ElapsedMilliseconds < 5000)
		{
			Thread.Sleep(10);
		}
		Thread.Sleep(50);
	}

	public void Frame(int count = 1)
	{
		for (int i = 0; i < count; i++)
		{
			PlayerLoop.Frame();
		}
	}

	/// <summary>
	/// Sends one command as the editor does and runs frames until its "ack" arrives, then two more
	/// so that the command has been carried out.
	/// </summary>
	public void Send(string command)
	{
		Post(command);
		AwaitAck(command);
		Frame(2);
	}

	/// <summary>
	/// Sends one command as the editor does, without waiting for its "ack".
	/// </summary>
	public void Post(string command)
	{
		byte[] lBytes = Encoding.UTF8.GetBytes(command);
		mCommands.Send(lBytes, lBytes.Length, new IPEndPoint(IPAddress.Loopback, 10666));
	}

	/// <summary>
	/// The acks that have arrived and not been read.
	/// </summary>
	public int AcksWaiting { get { return mAcks.Available; } }

	/// <summary>
	/// Runs frames until an "ack" arrives, and reads it.
	/// </summary>
	public void AwaitAck(string command)
	{
		Stopwatch lClock = Stopwatch.StartNew();
		while (mAcks.Available == 0)
		{
			Assert.True(lClock.ElapsedMilliseconds < 5000, "no ack for " + command);
			Frame();
			Thread.Sleep(5);
		}
		IPEndPoint lFrom = null;
		Assert.Equal("ack", Encoding.UTF8.GetString(mAcks.Receive(ref lFrom)));
	}

	public object Field(string name)
	{
		return Script.GetType().GetField(name, BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(Script);
	}

	public static GameObject[] Tagged(string tag)
	{
		return GameObject.FindGameObjectsWithTag(tag);
	}

	/// <summary>
	/// The first control that the last OnGUI pass drew with this tooltip.
	/// </summary>
	public static GUI.Drawn Control(string tooltip)
	{
		GUI.Drawn lFound = GUI.drawn.Find(d => d.tooltip == tooltip);
		Assert.True(lFound != null, "no control with tooltip " + tooltip);
		return lFound;
	}

	/// <summary>
	/// Moves the mouse to the centre of a rect given in GUI coordinates (from the top left).
	/// </summary>
	public static void PointAt(Rect rect)
	{
		Input.MoveMouse(rect.x + rect.width / 2, Screen.height - (rect.y + rect.height / 2));
	}

	/// <summary>
	/// A click as a person makes it: press on the control with this tooltip, then release.
	/// </summary>
	public void Click(string tooltip)
	{
		PointAt(Control(tooltip).rect);
		Frame();
		Input.SetMouseButton(true);
		Frame();
		Input.SetMouseButton(false);
		Frame();
	}

	public void Dispose()
	{
		Application.Quit();
		PlayerLoop.Frame();
		// The scripts keep their sockets in static fields, so the ending receiver must have closed
		// them before the next view's receiver binds new ones. Under Mono an abort that lands as
		// the receiver enters Receive now and then waits for the next datagram, so an empty one
		// (neither queued nor acked) wakes it.
		Thread lReceiver = (Thread)Field("mMessageThread");
		if (!lReceiver.Join(1000))
		{
			Post(string.Empty);
		}
		mAcks.Close();
		mCommands.Close();
		Assert.True(lReceiver.Join(5000), "the receiver did not end");
	}
}
