using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using DrareNo.SETLINE2.Devices;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// The configuration panels of one device's HMI, stacked one under the other, each under its
	/// title. It closes its own tab when its device leaves the program.
	/// </summary>
	public class ConfigurationActivity : Activity
	{
		public const string ACTIVITY_TITLE = "Configuration";

		private readonly ZENRETIX_ModbusBasedDevice device;
		private FlowLayoutPanel view;

		public ConfigurationActivity(ZENRETIX_ModbusBasedDevice device)
		{
			this.device = device;
		}

		public ZENRETIX_ModbusBasedDevice Device
		{
			get { return device; }
		}

		/// <summary>
		/// Nothing is saved: the device a workspace would name is only known once detected.
		/// </summary>
		protected override void WriteXML(string dstFile, StreamWriter output)
		{
		}

		protected override void ReadXML(string srcFile, XmlReader input)
		{
		}

		protected override string XmlTagName
		{
			get { return "configuration"; }
		}

		public override Control ActivityUI
		{
			get
			{
				if (view == null)
				{
					view = new FlowLayoutPanel();
					view.FlowDirection = FlowDirection.TopDown;
					view.WrapContents = false;
					view.AutoScroll = true;
					foreach (ConfigurationPanel panel in device.Hmi.GetConfigurationPanels())
					{
						GroupBox box = new GroupBox();
						box.Text = panel.Title;
						box.Size = new Size(panel.Width + 12, panel.Height + 26);
						panel.Dock = DockStyle.Fill;
						box.Controls.Add(panel);
						view.Controls.Add(box);
					}
				}
				return view;
			}
		}

		public override string BaseTitle
		{
			get { return ACTIVITY_TITLE; }
		}

		public override string ActivityContext
		{
			get { return device.ProductDesignation; }
		}

		/// <summary>
		/// One per device: the main window brings the device's open one forward.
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
		/// The panels stop following the device's settings.
		/// </summary>
		public override void Dispose()
		{
			if (view != null)
				view.Dispose();
		}

		/// <summary>
		/// Lets every object go; when its device goes, the tab showing it closes, as the tab's Close
		/// command does.
		/// </summary>
		public override bool RemoveFromActivity(object[] objects, bool vetoable)
		{
			if (Array.IndexOf(objects, device) < 0 || view == null)
				return true;
			TabPage tab = view.Parent as TabPage;
			if (tab != null && tab.Parent != null)
			{
				// Focus leaves the tab first: Mono's tab control fails when the last tab goes with
				// the focused control in it.
				if (tab.ContainsFocus)
					tab.Parent.Focus();
				tab.Parent.Controls.Remove(tab);
				tab.Dispose();
			}
			Dispose();
			return true;
		}
	}
}
