/*
 * Exercises ZENRETIX_TELIS_9000_A built with no connection, so every value is set in memory. It
 * covers model and firmware identity, alarm thresholds scaled by their input's decimals, caliber
 * and assignment, the 50 kOhm resolution lock, the limits of the calculated channel, a round trip
 * through the configuration file, and the printed configuration table. TestReport collects the
 * printed rows without exporting them.
 */
using System;
using System.IO;
using System.Linq;
using DrareNo.SETLINE2;
using DrareNo.SETLINE2.Devices;
using Xunit;

namespace SETLINE2.Tests
{
	public class Telis9000DeviceTests
	{
		/// <summary>
		/// Only the two descriptive members are given; the table handling of AbstractReport is used
		/// as it stands.
		/// </summary>
		private class TestReport : AbstractReport
		{
			public override string Manufacturer { get { return "test"; } }

			public override string ProductDesignation { get { return "test"; } }
		}

		[Fact]
		public void WritingAModelSetsTheCountsAndTheFirmwareIndexGivesTheRelease()
		{
			ZENRETIX_TELIS_9000_A device = new ZENRETIX_TELIS_9000_A(null);
			// AnalogInputs is indexed from 1. AnalogInput is input 1, and AnalogInput3, the
			// calculated channel, is input 3.
			Assert.Same(device.AnalogInputs[1], device.AnalogInput);
			Assert.Same(device.AnalogInputs[3], device.AnalogInput3);
			// A new device starts as model 9000T1 with one analog output.
			Assert.Equal("9000T1", device.Identity.ProductModelProperty.ToString());
			Assert.Equal(1, device.AnalogOutputsCount);

			// The model is written as its index in ModelNames. Choosing 9300U1 gives family 9300,
			// three alarms, one output and an HMI.
			device.Identity.ProductModelProperty.Write(Array.IndexOf(ZENRETIX_TELIS_9000_ID.ModelNames, "9300U1"));
			Assert.Equal(new[] { 9300, 3, 1 }, new[] { device.Identity.ProductFamily, device.AlarmsCount, device.AnalogOutputsCount });
			Assert.True(device.HasHmi);

			// Release follows the firmware index: 119 gives A and 120 gives B, while 0 leaves the
			// earlier B in place.
			device.Identity.FirmwareIndexProperty.Update(119);
			Assert.Equal('A', device.Identity.Release);
			device.Identity.FirmwareIndexProperty.Update(120);
			Assert.Equal('B', device.Identity.Release);
			device.Identity.FirmwareIndexProperty.Update(0);
			Assert.Equal('B', device.Identity.Release);
		}

		[Fact]
		public void AlarmThresholdsFollowTheirInputsDecimalsCaliberAndAssignment()
		{
			ZENRETIX_TELIS_9000_A device = new ZENRETIX_TELIS_9000_A(null);
			ZENRETIX_TELIS_9000_AI input = device.AnalogInput;
			ZENRETIX_AlarmRelay alarm = device.Alarms[1];
			// The raw threshold is 5000, and with the starting decimals the shown value equals it.
			Assert.Equal(5000m, alarm.AlarmThreshold1Property.Value);

			input.FormattedValueDecimalsProperty.Update(2);
			// With two decimals the shown threshold is 5000 / 10^2 = 50.
			Assert.Equal(50m, alarm.AlarmThreshold1Property.Value);

			// An RTD is no process input: a fixed factor of 10 instead of the decimals.
			int changes = 0;
			input.CaliberChanged += (s, e) => changes++;
			// Setting the type to RTD raises CaliberChanged once and shows 5000 / 10 = 500, while
			// RawValue stays 5000.
			input.MeasuredValueTypeProperty.Update((int)ZENRETIX_Input.Types.RTD);
			Assert.Equal(1, changes);
			Assert.Equal(500m, alarm.AlarmThreshold1Property.Value);
			Assert.Equal(5000m, alarm.AlarmThreshold1Property.RawValue);

			// The caliber grids differ by column: a table-driven resistance caliber scales by 1000.
			input.Type = ZENRETIX_Input.Types.Resistance;
			// The same raw 2000 reads 200 before the table caliber is chosen and 2 after
			// RES_200_spec is picked from the single-channel table.
			input.MeasuredValueHigherCaliberProperty.RawUpdate(2000);
			Assert.Equal(200m, input.HigherCaliber);
			input.ResistanceCaliberProperty.Update(Array.IndexOf(ZENRETIX_TELIS_9000_B_AI.SupportedResistanceCalibers_1chan, ZENRETIX_TELIS_9000_B_AI.RES_200_spec));
			Assert.Equal(2m, input.HigherCaliber);

			// Once the alarm is assigned to input 2 it follows that input's decimals: 5000 / 10 =
			// 500 with one decimal and 5000 / 1000 = 5 with three.
			device.AnalogInputs[2].FormattedValueDecimalsProperty.Update(1);
			alarm.InputAssignmentProperty.Update(2);
			Assert.Equal(500m, alarm.AlarmThreshold1Property.Value);
			device.AnalogInputs[2].FormattedValueDecimalsProperty.Update(3);
			Assert.Equal(5m, alarm.AlarmThreshold1Property.Value);
		}

