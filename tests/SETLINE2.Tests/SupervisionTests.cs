/*
 * Tests the supervision panel of the main window against a simulated TELIS 9000 unit. Each test
 * builds the unit and a detected device through Telis9000MappingTests, opens the panel, polls it
 * and checks the text boxes, the chart, an exported report, or the registers that panel buttons
 * write. The device connection is closed in a finally block, so the handle is released even when
 * an assertion fails. The helpers find controls by name, list an event's handler targets through
 * reflection, and format decimals as the text boxes show them.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DrareNo.SETLINE2;
using DrareNo.SETLINE2.Chart;
using DrareNo.SETLINE2.Devices;
using TelisSimulation;
using Xunit;

namespace SETLINE2.Tests
{
	public class SupervisionTests
	{
		[Fact]
		public void PollsShowAndChartTheValuesWithAGapWhileTheUnitIsSilentAndTheReportHasARowPerSample()
		{
			TelisUnit unit = Telis9000MappingTests.Unit("TELIS 9000");
			ZENRETIX_ModbusBasedDevice device = Telis9000MappingTests.Detect("TELIS 9000");
			try
			{
				using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
				{
					window.Show();
					ActivityTab tab = window.OpenSupervision(device);
					// Opening supervision again for the same device gives back the tab already
					// open, not a second one.
					Assert.Same(tab, window.OpenSupervision(device));
					// Processes pending window messages before the panel is polled.
					Application.DoEvents();
					SupervisionActivity supervision = (SupervisionActivity)tab.Activity;
					ZENRETIX_SupervisionPanel panel = supervision.Panel;
					ChartView display = panel.Controls.OfType<ChartView>().Single(c => c.Title == "Displayed value");

					panel.Poll();
					Assert.Equal(Text(11.4m), Find<TextBox>(panel, "mesurePhysiqueTextBox").Text);
					Assert.Equal(Text(12.34m), Find<TextBox>(panel, "valeurAffichageTextBox").Text);
					Assert.Equal(Text(25m), Find<TextBox>(panel, "maxAffichageTextBox_ch3").Text);
					unit.SetFloat(0, 13.5f);
					panel.Poll();
					Assert.Equal(Text(13.5m), Find<TextBox>(panel, "valeurAffichageTextBox").Text);
					// The unit drops the next 100 requests addressed to it, so this poll gets no
					// reply and records a gap; resetting to 0 lets later polls be answered.
					unit.IgnoredRequests = 100;
					panel.Poll();
					unit.IgnoredRequests = 0;
					// Three samples: 12.34 from the first poll, 13.5 after the float at registers
					// 0-1 changed, and null for the silent poll.
					Assert.Equal(new decimal?[] { 12.34m, 13.5m, null }, Enumerable.Range(0, display.PointsCount).Select(display.GetValue));

					string file = Path.Combine(DrareNoToolkitTests.NewDirectory(), "supervision.ods");
					Assert.Equal(file, MainWindow.ExportReport(supervision, file));
					XmlNamespaceManager ns;
					XmlDocument content = ReportTests.Content(file, out ns);
					Assert.Equal(new[] { "Charts", "Configuration" }, content.SelectNodes("//table:table/@table:name", ns).Cast<XmlNode>().Select(n => n.Value));
					// Per sample: the seconds since the start, the measure and the displayed value of
					// input 1 with its minimum and maximum, the gap left empty.
					string[][] rows = content.SelectNodes("//table:table[@table:name='Charts']/table:table-row", ns).Cast<XmlNode>().Skip(1)
						.Select(r => r.SelectNodes("table:table-cell", ns).Cast<XmlNode>().Skip(1).Take(6).Select(c => c.InnerText).ToArray()).ToArray();
					// Skip(1) drops the header row and each row's first cell; the six cells taken
					// are the time and then five values, so rows[2] holds the gap as empty
					// strings.
					Assert.Equal(3, rows.Length);
					Assert.Equal(new[] { "11.4", "8.56", "12.34", "10", "15" }, rows[0].Skip(1));
					Assert.Equal(new[] { "11.4", "8.56", "13.5", "10", "15" }, rows[1].Skip(1));
					Assert.Equal(new[] { "", "", "", "", "" }, rows[2].Skip(1));
					Assert.All(rows, r => decimal.Parse(r[0], CultureInfo.InvariantCulture));

					// A panel closed with its tab reacts no more to the device: reading a changed
					// output caliber goes on, and a new panel polls.
					Assert.True(window.CloseActivity(tab));
					// The closed panel must no longer be a target of the CaliberChanged handlers
					// of AnalogInputs[1].
					Assert.DoesNotContain(panel, Listeners(device.AnalogInputs[1], typeof(ZENRETIX_Input), "CaliberChanged"));
					unit.Registers[99] = 0x0100;
					MainWindow.ReadConfiguration(device);
					panel = ((SupervisionActivity)window.OpenSupervision(device).Activity).Panel;
					Application.DoEvents();
					unit.SetFloat(0, 14f);
					panel.Poll();
					Assert.Equal(Text(14m), Find<TextBox>(panel, "valeurAffichageTextBox").Text);
				}
			}
			finally
			{
				device.Connection.Close();
			}
		}

		[Fact]
		public void ResetMinMaxAlarmAcknowledgeAndTareReachTheUnitsRegisters()
		{
			TelisUnit unit = Telis9000MappingTests.Unit("TELIS 9000");
			// A 9200T2: two relays. Alarm 1 is on and latched (register 85: the live and the latched
			// alarm bits).
			unit.Registers[20] = 9200;
			unit.Registers[21] = 0x2A78;
			unit.Registers[85] = 0x0101;
			ZENRETIX_ModbusBasedDevice device = Telis9000MappingTests.Detect("TELIS 9000");
			try
			{
				using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
				{
					window.Show();
					ZENRETIX_SupervisionPanel panel = ((SupervisionActivity)window.OpenSupervision(device).Activity).Panel;
					Application.DoEvents();
					panel.Poll();

					// Command byte at register 82: 5 to 7 reset the minimum and maximum of input 1
					// to 3, 1 to 4 acknowledge alarm 1 to 4.
					Find<Button>(panel, "resetMinMax_ch2_Button").PerformClick();
					// The command sits in the high byte of register 82; button ch2 sends 6, one
					// past the 5 of input 1.
					Assert.Equal(6, unit.Registers[82] >> 8);
					LinkLabel acknowledge = Find<LinkLabel>(panel, "alarme1LinkLabel");
					Assert.True(acknowledge.Visible && acknowledge.Enabled);
					// OnLinkClicked is not public, so it is invoked through reflection with the
					// label's first link to act as a click.
					typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance)
						.Invoke(acknowledge, new object[] { new LinkLabelLinkClickedEventArgs(acknowledge.Links[0]) });
					Assert.Equal(1, unit.Registers[82] >> 8);
					Assert.False(acknowledge.Enabled);

					// Taring takes the displayed value (12.34) off the offset, at registers 44-45.
					Find<Button>(panel, "taring_ch1_button").PerformClick();
					// Joins register 44 as the high word and 45 as the low word, the order
					// SetFloat uses, and reads the 32 bits as a float.
					Assert.Equal(-12.34f, BitConverter.ToSingle(BitConverter.GetBytes(unit.Registers[44] << 16 | unit.Registers[45]), 0));
				}
			}
			finally
			{
				device.Connection.Close();
			}
		}

		internal static T Find<T>(Control panel, string name) where T : Control
		{
			// Searches nested controls too; Single throws unless exactly one control has that
			// name.
			return (T)panel.Controls.Find(name, true).Single();
		}

		/// <summary>
		/// The objects whose handlers the owner's event, declared by that type, calls.
		/// </summary>
		internal static object[] Listeners(object owner, Type declaring, string name)
		{
			// Reads the event's backing field; it is null when no handler is attached, which
			// yields an empty array.
			Delegate handlers = (Delegate)declaring.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
			return handlers == null ? new object[0] : handlers.GetInvocationList().Select(h => h.Target).ToArray();
		}

		internal static string Text(decimal value)
		{
			// Uses the current culture, as the text boxes do; under a comma-decimal culture 11.4
			// becomes "11,4".
			return value.ToString(CultureInfo.CurrentCulture);
		}
	}
}
