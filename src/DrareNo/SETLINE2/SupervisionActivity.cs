using System.IO;
using System.Windows.Forms;
using System.Xml;
using DrareNo.SETLINE2.Devices;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// The supervision of one device: its supervision panel in a tab. The panel stops polling
	/// when the device leaves and is dropped with the tab. Tied to a device found at run time, it
	/// keeps nothing in the workspace.
	/// </summary>
	public class SupervisionActivity : Activity
	{
		public static readonly string ACTIVITY_TITLE = "supervision";

		private readonly ZENRETIX_ModbusBasedDevice device;
		private readonly ZENRETIX_SupervisionPanel panel;

		public SupervisionActivity(ZENRETIX_ModbusBasedDevice device, ZENRETIX_SupervisionPanel panel)
		{
			this.device = device;
			this.panel = panel;
		}

		public ZENRETIX_ModbusBasedDevice Device
		{
			get { return device; }
		}

		public ZENRETIX_SupervisionPanel Panel
		{
			get { return panel; }
		}

		protected override void WriteXML(string dstFile, StreamWriter output)
		{
		}

		protected override void ReadXML(string srcFile, XmlReader input)
		{
		}

		protected override string XmlTagName
		{
			get { return ACTIVITY_TITLE; }
		}

		public override Control ActivityUI
		{
			get { return panel; }
		}

		public override string BaseTitle
		{
			get { return "Supervision"; }
		}

		/// <summary>
		/// The device's product and serial number.
		/// </summary>
		public override string ActivityContext
		{
			get { return device.ProductDesignation; }
		}

		/// <summary>
		/// One per device: the main window brings forward the one of a device already supervised.
		/// </summary>
		public override bool MultipleInstancesAllowed
		{
			get { return true; }
		}

		public override bool TiedToAnObject
		{
			get { return true; }
		}

		public override bool IsActivitySafeToClose
		{
			get { return true; }
		}

		public override bool IsActivitySafeToSwitch
		{
			get { return true; }
		}

		/// <summary>
		/// Stops polling and drops the panel with its charts.
		/// </summary>
		public override void Dispose()
		{
			panel.Dispose();
		}

		/// <summary>
		/// Lets the device go, polling it no more; the recorded charts stay.
		/// </summary>
		public override bool RemoveFromActivity(object[] objects, bool vetoable)
		{
			if (System.Array.IndexOf(objects, device) >= 0)
				panel.Stop();
			return true;
		}
	}
}
