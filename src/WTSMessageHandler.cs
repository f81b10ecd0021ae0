using System;
using PELVAVIO.Messaging.TibPubSub;

namespace PELVAVIO.WTSClient
{
	/// <summary>
	/// Bus handler for the subjects of the active load.
	/// </summary>
	public class WTSMessageHandler : IPubSubMsgHandler
	{
		private WTS m_WTS = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="wts">Window that handles the messages.</param>
		public WTSMessageHandler(WTS wts)
		{
			m_WTS = wts;
		}

		/// <summary>
		/// Hands the message to the window on the window's own thread.
		/// </summary>
		/// <param name="msg">Message received.</param>
		public void OnPubSubMsg(IPubSubMsg msg)
		{
			m_WTS.BeginInvoke(new Action<IPubSubMsg>(m_WTS.OnWTSMsg), msg);
		}
	}
}
