/*
 * Wraps the FTD2XX device class for this USB adapter, picking devices whose listing matches a
 * fixed pattern and supplying fixed identity strings, a default inter-frame delay of 200 and baud
 * rates for auto-detection. DetectAll makes one new instance per matching description. Connect and
 * Disconnect wrap the base calls with a DTR toggle.
 */
using System.Collections.Generic;

using EVDANIA.IO;

using DrareNo.SETLINE2;
using DrareNo.SETLINE2.Devices;

namespace DrareNo.SETLINE2.Devices
{
	public class ZENRETIX_TELIS_USB : FTDI_FTD2XX
	{
		private const string FTDI_DETECTION_PATTERN = "TELIS";
		
		protected override int DefaultInterFrameDelay
		{
			get { return 200; }
		}

		public override uint[] AutoDetectBaudrates
		{
			get { return new uint[] { 9600, 19200, 4800, 2400, 1200 }; }
		}
		
		public override string Manufacturer
		{
			get { return "JM Concept"; }
		}

		public override string ProductDesignation
		{
			get { return "TELIS USB"; }
		}
		
		/// <summary>
		/// Returns an empty list when nothing matches; each instance only has DeviceIdentifier set
		/// to its matched description.
		/// </summary>
		public static List<InteractiveObject> DetectAll()
		{
			List<InteractiveObject> list = new List<InteractiveObject>();
			List<string> devicesList = ListDevices();
			foreach(string description in devicesList)
			{
				ZENRETIX_TELIS_USB usb = new ZENRETIX_TELIS_USB();
				usb.DeviceIdentifier = description;
				list.Add(usb);
			}
			return list;
		}
		
		public static List<string> ListDevices()
		{
			return ListDevices(FTDI_DETECTION_PATTERN);
		}
		
		/// <summary>
		/// Uses the same pattern as the static ListDevices, so instance and static listings agree.
		/// </summary>
		public override List<string> ListPorts()
		{
			return ListDevices(FTDI_DETECTION_PATTERN);
		}

		protected override void Connect()
		{
			// The DTR low-then-high pulse runs only after the base connection has been made.
			base.Connect();

			// Bascule DTR
			DTR = false;
			DTR = true;
		}

		protected override void Disconnect()
		{
			// Bascule DTR
			DTR = true;
			// The high-then-low pulse runs before base.Disconnect, reversing the Connect order.
			DTR = false;
			
			base.Disconnect();
		}
	}

}
