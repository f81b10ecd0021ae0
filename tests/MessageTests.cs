/*
 * Checks that LoadMessage rejects malformed XML and that TibPubSub delivers a message only to a
 * subscriber of exactly its subject, with its XML or field values intact, and stops after
 * UnSubscribe. A Collector handler appends each delivery to a list under a lock, because the test
 * thread reads the count while deliveries add to it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using PELVAVIO.Messaging.CommonTypes;
using PELVAVIO.Messaging.TibPubSub;
using Xunit;

namespace PELVAVIO.WTSClient.Tests
{
	public class MessageTests
	{
		private class Collector : IPubSubMsgHandler
		{
			public readonly List<IPubSubMsg> Got = new List<IPubSubMsg>();

			public void OnPubSubMsg(IPubSubMsg msg)
			{
				lock(Got)
				{
					Got.Add(msg);
				}
			}
		}

		private static void WaitFor(Collector collector, int count)
		{
			Assert.True(Ui.WaitFor(() => { lock(collector.Got) { return collector.Got.Count >= count; } }));
		}

		[Fact]
		public void LoadMessageRefusesMalformedText()
		{
			// The RackId element is never closed, so the constructor must throw while parsing.
			Assert.Throws<XmlException>(() => new LoadMessage("<Scan><RackId>RACK101</Scan>"));
		}

		[Fact]
		public void MessagesCrossTheBusIntactOnTheirExactSubject()
		{
			Collector collector = new Collector();
			TibPubSub bus = new TibPubSub();
			bus.Subscribe("T.D1.11.LOAD", collector);
			bus.Subscribe("T.D1.11.PICKCOMPLETE", collector);

			// LOAD.X extends a subscribed subject but must not arrive, so only two deliveries are
			// awaited, each sent from a separate TibPubSub instance.
			new TibPubSub().Publish("T.D1.11.LOAD.X", new LoadMessage("<Scan />"));
			new TibPubSub().Publish("T.D1.11.LOAD", new LoadMessage("<Scan><RackId>RACK101</RackId></Scan>"));
			new TibPubSub().Publish("T.D1.11.PICKCOMPLETE", new PickCompleteMessage());
			WaitFor(collector, 2);

			Assert.Equal("T.D1.11.LOAD", collector.Got[0].Subject);
			Assert.Equal("<Scan><RackId>RACK101</RackId></Scan>", ((LoadMessage)collector.Got[0].Message).XmlDocument.OuterXml);
			Message pick = collector.Got[1].Message;
			Assert.IsType<PickCompleteMessage>(pick);
			Assert.Equal(new object[] { "12345", "12345", "9848" }, new[] { "LoadNumber", "DocNumber", "ContainerNumber" }
				.Select(n => ((Field)pick.Fields[n]).GetValue()));

			bus.UnSubscribe("T.D1.11.LOAD");
			// LOAD is no longer subscribed, so the third delivery must be the pick-complete
			// message.
			new TibPubSub().Publish("T.D1.11.LOAD", new LoadMessage("<Scan />"));
			new TibPubSub().Publish("T.D1.11.PICKCOMPLETE", new PickCompleteMessage());
			WaitFor(collector, 3);
			Assert.Equal("T.D1.11.PICKCOMPLETE", collector.Got[2].Subject);
			bus.UnSubscribe("T.D1.11.PICKCOMPLETE");
		}
	}
}
