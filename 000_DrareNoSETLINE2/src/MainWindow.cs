using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DrareNo.SETLINE2.Devices;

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
			fileMenu.DropDownItems.Add("Exit", null, (s, e) => Close());
			devicesMenu.DropDownItems.Add("Detect", null, (s, e) => Run(() => DetectDevices()));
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
			foreach (InteractiveStream old in adapters.ToArray())
			{
				if (!RemoveObject(old))
					continue;
				old.Close();
				adapters.Remove(old);
			}
			foreach (InteractiveStream adapter in ZENRETIX_TELIS_USB.DetectAll())
			{
				try
				{
					adapter.Open();
				}
				catch (Exception x)
				{
					adapter.StateProperty.Set(IOStateLevels.Error, IOStateKeys.IOState, x.Message);
				}
				adapters.Add(adapter);
				AddObject(adapter);
			}
			if (adapters.Count > 0)
				foreach (InteractiveObject obj in objects.ToArray())
					if (obj is NullDevice)
						RemoveObject(obj);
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
