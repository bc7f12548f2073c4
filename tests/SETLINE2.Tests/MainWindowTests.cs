/*
 * Drives the main window through its public methods to check the object list, the script console
 * tab, saving and reopening a workspace, the vetoes an activity can put on closing, switching and
 * object removal, and tab reordering by drag. Each test builds its own MainWindow around a
 * ScriptConsole that writes to TextWriter.Null and disposes it at the end. GuardedActivity answers
 * every veto from its one Safe flag and records what it is offered. DragTabs sends a built
 * drag-over event to the protected handler of DraggableTabControl.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using DrareNo;
using DrareNo.SETLINE2;
using DrareNo.SETLINE2.Devices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SETLINE2.Tests
{
	public class MainWindowTests
	{
		[Fact]
		public void StartListsTheIdleNullDevice()
		{
			using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
			{
				// A fresh window with nothing detected lists exactly one object, a NullDevice in
				// the IDLE state, and GetObjectRow returns the three cells of its row.
				InteractiveObject device = Assert.IsType<NullDevice>(window.Objects.Single());
				Assert.Equal(new[] { "JM Concept", "NullDevice", "NullDevice" }, window.GetObjectRow(device));
				Assert.Equal(IOStateLevels.IDLE, device.StateProperty.Level);
			}
		}

		[Fact]
		public void ScriptConsoleOpensOnceAndShowsProgramOutput()
		{
			// Console.Out is shared by the whole process. After Attach, Console output lands in
			// this console, so the original writer is kept here and put back in the finally block.
			TextWriter standardOutput = Console.Out;
			ScriptConsole console = new ScriptConsole(TextWriter.Null);
			using (MainWindow window = new MainWindow(console))
			{
				console.Attach();
				try
				{
					// This line is written before the tab exists, and the asserts below show the
					// tab still shows it once opened.
					Console.WriteLine("before the tab");
					ActivityTab tab = window.OpenScriptConsole();
					// A second open returns the same tab instead of adding another one.
					Assert.Same(tab, window.OpenScriptConsole());
					Assert.Single(window.ActivityTabs);
					// Output written after the tab is open reaches its text as well.
					Console.WriteLine("CRC64: --reset-- FFFFFFFFFFFFFFFF");
					string shown = ((ScriptConsoleActivityUI)tab.Activity.ActivityUI).OutputText;
					Assert.Contains("before the tab", shown);
					Assert.Contains("CRC64: --reset--", shown);
				}
				finally
				{
					Console.SetOut(standardOutput);
				}
			}
		}

		[Fact]
		public void SavedWorkspaceReopensTheConsole()
		{
			// GetTempFileName creates an empty file, and SaveWorkspace writes the workspace XML
			// into it.
			string file = Path.GetTempFileName();
			using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
			{
				window.OpenScriptConsole();
				window.SaveWorkspace(file);
			}
			XmlDocument saved = new XmlDocument();
			saved.Load(file);
			// The saved XML has a script_console element under workspace, and OpenWorkspace in a
			// second window turns it back into a ScriptConsoleActivity tab.
			Assert.NotNull(saved.SelectSingleNode("/workspace/script_console"));
			using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
			{
				window.OpenWorkspace(file);
				Assert.IsType<ScriptConsoleActivity>(window.ActivityTabs.Single().Activity);
			}
		}

		[Fact]
		public void ActivitiesGuardClosingSwitchingAndObjectRemoval()
		{
			using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
			{
				window.Show();
				GuardedActivity guarded = new GuardedActivity();
				ActivityTab guardedTab = window.OpenActivity(guarded);
				// Opening the console would move the selection away from the guarded tab. Because
				// IsActivitySafeToSwitch is false, the guarded tab stays selected.
				window.OpenScriptConsole();
				Assert.Same(guardedTab, window.ActivityTabControl.SelectedTab);
				// Closing is refused while IsActivitySafeToClose is false.
				Assert.False(window.CloseActivity(guardedTab));

				InteractiveObject device = window.Objects.Single();
				// Removal offers the device to the guarded activity through RemoveFromActivity,
				// and a false answer vetoes it.
				Assert.False(window.RemoveObject(device));
				Assert.Same(device, guarded.Offered.Single());

				guarded.Safe = true;
				// Once the activity agrees, the device is removed and the list again holds a
				// NullDevice, but a new instance, so here the list is not left empty.
				Assert.True(window.RemoveObject(device));
				Assert.IsType<NullDevice>(window.Objects.Single());
				Assert.NotSame(device, window.Objects.Single());
				// Closing now succeeds and disposes the activity.
				Assert.True(window.CloseActivity(guardedTab));
				Assert.True(guarded.Disposed);
			}
		}

		[Fact]
		public void ClosingTheLastTabWhileItHasTheFocusLeavesNoTabSelected()
		{
			using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
			{
				// The window is shown and events are pumped so the TextBox can really take focus,
				// since ContainsFocus needs a live window.
				window.Show();
				ActivityTab tab = window.OpenScriptConsole();
				Application.DoEvents();
				tab.Activity.ActivityUI.Controls.OfType<TextBox>().First().Focus();
				Assert.True(tab.ContainsFocus);
				Assert.True(window.CloseActivity(tab));
				// Events are pumped again before SelectedIndex is read. A value of -1 means no tab
				// is selected.
				Application.DoEvents();
				Assert.Equal(-1, window.ActivityTabControl.SelectedIndex);
			}
		}

		[Fact]
		public void DraggedActivityTabTakesThePlaceItIsDraggedOver()
		{
			using (Form form = new Form())
			{
				// A bare form holding DragTabs tests the drag apart from MainWindow.
				DragTabs tabs = new DragTabs();
				tabs.Dock = DockStyle.Fill;
				form.Controls.Add(tabs);
				ActivityTab[] pages = "ABCD".Select(c => new ActivityTab(new GuardedActivity { Name = c.ToString() })).ToArray();
				tabs.TabPages.AddRange(pages);
				form.Show();
				Application.DoEvents();

				// Dragging A over the tab at index 2 (C) moves A into that place, so ABCD becomes
				// BCAD and A stays selected.
				tabs.DragOverTab(pages[0], 2);
				Assert.Equal("BCAD", string.Concat(tabs.TabPages.Cast<TabPage>().Select(p => p.Text)));
				Assert.Same(pages[0], tabs.SelectedTab);
				// D, now at index 3, is dragged over index 1 (C), which gives BDCA.
				tabs.DragOverTab(pages[3], 1);
				Assert.Equal("BDCA", string.Concat(tabs.TabPages.Cast<TabPage>().Select(p => p.Text)));
			}
		}

		class DragTabs : DraggableTabControl
		{
			/// <summary>
			/// Aims at the centre of the tab at index over and converts that point to screen
			/// coordinates, because DragEventArgs carries screen points. It then calls OnDragOver
			/// directly with the dragged tab as the data, no keys held, and all effects allowed.
			/// </summary>
			public void DragOverTab(ActivityTab dragged, int over)
			{
				System.Drawing.Rectangle rect = GetTabRect(over);
				System.Drawing.Point screen = PointToScreen(new System.Drawing.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2));
				OnDragOver(new DragEventArgs(new DataObject(dragged), 0, screen.X, screen.Y, DragDropEffects.All, DragDropEffects.None));
			}
		}

		/// <summary>
		/// Activity whose close veto, switch veto and removal answer all follow Safe. It stores the
		/// objects it is offered in Offered and sets Disposed, and Name becomes its tab title.
		/// </summary>
		class GuardedActivity : Activity
		{
			public bool Safe;
			public bool Disposed;
			public string Name = "guarded";
			public object[] Offered;
			private readonly Control ui = new Panel();

			protected override void WriteXML(string dstFile, StreamWriter output) { }
			protected override void ReadXML(string srcFile, XmlReader input) { }
			protected override string XmlTagName { get { return "guarded"; } }
			public override Control ActivityUI { get { return ui; } }
			public override string BaseTitle { get { return Name; } }
			public override string ActivityContext { get { return null; } }
			public override bool MultipleInstancesAllowed { get { return true; } }
			public override bool TiedToAnObject { get { return true; } }
			public override bool IsActivitySafeToClose { get { return Safe; } }
			public override bool IsActivitySafeToSwitch { get { return Safe; } }
			public override void Dispose() { Disposed = true; }
			public override bool RemoveFromActivity(object[] objects, bool vetoable)
			{
				Offered = objects;
				return Safe;
			}
		}
	}
}
