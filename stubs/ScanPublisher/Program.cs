// Stand-in for the dock-door RFID readers and the pick system: publishes one message on the bus
// stand-in, as they would.  Usage: ScanPublisher.exe <subject> [payload.xml]
using System;
using System.IO;
using System.Xml;
using PELVAVIO.Messaging.CommonTypes;
using PELVAVIO.Messaging.TibPubSub;
using PELVAVIO.WTSClient;

namespace PELVAVIO.ScanPublisher
{
	public class Program
	{
		public static int Main(string[] args)
		{
			bool pickComplete = args.Length > 0 && args[0].EndsWith("PICKCOMPLETE");
			if(args.Length < 1 || (!pickComplete && args.Length < 2))
			{
				Console.Error.WriteLine("Usage: ScanPublisher.exe <prefix>.<dock>.<door>.LOAD|UNLOAD <payload.xml>"
					+ " | <prefix>.<dock>.<door>.PICKCOMPLETE");
				return 2;
			}

			Message message;
			if(pickComplete)
			{
				message = new PickCompleteMessage();
			}
			else
			{
				try
				{
					message = new LoadMessage(File.ReadAllText(args[1]));
				}
				catch(XmlException ex)
				{
					Console.Error.WriteLine("Not sent: " + ex.Message);
					return 1;
				}
			}
			new TibPubSub().Publish(args[0], message);
			Console.WriteLine("Sent on " + args[0]);
			return 0;
		}
	}
}