		[Fact]
		public void The50KOhmCaliberLocksTheResolutionAndSpecCalibersDisplayTemperatures()
		{
			ZENRETIX_TELIS_9000_A device = new ZENRETIX_TELIS_9000_A(null);
			ZENRETIX_TELIS_9000_AI input = device.AnalogInput;
			// Type is set directly, so the resistance caliber can then be chosen by its index in
			// SupportedResistanceCalibers_1chan.
			input.Type = ZENRETIX_Input.Types.Resistance;
			input.ResistanceCaliberProperty.Update(Array.IndexOf(ZENRETIX_TELIS_9000_B_AI.SupportedResistanceCalibers_1chan, ZENRETIX_TELIS_9000_B_AI.RES_50K));
			// With RES_50K the resolution flag is forced true and made read-only, and picking
			// caliber index 1 unlocks it again.
			Assert.Same(ZENRETIX_TELIS_9000_B_AI.RES_50K, input.Caliber);
			Assert.True(input.FormattedValueResolutionProperty.IsReadOnly);
			Assert.True(input.FormattedValueResolutionProperty.Value);

			input.ResistanceCaliberProperty.Update(1);
			Assert.False(input.FormattedValueResolutionProperty.IsReadOnly);

			// IsTemperatureDisplay is true for the _spec resistance caliber and for an RTD, and
			// false for the plain resistance caliber and for a voltage input.
			Assert.True(input.IsTemperatureDisplay(ZENRETIX_Input.Types.Resistance, ZENRETIX_TELIS_9000_B_AI.RES_1K_spec));
			Assert.False(input.IsTemperatureDisplay(ZENRETIX_Input.Types.Resistance, ZENRETIX_TELIS_9000_B_AI.RES_1K));
			Assert.True(input.IsTemperatureDisplay(ZENRETIX_Input.Types.RTD, ZENRETIX_TELIS_9000_B_AI.PT10));
			Assert.False(input.IsTemperatureDisplay(ZENRETIX_Input.Types.Voltage, ZENRETIX_TELIS_9000_A_AI.V_0_10));
		}

