using System;
using System.Xml;
using PELVAVIO.Common;
using PELVAVIO.Common.UI.WinForms;
using PELVAVIO.ApplicationServices.Security;
using PELVAVIO.Common.DomainObjects;
using PELVAVIO.Messaging.CommonTypes;

namespace PELVAVIO.WTSClient
{
	/// <summary>
	/// Message carrying a load as an XML document.
	/// </summary>
	public class LoadMessage : PELVAVIO.Messaging.CommonTypes.UntypedMessage 
	{
		#region Properties
		#region Version
		public override string Version
		{
			get
			{
				return "1.0";
			}
		}
		#endregion
		
		#region Messaging
		/// <summary>
		/// The payload of the message as an XML document
		/// </summary>
		public XmlDocument XmlDocument
		{
			get
			{
				// The "xml" field is only ever added in the constructors, so every instance has
				// it; the cast assumes it still holds an XmlDocumentField.
				return ((XmlDocumentField)Fields["xml"]).Value;
			}
			set
			{
				((XmlDocumentField)Fields["xml"]).Value = value;
			}
		}
		#endregion

		#endregion
		#region Constructors
		public LoadMessage()
		{
			AddField("xml",new XmlDocumentField());
		}
		
		/// <summary>
		/// Unlike the parameterless constructor, the field starts filled with the parsed document
		/// rather than empty.
		/// </summary>
		public LoadMessage(string Payload)
		{
			XmlDocument doc = new XmlDocument();
		     
			// LoadXml throws XmlException on malformed text and fails on a null payload, so no
			// message is built from bad input.
			doc.LoadXml(Payload); 


			 
			AddField("xml",new XmlDocumentField(doc));
		}

		#endregion
		
	}
}
