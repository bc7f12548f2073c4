using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DrareNo.SETLINE2.Devices;
using EVDANIA.IO;

namespace DrareNo.SETLINE2
{
	/// <summary>
	/// The program's window: the objects it knows on the left, the open activities in tabs on the
	/// right, and a menu entry per job. Each menu entry calls the public handler of the same job.
	/// </summary>
	public class MainWindow : Form
	{
		private readonly ScriptConsole console;
		private readonly List<InteractiveObject> objects = new List<InteractiveObject>();
		private readonly List<InteractiveStream> adapters = new List<InteractiveStream>();
		private readonly List<ZENRETIX_ModbusBasedDevice> devices = new List<ZENRETIX_ModbusBasedDevice>();
		private readonly Dictionary<string, Func<Activity>> workspaceActivities = new Dictionary<string, Func<Activity>>();

		private readonly MenuStrip menuStrip = new MenuStrip();
		private readonly SplitContainer splitContainer = new SplitContainer();
		private readonly ListView objectListView = new ListView();
		private readonly ImageList objectImageList = new ImageList();
		private readonly DraggableTabControl activityTabControl = new DraggableTabControl();
		private readonly ContextMenuStrip tabContextMenu = new ContextMenuStrip();
		private readonly ToolStripMenuItem fileMenu = new ToolStripMenuItem("&File");
		private readonly ToolStripMenuItem devicesMenu = new ToolStripMenuItem("&Devices");
		private readonly ToolStripMenuItem toolsMenu = new ToolStripMenuItem("&Tools");

		public MainWindow(ScriptConsole console)
		{
			this.console = console;
			workspaceActivities[ScriptConsoleActivity.ACTIVITY_TITLE] = () => new ScriptConsoleActivity(console);

			Text = "SETLINE2";
			Width = 1000;
			Height = 700;

			fileMenu.DropDownItems.Add("Save workspace...", null, (s, e) => Run(() => AskFile(new SaveFileDialog(), "Workspace (*.xml)|*.xml", SaveWorkspace)));
			fileMenu.DropDownItems.Add("Open workspace...", null, (s, e) => Run(() => AskFile(new OpenFileDialog(), "Workspace (*.xml)|*.xml", OpenWorkspace)));
			fileMenu.DropDownItems.Add(new ToolStripSeparator());
			fileMenu.DropDownItems.Add("Save configuration...", null, (s, e) => Run(() => { ZENRETIX_ModbusBasedDevice device = SelectedDevice; AskFile(new SaveFileDialog(), "Configuration (*.xml)|*.xml", file => SaveConfiguration(device, file)); }));
			fileMenu.DropDownItems.Add("Open configuration...", null, (s, e) => Run(() => { ZENRETIX_ModbusBasedDevice device = SelectedDevice; AskFile(new OpenFileDialog(), "Configuration (*.xml)|*.xml", file => OpenConfiguration(device, file)); }));
			fileMenu.DropDownItems.Add("Export report...", null, (s, e) => Run(() => AskExportReport()));
			fileMenu.DropDownItems.Add(new ToolStripSeparator());
			fileMenu.DropDownItems.Add("Exit", null, (s, e) => Close());
			devicesMenu.DropDownItems.Add("Detect", null, (s, e) => Run(() => DetectDevices()));
			devicesMenu.DropDownItems.Add("Read configuration", null, (s, e) => Run(() => ReadConfiguration(SelectedDevice)));
			devicesMenu.DropDownItems.Add("Write configuration", null, (s, e) => Run(() => WriteConfiguration(SelectedDevice)));
			devicesMenu.DropDownItems.Add("Configuration", null, (s, e) => Run(() => OpenConfigurationActivity(SelectedDevice)));
			devicesMenu.DropDownItems.Add("Supervision", null, (s, e) => Run(() => OpenSupervision(SelectedDevice)));
			toolsMenu.DropDownItems.Add("Script console", null, (s, e) => Run(() => OpenScriptConsole()));
			menuStrip.Items.AddRange(new ToolStripItem[] { fileMenu, devicesMenu, toolsMenu });

			objectListView.View = View.Details;
			objectListView.FullRowSelect = true;
			objectListView.MultiSelect = false;
			objectListView.HideSelection = false;
			objectListView.SmallImageList = objectImageList;
			objectListView.Columns.Add("Manufacturer", 110);
			objectListView.Columns.Add("Product", 130);
			objectListView.Columns.Add("State", 160);
			objectListView.Dock = DockStyle.Fill;
			objectListView.MouseUp += objectListView_MouseUp;

			tabContextMenu.Items.Add("Close", null, (s, e) => Run(() => CloseActivity(activityTabControl.SelectedTab as ActivityTab)));
			activityTabControl.ContextMenuStrip = tabContextMenu;
			activityTabControl.AllowDrop = true;
			activityTabControl.Dock = DockStyle.Fill;
			activityTabControl.Deselecting += activityTabControl_Deselecting;

			splitContainer.Dock = DockStyle.Fill;
			splitContainer.FixedPanel = FixedPanel.Panel1;
			splitContainer.Panel1.Controls.Add(objectListView);
			splitContainer.Panel2.Controls.Add(activityTabControl);
			Controls.Add(splitContainer);
			Controls.Add(menuStrip);
			MainMenuStrip = menuStrip;
			Load += (s, e) => splitContainer.SplitterDistance = 420;

			AddObject(new NullDevice());
		}

