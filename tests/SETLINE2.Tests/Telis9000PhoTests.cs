/*
 * Tests for the TELIS 9000 PHO device model against a simulated unit, which each test creates with
 * Telis9000MappingTests.Unit before detecting it through a MainWindow or
 * Telis9000MappingTests.Detect. They check that detection lists the device with its configuration,
 * that writes land in specific unit registers and survive a fresh detection, that a saved file
 * restores edited calculation settings, that family 9150 switches an output's calibers, and that
 * the supervision panel polls values and drops its listeners when its tab closes.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DrareNo.SETLINE2;
using DrareNo.SETLINE2.Devices;
using TelisSimulation;
using Xunit;

namespace SETLINE2.Tests
{
	public class Telis9000PhoTests
	{
		private const string Pho = "TELIS 9000 PHO";

		[Fact]
		public void DetectListsThePhoUnitAsTelis9000PhoWithItsConfiguration()
		{
			Telis9000MappingTests.Unit(Pho);
			using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
			{
				window.DetectDevices();
				ZENRETIX_TELIS_9000_PHO_A device = window.Objects.OfType<ZENRETIX_TELIS_9000_PHO_A>().Single();
				Assert.Equal(new[] { "JM Concept", "TELIS 9000T2-PHO AB1002", "Configuration read" }, window.GetObjectRow(device));
				// OfType also matches derived types, so this asserts exactly one object assignable
				// to the base Telis 9000 type is listed.
				Assert.Single(window.Objects.OfType<ZENRETIX_TELIS_9000_A>());

				// Voltage caliber code 11 on the one-row grids: 0 .. 100 mV, bounds in tenths of a mV.
				Assert.Equal("0 .. 100 mV", device.AnalogInput.Caliber.Name);
				Assert.Equal(100m, device.AnalogInput.HigherCaliber);
				Assert.Equal(3.5m, device.AnalogOutputs[2].FallbackValueProperty.Value);

				string file = Path.Combine(DrareNoToolkitTests.NewDirectory(), "pho.ods");
				Assert.Equal(file, MainWindow.ExportReport(device, file));
			}
		}

		[Fact]
		public void WrittenPhoConfigurationReachesTheRegistersAndReadsBack()
		{
			TelisUnit unit = Telis9000MappingTests.Unit(Pho);
			ZENRETIX_TELIS_9000_PHO_A device = (ZENRETIX_TELIS_9000_PHO_A)Telis9000MappingTests.Detect(Pho);
			// Update only changes the device's values; nothing reaches the unit until
			// WriteConfiguration below.
			device.AnalogInput.VoltageCaliberProperty.Update(18);
			device.AnalogInput.FormattedValueDecimalsProperty.Update(2);
			device.Hmi.TagProperty.Update("BOILER");
			MainWindow.WriteConfiguration(device);
			Assert.Equal(IOStateLevels.Ok, device.StateProperty.Level);
			// The caliber code 18 written above shows up unchanged as 0x0012 in register 28.
			Assert.Equal(0x0012, unit.Registers[28]);
			// Only the low byte of register 31 carries the decimal count.
			Assert.Equal(2, unit.Registers[31] & 0xFF);
			Assert.Equal(0x424F, unit.Registers[6118]);

			// Closing and detecting again makes the asserts below come from the unit's registers
			// rather than the edited device object.
			device.Connection.Close();
			ZENRETIX_TELIS_9000_PHO_A read = (ZENRETIX_TELIS_9000_PHO_A)Telis9000MappingTests.Detect(Pho);
			Assert.Equal("0 .. 10 V", read.AnalogInput.Caliber.Name);
			Assert.Equal(10m, read.AnalogInput.HigherCaliber);
			Assert.Equal(2m, read.AnalogInput.FormattedValueDecimalsProperty.Value);
			Assert.Equal("BOILER", read.Hmi.TagProperty.Value);
		}

		[Fact]
		public void EditsOfTheCalculationReachTheirRegistersAndAFileRestoresThem()
		{
			TelisUnit unit = Telis9000MappingTests.Unit(Pho);
			ZENRETIX_TELIS_9000_PHO_A device = (ZENRETIX_TELIS_9000_PHO_A)Telis9000MappingTests.Detect(Pho);
			string file = Path.GetTempFileName();
			// Snapshot taken before any edit, so OpenConfiguration can later bring back the
			// detected values.
			MainWindow.SaveConfiguration(device, file);

			// Write, unlike Update, reaches the register at once, which is why each edit is
			// checked right after it.
			device.AnalogInput3.CalculationOperatorProperty.Write(2);
			Assert.Equal(2, unit.Registers[50] & 0xFF);
			device.AnalogInput3.CalculationScalar1Property.Write(1.5m);
			device.AnalogInput3.CalculationScalar2Property.Write(-2m);
			// Scalars are stored as floats scaled by 1000: 1.5 becomes 1500 and -2 becomes -2000.
			Assert.Equal(new[] { 1500f, -2000f }, new[] { Telis9000MappingTests.Float(unit, 65), Telis9000MappingTests.Float(unit, 67) });
			device.AnalogInput.FormattedValueDecimalsProperty.Write(0);
			Assert.Equal(0, unit.Registers[31] & 0xFF);

			MainWindow.OpenConfiguration(device, file);
			MainWindow.WriteConfiguration(device);
			Assert.Equal(0, unit.Registers[50] & 0xFF);
			// Both scalars come back as 1000, i.e. 1.0 as saved in the file.
			Assert.Equal(new[] { 1000f, 1000f }, new[] { Telis9000MappingTests.Float(unit, 65), Telis9000MappingTests.Float(unit, 67) });
			Assert.Equal(1, unit.Registers[31] & 0xFF);
		}

		[Fact]
		public void Output1OfAFamilyEndingIn150ScalesItsRangesAsChannel2()
		{
			// No connection is needed, because the test only uses Update and RawUpdate on the
			// device's values.
			ZENRETIX_TELIS_9000_PHO_A device = new ZENRETIX_TELIS_9000_PHO_A(null);
			ZENRETIX_AnalogOutput output = device.AnalogOutputs[1];
			device.Identity.ProductFamilyProperty.Update(9150);
			Assert.Same(ZENRETIX_TELIS_9000_PHO_AO.SupportedCalibers_SA2, output.AvailableCalibers);
			output.OutputCaliberProperty.Update(7);
			// With caliber 7 on this family, raw 200 is read as 20.
			output.OutputHigherCaliberProperty.RawUpdate(200);
			Assert.Equal(20m, output.OutputHigherCaliberProperty.Value);
		}

		[Fact]
		public void ThePhoSupervisionPollShowsTheUnitsValues()
		{
			TelisUnit unit = Telis9000MappingTests.Unit(Pho);
			ZENRETIX_ModbusBasedDevice device = Telis9000MappingTests.Detect(Pho);
			using (MainWindow window = new MainWindow(new ScriptConsole(TextWriter.Null)))
			{
				window.Show();
				ZENRETIX_SupervisionPanel panel = ((SupervisionActivity)window.OpenSupervision(device).Activity).Panel;
				Assert.IsType<SupervisionPanel_Telis9000_PHO>(panel);
				// Lets the shown window handle its pending messages before the first poll.
				Application.DoEvents();
				panel.Poll();
				Assert.Equal(new[] { 42.5m, 38.1m, 47.9m }.Select(SupervisionTests.Text), new[] { "valeurAffichageTextBox", "minAffichageTextBox", "maxAffichageTextBox" }.Select(n => SupervisionTests.Find<TextBox>(panel, n).Text));
				// Changing the unit's first float means only the next poll can show 44.
				unit.SetFloat(0, 44f);
				panel.Poll();
				Assert.Equal(SupervisionTests.Text(44m), SupervisionTests.Find<TextBox>(panel, "valeurAffichageTextBox").Text);
				Assert.NotEqual("", SupervisionTests.Find<TextBox>(panel, "output2TextBox").Text);

				// Closed with its tab, the panel is no longer among the device's listeners.
				Assert.True(window.CloseActivity(window.OpenSupervision(device)));
				Assert.DoesNotContain(panel, SupervisionTests.Listeners(device, typeof(ZENRETIX_ModbusBasedDevice), "AlarmsChanged"));
				Assert.DoesNotContain(panel, SupervisionTests.Listeners(device.AnalogInputs[1], typeof(ZENRETIX_Input), "CaliberChanged"));
			}
			device.Connection.Close();
		}
	}
}
