// Stand-in for the maker's messaging libraries (PELVAVIO.Messaging.CommonTypes and
// PELVAVIO.Messaging.TibPubSub) and its rendezvous bus: a message's fields cross as one UDP
// datagram to this machine's loopback, on the port of the TIBPUBSUB_PORT setting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Xml;

namespace PELVAVIO.Messaging.CommonTypes
{
	/// <summary>
	/// A message made of named fields.
	/// </summary>
	public abstract class Message
	{
		private Hashtable m_Fields = new Hashtable();

		/// <summary>
		/// Version of the message's layout.
		/// </summary>
		public abstract string Version { get; }

		/// <summary>
		/// The fields by name; a name that isn't there gives null.
		/// </summary>
		public Hashtable Fields
		{
			get { return m_Fields; }
		}

		/// <summary>
		/// Adds the field, or replaces the one of the same name.
		/// </summary>
		public void AddField(string name, Field field)
		{
			m_Fields[name] = field;
		}
	}

	/// <summary>
	/// A message whose fields are not fixed by a schema.
	/// </summary>
	public abstract class UntypedMessage : Message
	{
	}

	/// <summary>
	/// A field of a message.
	/// </summary>
	public abstract class Field
	{
		public abstract object GetValue();
	}

	/// <summary>
	/// A field holding an XML document.
	/// </summary>
	public class XmlDocumentField : Field
	{
		private XmlDocument m_Value = null;

		public XmlDocumentField()
		{
		}

		public XmlDocumentField(XmlDocument value)
		{
			m_Value = value;
		}

		public XmlDocument Value
		{
			get { return m_Value; }
			set { m_Value = value; }
		}

		public override object GetValue()
		{
			return m_Value;
		}
	}

	/// <summary>
	/// A field holding a string.
	/// </summary>
	public class StringField : Field
	{
		private string m_Value = null;

		public StringField(string value)
		{
			m_Value = value;
		}

		public override object GetValue()
		{
			return m_Value;
		}
	}
}

namespace PELVAVIO.Messaging.TibPubSub
{
	using PELVAVIO.Messaging.CommonTypes;

	/// <summary>
	/// A message as it arrives on a subject.
	/// </summary>
	public interface IPubSubMsg
	{
		string Subject { get; }
		Message Message { get; }
	}

	/// <summary>
	/// Receives the messages of the subjects it is subscribed to.
	/// </summary>
	public interface IPubSubMsgHandler
	{
		void OnPubSubMsg(IPubSubMsg msg);
	}

	/// <summary>
	/// Publishes messages and hands those of subscribed subjects to their handlers.
	/// </summary>
	public class TibPubSub
	{
		private class PubSubMsg : IPubSubMsg
		{
			private string m_Subject;
			private Message m_Message;

			public PubSubMsg(string subject, Message message)
			{
				m_Subject = subject;
				m_Message = message;
			}

			public string Subject { get { return m_Subject; } }
			public Message Message { get { return m_Message; } }
		}

		// One socket a process receives for every instance with subscriptions.
		private static readonly List<TibPubSub> s_Subscribers = new List<TibPubSub>();
		private static UdpClient s_Listener = null;
		private Dictionary<string, IPubSubMsgHandler> m_Handlers = new Dictionary<string, IPubSubMsgHandler>();

		private static IPEndPoint BusEndPoint
		{
			get { return new IPEndPoint(IPAddress.Loopback, int.Parse(ConfigurationManager.AppSettings["TIBPUBSUB_PORT"])); }
		}

		/// <summary>
		/// Hands the messages of exactly this subject to the handler.
		/// </summary>
		public void Subscribe(string subject, IPubSubMsgHandler handler)
		{
			lock(s_Subscribers)
			{
				if(s_Listener == null)
				{
					s_Listener = new UdpClient(BusEndPoint);
					Thread thread = new Thread(Listen);
					thread.IsBackground = true;
					thread.Start();
				}
				m_Handlers[subject] = handler;
				if(!s_Subscribers.Contains(this))
				{
					s_Subscribers.Add(this);
				}
			}
		}

		/// <summary>
		/// Stops handing on the messages of the subject.
		/// </summary>
		public void UnSubscribe(string subject)
		{
			lock(s_Subscribers)
			{
				m_Handlers.Remove(subject);
				if(m_Handlers.Count == 0)
				{
					s_Subscribers.Remove(this);
				}
			}
		}

		/// <summary>
		/// Sends the message with its type and fields on the subject.
		/// </summary>
		public void Publish(string subject, Message message)
		{
			MemoryStream stream = new MemoryStream();
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(subject);
			writer.Write(message.GetType().FullName + ", " + message.GetType().Assembly.GetName().Name);
			writer.Write(message.Fields.Count);
			foreach(DictionaryEntry entry in message.Fields)
			{
				object value = ((Field)entry.Value).GetValue();
				writer.Write((string)entry.Key);
				writer.Write(entry.Value is XmlDocumentField);
				writer.Write(value is XmlDocument ? ((XmlDocument)value).OuterXml : (string)value ?? "");
			}
			using(UdpClient client = new UdpClient())
			{
				client.Send(stream.ToArray(), (int)stream.Length, BusEndPoint);
			}
		}

		private static void Listen()
		{
			IPEndPoint from = null;
			while(true)
			{
				BinaryReader reader = new BinaryReader(new MemoryStream(s_Listener.Receive(ref from)));
				string subject = reader.ReadString();
				Message message;
				try
				{
					message = (Message)Activator.CreateInstance(Type.GetType(reader.ReadString(), true));
					for(int i = reader.ReadInt32(); i > 0; i--)
					{
						string name = reader.ReadString();
						bool isXml = reader.ReadBoolean();
						string text = reader.ReadString();
						if(!isXml)
						{
							message.AddField(name, new StringField(text));
							continue;
						}
						XmlDocumentField field = new XmlDocumentField();
						if(text != "")
						{
							field.Value = new XmlDocument();
							field.Value.LoadXml(text);
						}
						message.AddField(name, field);
					}
				}
				catch(Exception)
				{
					// A message of a type this process doesn't have is not for it.
					continue;
				}

				List<IPubSubMsgHandler> handlers = new List<IPubSubMsgHandler>();
				lock(s_Subscribers)
				{
					foreach(TibPubSub subscriber in s_Subscribers)
					{
						IPubSubMsgHandler handler;
						if(subscriber.m_Handlers.TryGetValue(subject, out handler))
						{
							handlers.Add(handler);
						}
					}
				}
				foreach(IPubSubMsgHandler handler in handlers)
				{
					handler.OnPubSubMsg(new PubSubMsg(subject, message));
				}
			}
		}
	}
}