		#region Objects
		public IList<InteractiveObject> Objects
		{
			get { return objects.AsReadOnly(); }
		}

		public InteractiveObject SelectedObject
		{
			get { return objectListView.SelectedItems.Count == 0 ? null : (InteractiveObject)objectListView.SelectedItems[0].Tag; }
			set
			{
				foreach (ListViewItem item in objectListView.Items)
					item.Selected = item.Tag == value;
			}
		}

		/// <summary>
		/// The row of the object as the user reads it: manufacturer, product and state.
		/// </summary>
		public string[] GetObjectRow(InteractiveObject obj)
		{
			ListViewItem item = FindItem(obj);
			return new string[] { item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[2].Text };
		}

		public void AddObject(InteractiveObject obj)
		{
			objects.Add(obj);
			ListViewItem item = new ListViewItem(new string[] { obj.Manufacturer, obj.ProductDesignation, obj.StateProperty.Message });
			item.Tag = obj;
			System.Drawing.Image icon = obj.GetPicture("Icon");
			if (icon != null)
			{
				objectImageList.Images.Add(icon);
				item.ImageIndex = objectImageList.Images.Count - 1;
			}
			objectListView.Items.Add(item);
			obj.StateProperty.Changed += object_StateChanged;
		}

		/// <summary>
		/// Asks every open activity to let the object go; one refusal keeps it. The NullDevice
		/// comes back when the list empties.
		/// </summary>
		public bool RemoveObject(InteractiveObject obj)
		{
			foreach (ActivityTab tab in ActivityTabs)
				if (!tab.Activity.RemoveFromActivity(new object[] { obj }, true))
					return false;
			obj.StateProperty.Changed -= object_StateChanged;
			objectListView.Items.Remove(FindItem(obj));
			objects.Remove(obj);
			if (objects.Count == 0)
				AddObject(new NullDevice());
			return true;
		}

		private ListViewItem FindItem(InteractiveObject obj)
		{
			foreach (ListViewItem item in objectListView.Items)
				if (item.Tag == obj)
					return item;
			return null;
		}