		[Fact]
		public void CalculatedChannelLimitsComeFromInputs1And2()
		{
			ZENRETIX_TELIS_9000_A device = new ZENRETIX_TELIS_9000_A(null);
			// Input 1 spans 0 to 100 and input 2 spans -50 to 50. Scalar2 starts at 1, and setting
			// Scalar1 to 2 stores 2000 raw.
			device.AnalogInputs[1].FormattedValueLowerLimitProperty.Update(0);
			device.AnalogInputs[1].FormattedValueHigherLimitProperty.Update(100);
			device.AnalogInputs[2].FormattedValueLowerLimitProperty.Update(-50);
			device.AnalogInputs[2].FormattedValueHigherLimitProperty.Update(50);
			ZENRETIX_TELIS_9000_CALC calc = device.AnalogInput3;
			Assert.Equal(1m, calc.Scalar2);
			calc.Scalar1 = 2;
			Assert.Equal(2000m, calc.CalculationScalar1Property.RawValue);
			// With operator 0 the expected ends are 2×0 + (-50) = -50 and 2×100 + 50 = 250.
			Assert.Equal(new[] { -50m, 250m }, new[] { calc.EffectiveLowerLimit, calc.EffectiveHigherLimit });

			device.AnalogInputs[2].FormattedValueLowerLimitProperty.Update(2);
			device.AnalogInputs[2].FormattedValueHigherLimitProperty.Update(5);
			calc.Operator = 1;
			// With operator 1 and input 2 at 2 to 5, the ends are 2×0 - 5 = -5 and 2×100 - 2 =
			// 198, with input 2's ends crossed.
			Assert.Equal(new[] { -5m, 198m }, new[] { calc.EffectiveLowerLimit, calc.EffectiveHigherLimit });

			// Products and quotients take the extremes of the ends, negative ones included (-30 to
			// 10 by -50 to 5, then by 2 to 5); a second range that reaches zero leaves the channel's
			// own limits.
			device.AnalogInputs[1].FormattedValueLowerLimitProperty.Update(-15);
			device.AnalogInputs[1].FormattedValueHigherLimitProperty.Update(5);
			device.AnalogInputs[2].FormattedValueLowerLimitProperty.Update(-50);
			calc.Operator = 2;
			Assert.Equal(new[] { -500m, 1500m }, new[] { calc.EffectiveLowerLimit, calc.EffectiveHigherLimit });
			device.AnalogInputs[2].FormattedValueLowerLimitProperty.Update(2);
			calc.Operator = 3;
			// For the quotient, -30/2 = -15 and 10/2 = 5 are the extremes; -30/5 and 10/5 fall
			// between them.
			Assert.Equal(new[] { -15m, 5m }, new[] { calc.EffectiveLowerLimit, calc.EffectiveHigherLimit });
			device.AnalogInputs[2].FormattedValueLowerLimitProperty.Update(0);
			Assert.Equal(new[] { calc.FormattedValueLowerLimitProperty.Value, calc.FormattedValueHigherLimitProperty.Value }, new[] { calc.EffectiveLowerLimit, calc.EffectiveHigherLimit });

			// The PHO's calculated channel follows the same rules.
			ZENRETIX_TELIS_9000_PHO_A pho = new ZENRETIX_TELIS_9000_PHO_A(null);
			// Here input 1 is set to -30 to 10 directly, with no scalar applied, so the product
			// matches the device above and a divisor range through zero gives the channel's own
			// limits.
			pho.AnalogInputs[1].FormattedValueLowerLimitProperty.Update(-30);
			pho.AnalogInputs[1].FormattedValueHigherLimitProperty.Update(10);
			pho.AnalogInputs[2].FormattedValueLowerLimitProperty.Update(-50);
			pho.AnalogInputs[2].FormattedValueHigherLimitProperty.Update(5);
			pho.AnalogInput3.Operator = 2;
			Assert.Equal(new[] { -500m, 1500m }, new[] { pho.AnalogInput3.EffectiveLowerLimit, pho.AnalogInput3.EffectiveHigherLimit });
			pho.AnalogInput3.Operator = 3;
			Assert.Equal(new[] { pho.AnalogInput3.FormattedValueLowerLimitProperty.Value, pho.AnalogInput3.FormattedValueHigherLimitProperty.Value }, new[] { pho.AnalogInput3.EffectiveLowerLimit, pho.AnalogInput3.EffectiveHigherLimit });
		}

