/*
 * Defines a message whose constructor registers three named string fields, each starting with a
 * fixed value, and whose version is always 1.0.
 */
using System;
using PELVAVIO.Common;
using PELVAVIO.Common.UI.WinForms;
using PELVAVIO.ApplicationServices.Security;
using PELVAVIO.Common.DomainObjects;
using PELVAVIO.Messaging.CommonTypes;

namespace PELVAVIO.WTSClient
{
	/// <summary>
	/// Message reporting that a pick is complete.
	/// </summary>
	public class PickCompleteMessage : PELVAVIO.Messaging.CommonTypes.Message 
	{
		#region Version
		public override string Version
		{
			get
			{
				return "1.0";
			}
		}
		#endregion
		public PickCompleteMessage()
		{
			// Code reading these fields by key must use these same names, as LoadMessage does with
			// its xml field.
			AddField("LoadNumber", new StringField("12345"));
			AddField("DocNumber", new StringField("12345"));
			AddField("ContainerNumber", new StringField("9848"));
		}
		
	}
}