		void object_StateChanged(object sender, EventArgs e)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new EventHandler(object_StateChanged), sender, e);
				return;
			}
			foreach (ListViewItem item in objectListView.Items)
				if (((InteractiveObject)item.Tag).StateProperty == sender)
					item.SubItems[2].Text = ((InteractiveState)sender).Message;
		}

		void objectListView_MouseUp(object sender, MouseEventArgs e)
		{
			InteractiveObject obj = SelectedObject;
			if (e.Button != MouseButtons.Right || obj == null || obj.MenuItems == null)
				return;
			ContextMenuStrip menu = new ContextMenuStrip();
			menu.Items.AddRange(obj.MenuItems);
			menu.Show(objectListView, e.Location);
		}
		#endregion

		#region Devices
		/// <summary>
		/// Lists one TELIS USB adapter per attached unit, each opened; one that fails to open shows
		/// the failure in its state. The adapters of an earlier detection are closed and leave the
		/// list first; the NullDevice leaves it when something is found.
		/// </summary>
		public void DetectDevices()
		{
			foreach (ZENRETIX_ModbusBasedDevice old in devices.ToArray())
			{
				if (!RemoveObject(old))
					continue;
				old.Mapping.Dispose();
				devices.Remove(old);
			}
			foreach (InteractiveStream old in adapters.ToArray())
			{
				if (!RemoveObject(old))
					continue;
				old.Close();
				adapters.Remove(old);
			}
			foreach (InteractiveStream adapter in ZENRETIX_TELIS_USB.DetectAll())
			{
				ZENRETIX_ModbusBasedDevice device = null;
				try
				{
					adapter.Open();
					device = CreateDevice(adapter);
				}
				catch (Exception x)
				{
					adapter.StateProperty.Set(IOStateLevels.Error, IOStateKeys.IOState, x.Message);
				}
				adapters.Add(adapter);
				AddObject(adapter);
				if (device != null)
				{
					devices.Add(device);
					AddObject(device);
				}
			}
			if (adapters.Count > 0)
				foreach (InteractiveObject obj in objects.ToArray())
					if (obj is NullDevice)
						RemoveObject(obj);
		}

		/// <summary>
		/// The Modbus address TELIS units answer at unless configured otherwise.
		/// </summary>
		public const byte DefaultModbusAddress = 1;

		/// <summary>
		/// Finds the speed the unit behind the connection answers at (the adapter's detection
		/// speeds in turn), reads its identity block and makes the device its family and flags
		/// name, its whole configuration read; null for a unit of no known family.
		/// </summary>
		public static ZENRETIX_ModbusBasedDevice CreateDevice(InteractiveStream connection)
		{
			byte[] identity = ReadIdentityBlock(connection);
			ZENRETIX_ModbusBasedDevice device = null;
			// Registers 18-22 hold the identity of the 9000 family: family in register 20, flags in
			// the low byte of register 22 (bit 1: PHO).
			ushort family = ModbusToolkit.BytesToUShort(identity, 4);
			if (ZENRETIX_TELIS_9000_ID.IsKnownModelType(family) && (identity[9] & 0x02) == 0)
				device = new ZENRETIX_TELIS_9000_A(connection);
			else if (ZENRETIX_TELIS_9000_PHO_ID.IsKnownModelType(family) && (identity[9] & 0x02) != 0)
				device = new ZENRETIX_TELIS_9000_PHO_A(connection);
			// Otherwise registers 22-26 may hold the identity of the 1000 family: family in register 24.
			else if (ModbusToolkit.BytesToUShort(identity, 12) / 1000 == 1)
				device = new ZENRETIX_TELIS_1000(connection);
			if (device == null)
				return null;
			device.ModbusAddressProperty.Update(DefaultModbusAddress);
			try
			{
				ReadConfiguration(device);
			}
			catch
			{
				device.Mapping.Dispose();
				throw;
			}
			return device;
		}

		/// <summary>
		/// Registers 18-26: the identity block of either family, read at the first speed the unit
		/// answers at.
		/// </summary>
		private static byte[] ReadIdentityBlock(InteractiveStream connection)
		{
			FTDI_FTD2XX adapter = connection as FTDI_FTD2XX;
			uint[] speeds = adapter == null ? new uint[1] : adapter.AutoDetectBaudrates;
			for (int i = 0; ; i++)
			{
				if (adapter != null)
					adapter.BaudRate = speeds[i];
				try
				{
					return ZENRETIX_ModbusMapping.ReadHoldingRegisters(connection, DefaultModbusAddress, 18, 9);
				}
				catch (IOException)
				{
					if (i == speeds.Length - 1)
						throw;
				}
			}
		}

		/// <summary>
		/// The device selected in the object list.
		/// </summary>
		private ZENRETIX_ModbusBasedDevice SelectedDevice
		{
			get
			{
				ZENRETIX_ModbusBasedDevice device = SelectedObject as ZENRETIX_ModbusBasedDevice;
				if (device == null)
					throw new InvalidOperationException("Select a device in the list first.");
				return device;
			}
		}

		/// <summary>
		/// Reads the device's whole configuration, step after step, then its live values; a failure
		/// shows in its state.
		/// </summary>
		public static void ReadConfiguration(ZENRETIX_ModbusBasedDevice device)
		{
			Report(device, "Configuration read", () =>
			{
				for (int step = 0; (step = device.Mapping.ReadEntireConfiguration(step)) > 0; )
				{
				}
				device.Mapping.ReadAllVariables();
			});
		}

		/// <summary>
		/// Writes the device's whole configuration to it.
		/// </summary>
		public static void WriteConfiguration(ZENRETIX_ModbusBasedDevice device)
		{
			Report(device, "Configuration written", device.Mapping.WriteEntireConfiguration);
		}

		public static void SaveConfiguration(ZENRETIX_ModbusBasedDevice device, string file)
		{
			device.SaveConfiguration(file);
		}

		/// <summary>
		/// Takes the settings of a configuration file into the device, to be written with Write
		/// configuration.
		/// </summary>
		public static void OpenConfiguration(ZENRETIX_ModbusBasedDevice device, string file)
		{
			device.LoadConfiguration(file);
		}

		/// <summary>
		/// Writes the device's configuration report to an .ods file; returns its path.
		/// </summary>
		public static string ExportReport(ZENRETIX_ModbusBasedDevice device, string file)
		{
			OdsReport report = new OdsReport();
			device.PrintConfiguration(report);
			return report.ExportToFile(Path.GetDirectoryName(Path.GetFullPath(file)), Path.GetFileName(file));
		}

		/// <summary>
		/// Shows the device's configuration panels in a tab, one tab per device: the device's open
		/// one comes forward.
		/// </summary>
		public ActivityTab OpenConfigurationActivity(ZENRETIX_ModbusBasedDevice device)
		{
			return BringForward<ConfigurationActivity>(a => a.Device == device) ?? OpenActivity(new ConfigurationActivity(device));
		}

		/// <summary>
		/// Selects the open tab of the first activity of that kind the test accepts; null for none.
		/// </summary>
		private ActivityTab BringForward<T>(Func<T, bool> accepts) where T : Activity
		{
			foreach (ActivityTab open in ActivityTabs)
			{
				T activity = open.Activity as T;
				if (activity != null && accepts(activity))
				{
					activityTabControl.SelectedTab = open;
					return open;
				}
			}
			return null;
		}

		/// <summary>
		/// Writes the charts of the supervision and its device's configuration to an .ods file;
		/// returns its path.
		/// </summary>
		public static string ExportReport(SupervisionActivity supervision, string file)
		{
			OdsReport report = new OdsReport();
			supervision.Panel.GenerateReport(report, supervision.Panel.StartTime);
			return report.ExportToFile(Path.GetDirectoryName(Path.GetFullPath(file)), Path.GetFileName(file));
		}

		/// <summary>
		/// The report of the supervision shown, or else of the selected device.
		/// </summary>
		private void AskExportReport()
		{
			ActivityTab tab = activityTabControl.SelectedTab as ActivityTab;
			SupervisionActivity supervision = tab == null ? null : tab.Activity as SupervisionActivity;
			if (supervision != null)
			{
				AskFile(new SaveFileDialog(), "Report (*.ods)|*.ods", file => ExportReport(supervision, file));
				return;
			}
			ZENRETIX_ModbusBasedDevice device = SelectedDevice;
			AskFile(new SaveFileDialog(), "Report (*.ods)|*.ods", file => ExportReport(device, file));
		}

		/// <summary>
		/// Runs a job on the device, its outcome shown in the device's state; a failure is thrown
		/// on too.
		/// </summary>
		private static void Report(ZENRETIX_ModbusBasedDevice device, string done, Action job)
		{
			try
			{
				job();
				device.StateProperty.Set(IOStateLevels.Ok, IOStateKeys.IOState, done);
			}
			catch (Exception x)
			{
				device.StateProperty.Set(IOStateLevels.Error, IOStateKeys.IOState, x.Message);
				throw;
			}
		}

		/// <summary>
		/// At exit the adapters are closed and the driver shut down, once.
		/// </summary>
		protected override void OnFormClosed(FormClosedEventArgs e)
		{
			foreach (InteractiveStream adapter in adapters)
				adapter.Close();
			if (adapters.Count > 0)
				adapters[0].FinalizeMaster();
			base.OnFormClosed(e);
		}
		#endregion

		#region Activities
		public IEnumerable<ActivityTab> ActivityTabs
		{
			get
			{
				List<ActivityTab> tabs = new List<ActivityTab>();
				foreach (TabPage page in activityTabControl.TabPages)
					if (page is ActivityTab)
						tabs.Add((ActivityTab)page);
				return tabs;
			}
		}

		public DraggableTabControl ActivityTabControl
		{
			get { return activityTabControl; }
		}

		/// <summary>
		/// Shows the activity in a new tab, or brings forward the open one of its kind when only one
		/// may exist.
		/// </summary>
		public ActivityTab OpenActivity(Activity activity)
		{
			if (!activity.MultipleInstancesAllowed)
			{
				foreach (ActivityTab open in ActivityTabs)
				{
					if (open.Activity.GetType() == activity.GetType())
					{
						activity.Dispose();
						activityTabControl.SelectedTab = open;
						return open;
					}
				}
			}
			ActivityTab tab = new ActivityTab(activity);
			activityTabControl.TabPages.Add(tab);
			activityTabControl.SelectedTab = tab;
			return tab;
		}

		/// <summary>
		/// Closes the tab unless its activity says it is not safe to.
		/// </summary>
		public bool CloseActivity(ActivityTab tab)
		{
			if (tab == null || !tab.Activity.IsActivitySafeToClose)
				return false;
			// Focus leaves the tab first: Mono's tab control fails when the last tab goes with the
			// focused control in it.
			if (tab.ContainsFocus)
				activityTabControl.Focus();
			activityTabControl.TabPages.Remove(tab);
			tab.Activity.Dispose();
			tab.Dispose();
			return true;
		}

		void activityTabControl_Deselecting(object sender, TabControlCancelEventArgs e)
		{
			ActivityTab tab = e.TabPage as ActivityTab;
			if (tab != null && !tab.Activity.IsActivitySafeToSwitch)
				e.Cancel = true;
		}

		public ActivityTab OpenScriptConsole()
		{
			return OpenActivity(new ScriptConsoleActivity(console));
		}

		/// <summary>
		/// Seconds between two polls of a supervised device, and seconds its charts show.
		/// </summary>
		private const decimal SupervisionPeriod = 1, SupervisionWindow = 60;

		/// <summary>
		/// Opens the supervision of the device and starts polling it, or brings forward the one
		/// already open for it.
		/// </summary>
		public ActivityTab OpenSupervision(ZENRETIX_ModbusBasedDevice device)
		{
			ActivityTab open = BringForward<SupervisionActivity>(a => a.Device == device);
			if (open != null)
				return open;
			ZENRETIX_SupervisionPanel panel = device.CreateSupervisionPanel();
			if (panel == null)
				throw new NotSupportedException(device.ProductDesignation + " has no supervision.");
			ActivityTab tab = OpenActivity(new SupervisionActivity(device, panel));
			panel.Start(SupervisionPeriod, SupervisionWindow);
			return tab;
		}
		#endregion

		#region Workspace
		/// <summary>
		/// Writes each open activity as an element named by its tag.
		/// </summary>
		public void SaveWorkspace(string file)
		{
			using (StreamWriter output = new StreamWriter(file, false, Encoding.UTF8))
			{
				output.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
				output.WriteLine("<workspace>");
				foreach (ActivityTab tab in ActivityTabs)
					tab.Activity.SaveToWorkspace(file, output);
				output.WriteLine("</workspace>");
			}
		}

		/// <summary>
		/// Re-opens the activities a workspace file names; tags of no known activity are skipped.
		/// </summary>
		public void OpenWorkspace(string file)
		{
			using (XmlReader input = XmlReader.Create(file))
			{
				input.ReadToFollowing("workspace");
				while (input.Read())
				{
					Func<Activity> create;
					if (input.NodeType != XmlNodeType.Element || input.Depth != 1 || !workspaceActivities.TryGetValue(input.Name, out create))
						continue;
					Activity activity = OpenActivity(create()).Activity;
					using (XmlReader element = input.ReadSubtree())
					{
						element.Read();
						activity.LoadFromWorkspace(file, element);
					}
				}
			}
		}
		#endregion

		private void AskFile(FileDialog dialog, string filter, Action<string> action)
		{
			dialog.Filter = filter;
			if (dialog.ShowDialog(this) == DialogResult.OK)
				action(dialog.FileName);
		}

		/// <summary>
		/// Runs a menu command, showing its failure to the user.
		/// </summary>
		private void Run(Action command)
		{
			try
			{
				command();
			}
			catch (Exception x)
			{
				MessageBox.Show(this, x.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