		[Fact]
		public void ConfigurationFileRoundTripsIntoAFreshDevice()
		{
			// Settings are made across many parts of the device: model, input count, address,
			// resistance caliber and segments, decimals, calculation, alarm assignment and
			// threshold, output caliber, and a tag containing XML special characters.
			ZENRETIX_TELIS_9000_A device = new ZENRETIX_TELIS_9000_A(null);
			device.Identity.ProductModelProperty.Write(Array.IndexOf(ZENRETIX_TELIS_9000_ID.ModelNames, "9200U2"));
			device.Identity.AnalogInputsCount = 3;
			device.ModbusAddressProperty.Update(17);
			device.AnalogInput.Type = ZENRETIX_Input.Types.Resistance;
			device.AnalogInput.ResistanceCaliberProperty.Update(4);
			device.AnalogInput.ResistanceSegmentsProperty.Update(new[] { 0m, 200m }, new[] { -50.5m, 150m });
			device.AnalogInputs[2].FormattedValueDecimalsProperty.Update(2);
			device.AnalogInput3.Operator = 2;
			device.AnalogInput3.Scalar1 = 1.5m;
			device.Alarms[2].InputAssignmentProperty.Update(2);
			device.Alarms[2].AlarmThreshold2Property.RawUpdate(1234.5m);
			device.AnalogOutputs[2].OutputCaliberProperty.Update(3);
			device.Hmi.TagProperty.Update("tank <\"A\"> & co");

			string first = Path.GetTempFileName(), second = Path.GetTempFileName();
			try
			{
				// A fresh device loads the first file and saves the second. Equal text in both
				// files shows that load and save keep all of these settings.
				device.SaveConfiguration(first);
				ZENRETIX_TELIS_9000_A loaded = new ZENRETIX_TELIS_9000_A(null);
				loaded.LoadConfiguration(first);
				loaded.SaveConfiguration(second);

				// Scalars are saved raw in thousandths, so 1.5 is written as 1500.0 and the
				// starting 1 as 1000.
				Assert.Contains("<calculation operator=\"2\" scalar1=\"1500.0\" scalar2=\"1000\"", File.ReadAllText(first));
				Assert.Equal(File.ReadAllText(first), File.ReadAllText(second));
				Assert.Equal(1.5m, loaded.AnalogInput3.Scalar1);
				Assert.Equal(3, loaded.AnalogInputsCount);
				// The raw 1234.5 on an alarm assigned to input 2, which has two decimals, shows
				// 1234.5 / 100 = 12.345.
				Assert.Equal(12.345m, loaded.Alarms[2].AlarmThreshold2Property.Value);
				Assert.Equal(new[] { -50.5m, 150m }, loaded.AnalogInput.ResistanceSegmentsProperty.Y);
				Assert.Equal("tank <\"A\"> & co", loaded.Hmi.TagProperty.Value);
			}
			finally
			{
				// Both temporary files are deleted even when an assert fails.
				File.Delete(first);
				File.Delete(second);
			}
		}

		[Fact]
		public void PrintConfigurationAddsARowPerSettingOfThePartsPresent()
		{
			ZENRETIX_TELIS_9000_A device = new ZENRETIX_TELIS_9000_A(null);
			device.Identity.ProductModelProperty.Write(Array.IndexOf(ZENRETIX_TELIS_9000_ID.ModelNames, "9300U1"));
			device.Identity.AnalogInputsCount = 3;
			device.AnalogInput3.Operator = 2;
			TestReport report = new TestReport();

			// The cells of each row are the titles of component, setting and value.
			device.PrintConfiguration(report);

			ReportTable table = report.GetTable(ZENRETIX_Component.PRINT_CONFIG_TABLE_NAME);
			string[][] rows = table.Rows.Select(r => r.Values.Select(v => v.Title).ToArray()).ToArray();
			// Operator 2 prints as *, and Scalar 1 prints its starting value 1.
			Assert.Contains(new[] { "Calculation", "Operator", "*" }, rows);
			Assert.Contains(new[] { "Calculation", "Scalar 1", "1" }, rows);
			Assert.Contains(new[] { "Identification", "ProductModel", "9300U1" }, rows);
			Assert.Contains(new[] { "TELIS 9300U1", "ModbusAddress", "0" }, rows);
			// The calculation prints three rows in all.
			Assert.Equal(3, rows.Count(r => r[0] == "Calculation"));
			// Only the parts present are printed: the 9300U1 has three alarms and one output, so
			// Alarm 4 and Analog output 2 are absent.
			Assert.Contains(rows, r => r[0] == "Alarm 3");
			Assert.DoesNotContain(rows, r => r[0] == "Alarm 4");
			Assert.Contains(rows, r => r[0] == "Analog output 1");
			Assert.DoesNotContain(rows, r => r[0] == "Analog output 2");
		}
	}
}
