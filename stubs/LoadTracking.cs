// Stand-in for the maker's load-tracking server and the libraries its client uses
// (PELVAVIO.WarehouseTracking.*, PELVAVIO.Common.Remoting, PELVAVIO.Common.DomainObjects,
// PELVAVIO.Common.PELVAVIOException): the loads live in the XML file named by the
// LOAD_TRACKING_DATA_FILE setting, read on every call and written on every change.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using PELVAVIO.Common.PELVAVIOException;
using PELVAVIO.WarehouseTracking.DomainObjects;
using PELVAVIO.WarehouseTracking.ServiceInterfaces;

namespace PELVAVIO.WarehouseTracking.DomainObjects
{
	/// <summary>
	/// An outbound load at a dock door.
	/// </summary>
	public class WTSLoad
	{
		public enum LoadStatusTypes { Open = 1, Closed = 2 }

		[XmlAttribute] public int WTS_LOAD_ID;
		[XmlAttribute] public string LOAD_NUMBER;
		[XmlAttribute] public string DOCK_NUMBER;
		[XmlAttribute] public string DOOR_NUMBER;
		[XmlAttribute] public int LOCATION_ID;
		[XmlAttribute] public int WTS_LOAD_STATUS_TYPE_ID;
		public WTSPickTicket[] PickTickets = new WTSPickTicket[0];
	}

	/// <summary>
	/// A pick ticket of a load, with the racks picked for it.
	/// </summary>
	public class WTSPickTicket
	{
		public enum PickTicketStatus { Open = 1, Picked = 2 }

		[XmlAttribute] public string ID_NUMBER;
		[XmlAttribute] public int WTS_PICK_TICKET_STATUS_TYPE_ID;
		public WTSContainerInstance[] CONTAINERS = new WTSContainerInstance[0];
	}

	/// <summary>
	/// A rack on a pick ticket.
	/// </summary>
	public class WTSContainerInstance
	{
		[XmlAttribute] public int WTS_CONTAINER_STATUS_TYPE_ID;
		public WTSReference[] REFERENCES;
		public ContainerInstanceDoc CONTAINER_INSTANCE_DOC;
	}

	public class WTSContainer
	{
		public enum ContainerStatus { Open = 1, Loaded = 2 }
	}

	public class WTSReference
	{
		[XmlAttribute] public string REFERENCE_NUMBER;
	}

	public class ContainerInstanceDoc
	{
		public ContainerInstance ContainerInstance;
	}

	public class ContainerInstance
	{
		[XmlAttribute] public string SERIAL_NUMBER;
	}
}

namespace PELVAVIO.WarehouseTracking.ServiceInterfaces
{
	/// <summary>
	/// The load-tracking service.
	/// </summary>
	public interface ILoadTracking
	{
		WTSLoad GetById(int loadId);
		WTSLoad[] GetOpenLoadsByLocation(int locationId);
		void CloseLoad(int loadId);
		void DeleteLoad(int loadId);
	}
}

namespace PELVAVIO.WarehouseTracking.Server
{
	/// <summary>
	/// The load-tracking service on the data file.
	/// </summary>
	public class LoadTracking : ILoadTracking
	{
		private static readonly XmlSerializer s_Serializer = new XmlSerializer(typeof(List<WTSLoad>));

		private static string DataFile
		{
			get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["LOAD_TRACKING_DATA_FILE"]); }
		}

		private static List<WTSLoad> Read()
		{
			using(FileStream stream = File.OpenRead(DataFile))
			{
				return (List<WTSLoad>)s_Serializer.Deserialize(stream);
			}
		}

		private static void Write(List<WTSLoad> loads)
		{
			using(FileStream stream = File.Create(DataFile))
			{
				s_Serializer.Serialize(stream, loads);
			}
		}

		public WTSLoad GetById(int loadId)
		{
			return Read().Find(load => load.WTS_LOAD_ID == loadId);
		}

		public WTSLoad[] GetOpenLoadsByLocation(int locationId)
		{
			return Read().FindAll(load => load.LOCATION_ID == locationId
				&& load.WTS_LOAD_STATUS_TYPE_ID == (int)WTSLoad.LoadStatusTypes.Open).ToArray();
		}

		public void CloseLoad(int loadId)
		{
			List<WTSLoad> loads = Read();
			WTSLoad load = loads.Find(l => l.WTS_LOAD_ID == loadId);
			if(load == null || load.WTS_LOAD_STATUS_TYPE_ID != (int)WTSLoad.LoadStatusTypes.Open)
			{
				throw new BusinessRuleException("Load " + loadId + " is not an open load.");
			}
			load.WTS_LOAD_STATUS_TYPE_ID = (int)WTSLoad.LoadStatusTypes.Closed;
			Write(loads);
		}

		public void DeleteLoad(int loadId)
		{
			List<WTSLoad> loads = Read();
			if(loads.RemoveAll(l => l.WTS_LOAD_ID == loadId) == 0)
			{
				throw new BusinessRuleException("Load " + loadId + " does not exist.");
			}
			Write(loads);
		}
	}
}

namespace PELVAVIO.Common.Remoting
{
	/// <summary>
	/// Registers the services this client may ask for.
	/// </summary>
	public class RemotingConfigurationHelper
	{
		public static void Configure()
		{
			ServiceFactory.Services[typeof(ILoadTracking)] = typeof(PELVAVIO.WarehouseTracking.Server.LoadTracking);
		}
	}

	/// <summary>
	/// Hands out the registered services.
	/// </summary>
	public class ServiceFactory
	{
		internal static readonly Hashtable Services = Hashtable.Synchronized(new Hashtable());

		/// <summary>
		/// The service behind the interface, or null when none is registered.
		/// </summary>
		public object CreateServerActivatedObject(Type type)
		{
			Type service = (Type)Services[type];
			return service == null ? null : Activator.CreateInstance(service);
		}
	}
}

namespace PELVAVIO.Common.DomainObjects
{
	public class SerializationUtility
	{
		public static object XmlDeserialize(Type type, XmlDocument doc)
		{
			return new XmlSerializer(type).Deserialize(new XmlNodeReader(doc));
		}
	}
}

namespace PELVAVIO.Common.PELVAVIOException
{
	/// <summary>
	/// The server's refusal of a request that breaks a business rule.
	/// </summary>
	public class BusinessRuleException : Exception
	{
		public BusinessRuleException(string message) : base(message)
		{
		}
	}
}
