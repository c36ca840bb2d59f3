using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class EndingTests
{
	/// <summary>
	/// True once the view's receive thread has ended and its listening socket is closed.
	/// </summary>
	public static bool ReceiverEnded(View view, int waitMs = 3000)
	{
		return ((Thread)view.Field("mMessageThread")).Join(waitMs) && ((UdpClient)view.Field("mListener")).Client == null;
	}

	/// <summary>
	/// "stop" only clears the flag that the receive loop tests after each datagram, so the frames
	/// run only once the receiver is back waiting; otherwise the ending depends on thread timing.
	/// </summary>
	[Theory]
	[MemberData(nameof(View.AllScripts), MemberType = typeof(View))]
	public void StopEndsTheReceiverAfterTheNextDatagram(string script)
	{
		using (View lView = new View(script))
		using (new ScriptStatics(lView))
		{
			lView.Post("stop");
			Thread.Sleep(200);
			lView.Frame(2);
			Assert.False(ReceiverEnded(lView, 200));
			lView.Post("lang|0");
			Assert.True(ReceiverEnded(lView));
		}
	}

	[Fact]
	public void EscapeQuitsNewBehaviourScriptAndClosesItsSockets()
	{
		using (View lView = new View("NewBehaviourScript"))
		{
			Input.PressKey(KeyCode.Escape);
			lView.Frame();
			Assert.True(PlayerLoop.hasQuit);
			Assert.True(ReceiverEnded(lView));
		}
	}
}
