/*
 * Keeps a ZENRETIX_TELIS_1000 device model and the instrument's Modbus registers in step, in both
 * directions. The constructor hooks a handler to each writable property's PropertyWritten event,
 * and each handler pushes just that one value to its own register, bit address or coil range;
 * Dispose removes the same handlers. Bulk transfers go block by block: ReadEntireConfiguration is
 * called over and over with the step it last returned, ReadAllVariables polls live values, and
 * WriteEntireConfiguration sends every block back. The bit addresses used by the single-field
 * handlers equal a block's start register times 16 plus eight per byte offset, so a layout change
 * must be made in both paths. All register writes pass through the WriteRegisters override, which
 * sends some registers as pairs of 8-bit coil writes instead.
 */
using System;
using System.Text;
using DrareNo.SETLINE2;
using TRANSLATIONS;

namespace DrareNo.SETLINE2.Devices
{
	/// <summary>
	/// Modbus mapping for device 'ZENRETIX_TELIS_1000'
	/// </summary>
	public class ZENRETIX_TELIS_1000_Mapping : ZENRETIX_ModbusMapping
	{
		/// <summary>
		/// The same device instance passed to the base; every handler reads its current property
		/// values from here at the moment the event fires.
		/// </summary>
		private readonly ZENRETIX_TELIS_1000 device;

		/// <summary>
		/// Alarms are indexed 1 and 2 and AnalogOutputs index 1, so the device must hold entries at
		/// those indexes whatever its reported counts. Every subscription here has a matching
		/// removal in Dispose; adding one without the other leaves the handler attached after
		/// disposal.
		/// </summary>
		public ZENRETIX_TELIS_1000_Mapping(ZENRETIX_TELIS_1000 dev)
			: base(dev)
		{
			device = dev;

			// Address and baud rate share the same effect: either change resends both values
			// together with the serial number.
			device.ModbusAddressProperty.PropertyWritten += ModbusAddressProperty_PropertyWritten;
			device.ModbusBaudrateProperty.PropertyWritten += ModbusBaudrateProperty_PropertyWritten;
			device.AutoAbortSimulationProperty.PropertyWritten += AutoAbortSimulationProperty_PropertyWritten;
			device.ConfigurationAccessProperty.PropertyWritten += ConfigurationAccessProperty_PropertyWritten;
			device.ConfigurationAccessLevelProperty.PropertyWritten += ConfigurationAccessLevelProperty_PropertyWritten;
			device.ModbusRemappingProperty.PropertyWritten += ModbusRemappingProperty_PropertyWritten;

			// Analog input handlers, one per field of the input configuration block at register
			// 0x25.
			device.AnalogInput.SimulatedValueProperty.PropertyWritten += SimulatedValueProperty_PropertyWritten;
			device.AnalogInput.SimulationEnabledProperty.PropertyWritten += SimulationEnabledProperty_PropertyWritten;
			device.AnalogInput.MeasuredValueLowerCaliberProperty.PropertyWritten += MeasuredValueLowerCaliberProperty_PropertyWritten;
			device.AnalogInput.MeasuredValueHigherCaliberProperty.PropertyWritten += MeasuredValueHigherCaliberProperty_PropertyWritten;
			device.AnalogInput.FormattedValueLowerLimitProperty.PropertyWritten += FormattedValueLowerLimitProperty_PropertyWritten;
			device.AnalogInput.FormattedValueHigherLimitProperty.PropertyWritten += FormattedValueHigherLimitProperty_PropertyWritten;
			device.AnalogInput.CutOffEnabledProperty.PropertyWritten += CutOffEnabledProperty_PropertyWritten;
			// The cut-off value property is paired with a handler whose name differs; Dispose
			// removes the same pair.
			device.AnalogInput.CutOffValueProperty.PropertyWritten += FormattedValueCutOffProperty_PropertyWritten;
			device.AnalogInput.FormattedValueOffsetProperty.PropertyWritten += FormattedValueOffsetProperty_PropertyWritten;
			device.AnalogInput.FormattedValueFilterProperty.PropertyWritten += FormattedValueFilterProperty_PropertyWritten;
			device.AnalogInput.FormattedValueDecimalsProperty.PropertyWritten += FormattedValueDecimalsProperty_PropertyWritten;
			device.AnalogInput.DisplayUnitProperty.PropertyWritten += DisplayUnitProperty_PropertyWritten;
			device.AnalogInput.FormattedValueCustomUnitProperty.PropertyWritten += FormattedValueCustomUnitProperty_PropertyWritten;
			device.AnalogInput.FormattedValueFunctionProperty.PropertyWritten += FormattedValueFunctionProperty_PropertyWritten;
			device.AnalogInput.FormattedValueResolutionProperty.PropertyWritten += FormattedValueResolutionProperty_PropertyWritten;
			device.AnalogInput.VoltageCaliberProperty.PropertyWritten += VoltageCaliberProperty_PropertyWritten;
			// Input Linearization Table
			device.AnalogInput.ProcessInputSegmentsProperty.PropertyWritten += LinearizationPointsProperty_PropertyWritten;
			device.AnalogInput.TypeMontageProperty.PropertyWritten += TypeMontageProperty_PropertyWritten;
			device.AnalogInput.AlimPontJaugeProperty.PropertyWritten += AlimPontJaugeProperty_PropertyWritten;

			// Alarm 1 handlers; the alarm 2 set below has the same fields at addresses shifted by
			// one alarm block.
			device.Alarms[1].RelayMemorizingProperty.PropertyWritten += AL1_RelayMemorizingProperty_PropertyWritten;
			device.Alarms[1].AlarmMemorizingProperty.PropertyWritten += AL1_AlarmMemorizingProperty_PropertyWritten;
			device.Alarms[1].LedLogicProperty.PropertyWritten += AL1_LedLogicProperty_PropertyWritten;
			device.Alarms[1].RelayLogicProperty.PropertyWritten += AL1_RelayLogicProperty_PropertyWritten;
			device.Alarms[1].TriggerModeProperty.PropertyWritten += AL1_TriggerModeProperty_PropertyWritten;
			device.Alarms[1].TriggerOnRuptureProperty.PropertyWritten += AL1_TriggerOnRuptureProperty_PropertyWritten;
			device.Alarms[1].MemorizedAlarmStateProperty.PropertyWritten += AL1_MemorizedAlarmStateProperty_PropertyWritten;
			device.Alarms[1].AlarmThreshold1Property.PropertyWritten += AL1_AlarmThreshold1Property_PropertyWritten;
			device.Alarms[1].AlarmThreshold2Property.PropertyWritten += AL1_AlarmThreshold2Property_PropertyWritten;
			device.Alarms[1].OnDelayProperty.PropertyWritten += AL1_OnDelayProperty_PropertyWritten;
			device.Alarms[1].OffDelayProperty.PropertyWritten += AL1_OffDelayProperty_PropertyWritten;
			device.Alarms[1].HysteresisTypeProperty.PropertyWritten += AL1_HysteresisTypeProperty_PropertyWritten;
			device.Alarms[1].HysteresisAmplitudeProperty.PropertyWritten += AL1_HysteresisAmplitudeProperty_PropertyWritten;
			device.Alarms[1].TriggerOnGrossValueProperty.PropertyWritten += AL1_TriggerOnGrossValueProperty_PropertyWritten;

			device.Alarms[2].RelayMemorizingProperty.PropertyWritten += AL2_RelayMemorizingProperty_PropertyWritten;
			device.Alarms[2].AlarmMemorizingProperty.PropertyWritten += AL2_AlarmMemorizingProperty_PropertyWritten;
			device.Alarms[2].LedLogicProperty.PropertyWritten += AL2_LedLogicProperty_PropertyWritten;
			device.Alarms[2].RelayLogicProperty.PropertyWritten += AL2_RelayLogicProperty_PropertyWritten;
			device.Alarms[2].TriggerModeProperty.PropertyWritten += AL2_TriggerModeProperty_PropertyWritten;
			device.Alarms[2].TriggerOnRuptureProperty.PropertyWritten += AL2_TriggerOnRuptureProperty_PropertyWritten;
			device.Alarms[2].MemorizedAlarmStateProperty.PropertyWritten += AL2_MemorizedAlarmStateProperty_PropertyWritten;
			device.Alarms[2].AlarmThreshold1Property.PropertyWritten += AL2_AlarmThreshold1Property_PropertyWritten;
			device.Alarms[2].AlarmThreshold2Property.PropertyWritten += AL2_AlarmThreshold2Property_PropertyWritten;
			device.Alarms[2].OnDelayProperty.PropertyWritten += AL2_OnDelayProperty_PropertyWritten;
			device.Alarms[2].OffDelayProperty.PropertyWritten += AL2_OffDelayProperty_PropertyWritten;
			device.Alarms[2].HysteresisTypeProperty.PropertyWritten += AL2_HysteresisTypeProperty_PropertyWritten;
			device.Alarms[2].HysteresisAmplitudeProperty.PropertyWritten += AL2_HysteresisAmplitudeProperty_PropertyWritten;
			device.Alarms[2].TriggerOnGrossValueProperty.PropertyWritten += AL2_TriggerOnGrossValueProperty_PropertyWritten;

			// Only analog output 1 has per-field handlers; output 2 is reached only through the
			// bulk read and write methods.
			device.AnalogOutputs[1].OutputCaliberProperty.PropertyWritten += AO1_OutputCaliberProperty_PropertyWritten;
			device.AnalogOutputs[1].OutputLowerCaliberProperty.PropertyWritten += AO1_OutputLowerCaliberProperty_PropertyWritten;
			device.AnalogOutputs[1].OutputHigherCaliberProperty.PropertyWritten += AO1_OutputHigherCaliberProperty_PropertyWritten;
			device.AnalogOutputs[1].LowerInputProperty.PropertyWritten += AO1_LowerInputProperty_PropertyWritten;
			device.AnalogOutputs[1].HigherInputProperty.PropertyWritten += AO1_HigherInputProperty_PropertyWritten;
			device.AnalogOutputs[1].OutputLimitationProperty.PropertyWritten += AO1_OutputLimitationProperty_PropertyWritten;
			device.AnalogOutputs[1].LowerOutputLimitProperty.PropertyWritten += AO1_LowerOutputLimitProperty_PropertyWritten;
			device.AnalogOutputs[1].HigherOutputLimitProperty.PropertyWritten += AO1_HigherOutputLimitProperty_PropertyWritten;
			device.AnalogOutputs[1].MemorizeLastValueProperty.PropertyWritten += AO1_MemorizeLastValueProperty_PropertyWritten;
			device.AnalogOutputs[1].FallbackValueProperty.PropertyWritten += AO1_FallbackValueProperty_PropertyWritten;

			// HMI
			device.Hmi.TagProperty.PropertyWritten += TagProperty_PropertyWritten;
			device.Hmi.MaintainDisplayProperty.PropertyWritten += MaintainDisplayProperty_PropertyWritten;
			device.Hmi.DisplayContrastProperty.PropertyWritten += DisplayContrastProperty_PropertyWritten;
			// The comment text belongs to Identity but shares the tag's register area, so it is
			// hooked with the HMI group.
			device.Identity.CommentProperty.PropertyWritten += CommentProperty_PropertyWritten;
		}

		/// <summary>
		/// Must mirror the constructor one for one; removing a delegate that was never added is
		/// silently ignored by C# events, so a mismatch goes unnoticed.
		/// </summary>
		public override void Dispose()
		{
			device.ModbusAddressProperty.PropertyWritten -= ModbusAddressProperty_PropertyWritten;
			device.ModbusBaudrateProperty.PropertyWritten -= ModbusBaudrateProperty_PropertyWritten;
			device.AutoAbortSimulationProperty.PropertyWritten -= AutoAbortSimulationProperty_PropertyWritten;
			device.ConfigurationAccessProperty.PropertyWritten -= ConfigurationAccessProperty_PropertyWritten;
			device.ConfigurationAccessLevelProperty.PropertyWritten -= ConfigurationAccessLevelProperty_PropertyWritten;
			device.ModbusRemappingProperty.PropertyWritten -= ModbusRemappingProperty_PropertyWritten;

			device.AnalogInput.SimulatedValueProperty.PropertyWritten -= SimulatedValueProperty_PropertyWritten;
			device.AnalogInput.SimulationEnabledProperty.PropertyWritten -= SimulationEnabledProperty_PropertyWritten;
			device.AnalogInput.MeasuredValueLowerCaliberProperty.PropertyWritten -= MeasuredValueLowerCaliberProperty_PropertyWritten;
			device.AnalogInput.MeasuredValueHigherCaliberProperty.PropertyWritten -= MeasuredValueHigherCaliberProperty_PropertyWritten;
			device.AnalogInput.FormattedValueLowerLimitProperty.PropertyWritten -= FormattedValueLowerLimitProperty_PropertyWritten;
			device.AnalogInput.FormattedValueHigherLimitProperty.PropertyWritten -= FormattedValueHigherLimitProperty_PropertyWritten;
			device.AnalogInput.CutOffEnabledProperty.PropertyWritten -= CutOffEnabledProperty_PropertyWritten;
			device.AnalogInput.CutOffValueProperty.PropertyWritten -= FormattedValueCutOffProperty_PropertyWritten;
			device.AnalogInput.FormattedValueOffsetProperty.PropertyWritten -= FormattedValueOffsetProperty_PropertyWritten;
			device.AnalogInput.FormattedValueFilterProperty.PropertyWritten -= FormattedValueFilterProperty_PropertyWritten;
			device.AnalogInput.FormattedValueDecimalsProperty.PropertyWritten -= FormattedValueDecimalsProperty_PropertyWritten;
			device.AnalogInput.DisplayUnitProperty.PropertyWritten -= DisplayUnitProperty_PropertyWritten;
			device.AnalogInput.FormattedValueCustomUnitProperty.PropertyWritten -= FormattedValueCustomUnitProperty_PropertyWritten;
			device.AnalogInput.FormattedValueFunctionProperty.PropertyWritten -= FormattedValueFunctionProperty_PropertyWritten;
			device.AnalogInput.FormattedValueResolutionProperty.PropertyWritten -= FormattedValueResolutionProperty_PropertyWritten;
			device.AnalogInput.VoltageCaliberProperty.PropertyWritten -= VoltageCaliberProperty_PropertyWritten;
			// Input Linearization Table
			device.AnalogInput.ProcessInputSegmentsProperty.PropertyWritten -= LinearizationPointsProperty_PropertyWritten;
			device.AnalogInput.TypeMontageProperty.PropertyWritten -= TypeMontageProperty_PropertyWritten;
			device.AnalogInput.AlimPontJaugeProperty.PropertyWritten -= AlimPontJaugeProperty_PropertyWritten;

			device.Alarms[1].RelayMemorizingProperty.PropertyWritten -= AL1_RelayMemorizingProperty_PropertyWritten;
			device.Alarms[1].AlarmMemorizingProperty.PropertyWritten -= AL1_AlarmMemorizingProperty_PropertyWritten;
			device.Alarms[1].LedLogicProperty.PropertyWritten -= AL1_LedLogicProperty_PropertyWritten;
			device.Alarms[1].RelayLogicProperty.PropertyWritten -= AL1_RelayLogicProperty_PropertyWritten;
			device.Alarms[1].TriggerModeProperty.PropertyWritten -= AL1_TriggerModeProperty_PropertyWritten;
			device.Alarms[1].TriggerOnRuptureProperty.PropertyWritten -= AL1_TriggerOnRuptureProperty_PropertyWritten;
			device.Alarms[1].MemorizedAlarmStateProperty.PropertyWritten -= AL1_MemorizedAlarmStateProperty_PropertyWritten;
			device.Alarms[1].AlarmThreshold1Property.PropertyWritten -= AL1_AlarmThreshold1Property_PropertyWritten;
			device.Alarms[1].AlarmThreshold2Property.PropertyWritten -= AL1_AlarmThreshold2Property_PropertyWritten;
			device.Alarms[1].OnDelayProperty.PropertyWritten -= AL1_OnDelayProperty_PropertyWritten;
			device.Alarms[1].OffDelayProperty.PropertyWritten -= AL1_OffDelayProperty_PropertyWritten;
			device.Alarms[1].HysteresisTypeProperty.PropertyWritten -= AL1_HysteresisTypeProperty_PropertyWritten;
			device.Alarms[1].HysteresisAmplitudeProperty.PropertyWritten -= AL1_HysteresisAmplitudeProperty_PropertyWritten;
			device.Alarms[1].TriggerOnGrossValueProperty.PropertyWritten -= AL1_TriggerOnGrossValueProperty_PropertyWritten;

			device.Alarms[2].RelayMemorizingProperty.PropertyWritten -= AL2_RelayMemorizingProperty_PropertyWritten;
			device.Alarms[2].AlarmMemorizingProperty.PropertyWritten -= AL2_AlarmMemorizingProperty_PropertyWritten;
			device.Alarms[2].LedLogicProperty.PropertyWritten -= AL2_LedLogicProperty_PropertyWritten;
			device.Alarms[2].RelayLogicProperty.PropertyWritten -= AL2_RelayLogicProperty_PropertyWritten;
			device.Alarms[2].TriggerModeProperty.PropertyWritten -= AL2_TriggerModeProperty_PropertyWritten;
			device.Alarms[2].TriggerOnRuptureProperty.PropertyWritten -= AL2_TriggerOnRuptureProperty_PropertyWritten;
			device.Alarms[2].MemorizedAlarmStateProperty.PropertyWritten -= AL2_MemorizedAlarmStateProperty_PropertyWritten;
			device.Alarms[2].AlarmThreshold1Property.PropertyWritten -= AL2_AlarmThreshold1Property_PropertyWritten;
			device.Alarms[2].AlarmThreshold2Property.PropertyWritten -= AL2_AlarmThreshold2Property_PropertyWritten;
			device.Alarms[2].OnDelayProperty.PropertyWritten -= AL2_OnDelayProperty_PropertyWritten;
			device.Alarms[2].OffDelayProperty.PropertyWritten -= AL2_OffDelayProperty_PropertyWritten;
			device.Alarms[2].HysteresisTypeProperty.PropertyWritten -= AL2_HysteresisTypeProperty_PropertyWritten;
			device.Alarms[2].HysteresisAmplitudeProperty.PropertyWritten -= AL2_HysteresisAmplitudeProperty_PropertyWritten;
			device.Alarms[2].TriggerOnGrossValueProperty.PropertyWritten -= AL2_TriggerOnGrossValueProperty_PropertyWritten;

			device.AnalogOutputs[1].OutputCaliberProperty.PropertyWritten -= AO1_OutputCaliberProperty_PropertyWritten;
			device.AnalogOutputs[1].OutputLowerCaliberProperty.PropertyWritten -= AO1_OutputLowerCaliberProperty_PropertyWritten;
			device.AnalogOutputs[1].OutputHigherCaliberProperty.PropertyWritten -= AO1_OutputHigherCaliberProperty_PropertyWritten;
			device.AnalogOutputs[1].LowerInputProperty.PropertyWritten -= AO1_LowerInputProperty_PropertyWritten;
			device.AnalogOutputs[1].HigherInputProperty.PropertyWritten -= AO1_HigherInputProperty_PropertyWritten;
			device.AnalogOutputs[1].OutputLimitationProperty.PropertyWritten -= AO1_OutputLimitationProperty_PropertyWritten;
			device.AnalogOutputs[1].LowerOutputLimitProperty.PropertyWritten -= AO1_LowerOutputLimitProperty_PropertyWritten;
			device.AnalogOutputs[1].HigherOutputLimitProperty.PropertyWritten -= AO1_HigherOutputLimitProperty_PropertyWritten;
			device.AnalogOutputs[1].MemorizeLastValueProperty.PropertyWritten -= AO1_MemorizeLastValueProperty_PropertyWritten;
			device.AnalogOutputs[1].FallbackValueProperty.PropertyWritten -= AO1_FallbackValueProperty_PropertyWritten;

			// HMI
			device.Hmi.TagProperty.PropertyWritten -= TagProperty_PropertyWritten;
			device.Hmi.MaintainDisplayProperty.PropertyWritten -= MaintainDisplayProperty_PropertyWritten;
			device.Hmi.DisplayContrastProperty.PropertyWritten -= DisplayContrastProperty_PropertyWritten;
			device.Identity.CommentProperty.PropertyWritten -= CommentProperty_PropertyWritten;
		}

		/// <summary>
		/// Scaled by 1000 into an unsigned word at register 0x27, which is byte 4 of the input
		/// block; ReadInputConfig divides by 1000 again. For example 5.5 becomes 5500. The
		/// decimal-to-ushort conversion drops any fraction below a thousandth and throws
		/// OverflowException when the scaled value falls outside 0..65535, so usable values run
		/// from 0 to 65.535.
		/// </summary>
		private void AlimPontJaugeProperty_PropertyWritten(object sender, EventArgs e)
		{
			decimal val = device.AnalogInput.AlimPontJaugeProperty.Value * 1000;
			ushort shortVal = (ushort)val;
			WriteOneWord(shortVal, 0x27);
		}
		/// <summary>
		/// Bit address 0x258 is 37×16+8, byte 1 of the input block at register 37, where
		/// ReadInputConfig reads the same flag.
		/// </summary>
		private void TypeMontageProperty_PropertyWritten(object sender, EventArgs e)
		{
			byte val = device.AnalogInput.TypeMontageProperty.Value ? (byte)01 : (byte)00;
			WriteEightBits(val, 0x258);
		}
		/// <summary>
		/// Sends the list position (Index) rather than the value; 0x1C0 is 28×16, byte 2 of the
		/// product block read from register 27.
		/// </summary>
		private void ConfigurationAccessLevelProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte confAccessLevel = (byte)device.ConfigurationAccessLevelProperty.Index;
			WriteEightBits(confAccessLevel, 0x1C0);	
		}

		/// <summary>
		/// Also sends the Index; 0x1C8 is byte 3 of the same product block.
		/// </summary>
		private void ConfigurationAccessProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte confAccess = (byte)device.ConfigurationAccessProperty.Index;
			WriteEightBits(confAccess, 0x1C8);	// bit 28 du registre M 7 => adresse de bit 456
		}

		/// <summary>
		/// 0x248 is 36×16+8, byte 0x13 of the product block, the byte ReadProductConfig reads back
		/// as the auto-abort flag.
		/// </summary>
		private void AutoAbortSimulationProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte autoAbortSimulation = device.AutoAbortSimulationProperty.Value ? (byte)01 : (byte)00;
			WriteEightBits(autoAbortSimulation, 0x248);	// the reference automatically removes simulation mode
		}

		/// <summary>
		/// 2752 and 174 are the same start and size that the bulk paths pass as 0xAC0 and 0xAE.
		/// </summary>
		private void LinearizationPointsProperty_PropertyWritten(object sender, EventArgs args)
		{
			base.WriteProcessInputSegments(device.AnalogInput.ProcessInputSegmentsProperty, 2752, 174);
		}

		/// <summary>
		/// 0x298 is byte 9 of the input block.
		/// </summary>
		private void FormattedValueDecimalsProperty_PropertyWritten(object sender, EventArgs args)
		{
			
			byte formattedValueDecimals = (byte)device.AnalogInput.FormattedValueDecimalsProperty.Value;
			WriteEightBits(formattedValueDecimals, 0x298);
		}

		/// <summary>
		/// The unit id goes to byte 0x0A (bit address 0x2A0) first; only then is the category
		/// looked up and written to byte 0x0B (0x2A8). A negative category index skips the second
		/// write, leaving the device's category byte as it was.
		/// </summary>
		private void DisplayUnitProperty_PropertyWritten(object sender, EventArgs args) // L'unité a d'abord ECRIT , lit ensuite les 2ans valeurs ecrite dans in- et out-scaling
		{
			int unitCategorieIndex;

			byte displayUnit = (byte)device.AnalogInput.DisplayUnitProperty.Value;
			WriteEightBits(displayUnit, 0x2A0);

			unitCategorieIndex = device.AnalogInput.FindUnitCategorieIndex();
			if (unitCategorieIndex >= 0)
			{
				displayUnit = (byte)unitCategorieIndex;
				WriteEightBits(displayUnit, 0x2A8);
			}
		}

		private void ModbusAddressProperty_PropertyWritten(object sender, EventArgs e)
		{
			// Both current values are sent together with the serial number, so a change to either
			// one reconfigures the whole link; each is cast to a byte.
			ZENRETIX_ModbusBasedDevice.ConfigureModbusSlaveAndSpeed(device.Connection, (byte)device.ModbusBaudrateProperty.Value, (byte)device.ModbusAddressProperty.Value, device.SerialNumber);
		}

		private void ModbusBaudrateProperty_PropertyWritten(object sender, EventArgs e)
		{
			ZENRETIX_ModbusBasedDevice.ConfigureModbusSlaveAndSpeed(device.Connection, (byte)device.ModbusBaudrateProperty.Value, (byte)device.ModbusAddressProperty.Value, device.SerialNumber);
		}

		private void VoltageCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 0x268 is byte 3 of the input block.
			byte voltageCaliber = (byte)device.AnalogInput.VoltageCaliberProperty.Value;
			WriteEightBits(voltageCaliber, 0x268);
		}


		private void FormattedValueFunctionProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 0x288 is byte 7 of the input block.
			byte formattedValueFunction = (byte)device.AnalogInput.FormattedValueFunctionProperty.Value;
			WriteEightBits(formattedValueFunction, 0x288);
		}

		private void FormattedValueHigherLimitProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Float registers of the input block are 37 plus half the byte offset: the higher
			// limit sits at byte 0x1E (30), so 37+15 = 52. The cast from RawValue to float keeps
			// about seven significant digits.
			float val = (float)device.AnalogInput.FormattedValueHigherLimitProperty.RawValue;
			WriteOneFloat(val, 52);
		}

		private void FormattedValueLowerLimitProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Byte 0x1A of the input block, 37+13 = 50.
			float val = (float)device.AnalogInput.FormattedValueLowerLimitProperty.RawValue;
			WriteOneFloat(val, 50);
		}

		private void MeasuredValueHigherCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Byte 0x16 of the input block, 37+11 = 48.
			float val = (float)device.AnalogInput.MeasuredValueHigherCaliberProperty.RawValue;
			WriteOneFloat(val, 48);
		}

		private void MeasuredValueLowerCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Byte 0x12 of the input block, 37+9 = 46.
			float val = (float)device.AnalogInput.MeasuredValueLowerCaliberProperty.RawValue;
			WriteOneFloat(val, 46);
		}

		private void FormattedValueOffsetProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Byte 0x26 of the input block, 37+19 = 56.
			float val = (float)device.AnalogInput.FormattedValueOffsetProperty.RawValue;
			WriteOneFloat(val, 56);
		}

		private void FormattedValueCutOffProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Byte 0x22 of the input block, 37+17 = 54.
			float val = (float)device.AnalogInput.CutOffValueProperty.RawValue;
			WriteOneFloat(val, 54);
		}

		private void CutOffEnabledProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 0x2C0 is byte 0x0E of the input block.
			byte val = device.AnalogInput.CutOffEnabledProperty.Value ? (byte)01 : (byte)00;
			WriteEightBits(val, 0x2C0);
		}

		private void SimulatedValueProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 8 is bytes 0x10..0x13 of the live block that ReadAllVariables reads back at
			// offset 0x10; CheckWriteByteAllowed lets those bytes through while blocking their
			// neighbours.
			float simVal = (float)device.AnalogInput.SimulatedValueProperty.RawValue;
			base.WriteOneFloat(simVal, 8);
		}

		private void SimulationEnabledProperty_PropertyWritten(object sender, EventArgs e)
		{
			// 0x240 is 36×16, byte 0x12 of the product block; register 36 is also among
			// BrokenRegisters.
			byte val = device.AnalogInput.SimulationEnabledProperty.Value ? (byte)01 : (byte)00;
			WriteEightBits(val, 0x240);
		}

		private void FormattedValueFilterProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Two bytes form register 0x2B (43), which is bytes 0x0C and 0x0D of the input block:
			// an enable flag followed by the filter value.
			byte[] regs = new byte[2];

			byte formattedValueFilter = (byte)device.AnalogInput.FormattedValueFilterProperty.Value;
			// Zero switches the filter off with both bytes cleared; any other value n sends {0x01,
			// n}, so 4 becomes {0x01, 0x04}. ReadInputConfig undoes this by reporting 0 whenever
			// the flag byte is zero.
			if (formattedValueFilter == 0)
			{
				regs[0] = 0x00;
				regs[1] = 0x00;
			}
			else
			{
				regs[0] = 0x01;
				regs[1] = formattedValueFilter;
			}
			WriteRegisters(0x2B, 1, regs);
		}

		private void FormattedValueResolutionProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 0x290 is byte 8 of the input block.
			byte formattedValueResolution = device.AnalogInput.FormattedValueResolutionProperty.Value ? (byte)01 : (byte)00;
			WriteEightBits(formattedValueResolution, 0x290);
		}

		// Texte libre (Z19..Z23)
		private void FormattedValueCustomUnitProperty_PropertyWritten(object sender, EventArgs e)
		{
			// The type byte at 0x250 (byte 0 of the input block) and TypeUnite are kept equal:
			// null gives 1, an empty string 0, any text 2. WriteProductConfig and
			// ReadProductConfig look at TypeUnite to decide whether the custom text is sent or
			// read.
			string s = device.AnalogInput.FormattedValueCustomUnitProperty.Value;
			if (s == null)
			{
				// Type 1 is the case that ReadConfiguration_Unite loads as a predefined unit and
				// category, with the custom text set back to null.
				WriteEightBits(0x01, 0x250); //anormal
				device.AnalogInput.TypeUnite = 1;
			}
			else if (s.Length == 0)
			{
				WriteEightBits(0x00, 0x250);
				device.AnalogInput.TypeUnite = 0;
			}
			else
			{
				// Text is right-aligned in five characters, so "kg" becomes "   kg", and is sent
				// before the type byte switches to 2. Coil 0x1F8 divided by 8 is byte 63, which is
				// byte 9 of the product block at register 27 and offset 7 of WriteProductConfig's
				// buffer at register 28.
				string paddedUnit = s.PadLeft(5, ' ');
				byte[] chSpecial = Toolkit.StringToBytes_ASCII(paddedUnit, 5, 5);
				WriteCoils(0x1F8, 0x28, chSpecial); // 40 Bits à l'adresse 504 -> Z19...Z23
				WriteEightBits(0x02, 0x250);
				device.AnalogInput.TypeUnite = 2;
			}
		}

		// ----------------
		// Alarm 1:
		// ----------------

		private void AL1_TriggerOnGrossValueProperty_PropertyWritten(object sender, EventArgs e)
		{
			// Alarm 1's block starts at register 0x3A (58), bit address 928; each byte field sits
			// at 928 plus 8 times its offset in ReadAlarmConfig, so this flag at byte 9 lands on
			// 1000.
			byte alarmTriggerOnGrossvalue = device.Alarms[1].TriggerOnGrossValueProperty.Value ? (byte)01 : (byte)00;
			int addr = 1000;
			WriteEightBits(alarmTriggerOnGrossvalue, addr);	
		}
		private void AL1_HysteresisAmplitudeProperty_PropertyWritten(object sender, EventArgs args)
		{
			float alarmHysteresisAmplitude = (float)device.Alarms[1].HysteresisAmplitudeProperty.RawValue;
			// Register 68 is 58+10, byte 0x14 of the alarm block.
			WriteOneFloat(alarmHysteresisAmplitude, 68);
		}

		private void AL1_HysteresisTypeProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 968 is byte 5 of the alarm block.
			byte alarmHysteresisType = (byte)device.Alarms[1].HysteresisTypeProperty.Value;
			int addr = 968;
			WriteEightBits(alarmHysteresisType, addr);
		}

		private void AL1_OnDelayProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 976 is byte 6 of the alarm block.
			byte alarmOnDelay = (byte)device.Alarms[1].OnDelayProperty.Value;
			int addr = 976;
			WriteEightBits(alarmOnDelay, addr);
		}

		private void AL1_OffDelayProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 984 is byte 7 of the alarm block.
			byte alarmOffDelay = (byte)device.Alarms[1].OffDelayProperty.Value;
			int addr = 984;
			WriteEightBits(alarmOffDelay, addr);
		}

		private void AL1_TriggerModeProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 960 is byte 4 of the alarm block.
			byte alarmTriggerMode = (byte)device.Alarms[1].TriggerModeProperty.Value;
			int addr = 960;
			WriteEightBits(alarmTriggerMode, addr);
		}

		private void AL1_TriggerOnRuptureProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 992 is byte 8 of the alarm block.
			byte alarmTriggerOnRupture = device.Alarms[1].TriggerOnRuptureProperty.Value ? (byte)01 : (byte)00;
			int addr = 992;
			WriteEightBits(alarmTriggerOnRupture, addr);
		}

		private void AL1_AlarmMemorizingProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 928 is byte 0 of the alarm block, its first bit address.
			byte alarmAlarmMemorizing = device.Alarms[1].AlarmMemorizingProperty.Value ? (byte)01 : (byte)00;
			int addr = 928;
			WriteEightBits(alarmAlarmMemorizing, addr);
		}

		private void AL1_RelayMemorizingProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 936 is byte 1 of the alarm block.
			byte alarmRelayMemorizing = device.Alarms[1].RelayMemorizingProperty.Value ? (byte)01 : (byte)00;
			int addr = 936;
			WriteEightBits(alarmRelayMemorizing, addr);
		}

		private void AL1_LedLogicProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 944 is byte 2 of the alarm block.
			byte alarmLedLogic = device.Alarms[1].LedLogicProperty.Value ? (byte)01 : (byte)00;
			int addr = 944;
			WriteEightBits(alarmLedLogic, addr);
		}

		private void AL1_RelayLogicProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 952 is byte 3 of the alarm block.
			byte alarmRelayLogic = device.Alarms[1].RelayLogicProperty.Value ? (byte)01 : (byte)00;
			int addr = 952;
			WriteEightBits(alarmRelayLogic, addr);
		}

		private void AL1_MemorizedAlarmStateProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Only clearing the memorized state sends anything; setting it true is ignored. The
			// byte at bit address 0x140 is a shared command byte: 1 acknowledges alarm 1, 2 alarm
			// 2, 5 resets input min/max, 6 and 7 reset the output min/max.
			if (device.Alarms[1].MemorizedAlarmStateProperty.Value == false)
			{
				byte command = 1;
				WriteEightBits(command, 0x140);
			}
		}

		private void AL1_AlarmThreshold1Property_PropertyWritten(object sender, EventArgs args)
		{
			// Register 64 is 58+6, byte 0x0C of the alarm block.
			float alarmThreshold1 = (float)device.Alarms[1].AlarmThreshold1Property.RawValue;
			WriteOneFloat(alarmThreshold1, 64);
		}

		private void AL1_AlarmThreshold2Property_PropertyWritten(object sender, EventArgs args)
		{
			// Register 66 is 58+8, byte 0x10 of the alarm block.
			float alarmThreshold2 = (float)device.Alarms[1].AlarmThreshold2Property.RawValue;
			WriteOneFloat(alarmThreshold2, 66);
		}


		// ----------------
		// Alarm 2:
		// ----------------
		private void AL2_TriggerOnGrossValueProperty_PropertyWritten(object sender, EventArgs e)
		{
			// Alarm 2's block starts one block later at register 70 (0x3A+0x0C), bit address 1120;
			// byte 9 gives 1120+72 = 1192.
			byte alarmTriggerOnGrossvalue = device.Alarms[2].TriggerOnGrossValueProperty.Value ? (byte)01 : (byte)00;
			int addr = 1192;
			WriteEightBits(alarmTriggerOnGrossvalue, addr);
		}
		private void AL2_HysteresisTypeProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 1160 is byte 5 of alarm 2's block.
			byte alarmHysteresisType = (byte)device.Alarms[2].HysteresisTypeProperty.Value;
			int addr = 1160;
			WriteEightBits(alarmHysteresisType, addr);
		}

		private void AL2_OnDelayProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 1168 is byte 6 of alarm 2's block.
			byte alarmOnDelay = (byte)device.Alarms[2].OnDelayProperty.Value;
			int addr = 1168;
			WriteEightBits(alarmOnDelay, addr);
		}

		private void AL2_OffDelayProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 1176 is byte 7 of alarm 2's block.
			byte alarmOffDelay = (byte)device.Alarms[2].OffDelayProperty.Value;
			int addr = 1176;
			WriteEightBits(alarmOffDelay, addr);
		}

		private void AL2_TriggerModeProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 1152 is byte 4 of alarm 2's block.
			byte alarmTriggerMode = (byte)device.Alarms[2].TriggerModeProperty.Value;
			int addr = 1152;
			WriteEightBits(alarmTriggerMode, addr);
		}

		private void AL2_TriggerOnRuptureProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 1184 is byte 8 of alarm 2's block.
			byte alarmTriggerOnRupture = device.Alarms[2].TriggerOnRuptureProperty.Value ? (byte)01 : (byte)00;
			int addr = 1184;
			WriteEightBits(alarmTriggerOnRupture, addr);
		}

		private void AL2_AlarmMemorizingProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 1120 is byte 0 of alarm 2's block.
			byte alarmAlarmMemorizing = device.Alarms[2].AlarmMemorizingProperty.Value ? (byte)01 : (byte)00;
			int addr = 1120;
			WriteEightBits(alarmAlarmMemorizing, addr);
		}

		private void AL2_RelayMemorizingProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 1128 is byte 1 of alarm 2's block.
			byte alarmRelayMemorizing = device.Alarms[2].RelayMemorizingProperty.Value ? (byte)01 : (byte)00;
			int addr = 1128;
			WriteEightBits(alarmRelayMemorizing, addr);
		}

		private void AL2_LedLogicProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 1136 is byte 2 of alarm 2's block.
			byte alarmLedLogic = device.Alarms[2].LedLogicProperty.Value ? (byte)01 : (byte)00;
			int addr = 1136;
			WriteEightBits(alarmLedLogic, addr);
		}

		private void AL2_RelayLogicProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 1144 is byte 3 of alarm 2's block.
			byte alarmRelayLogic = device.Alarms[2].RelayLogicProperty.Value ? (byte)01 : (byte)00;
			int addr = 1144;
			WriteEightBits(alarmRelayLogic, addr);
		}

		private void AL2_MemorizedAlarmStateProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Same acknowledge path as alarm 1, with command code 2 in the shared command byte.
			if (device.Alarms[2].MemorizedAlarmStateProperty.Value == false)
			{
				byte command = 2;
				WriteEightBits(command, 0x140);
			}
		}

		private void AL2_AlarmThreshold1Property_PropertyWritten(object sender, EventArgs args)
		{
			// Register 76 is 70+6, byte 0x0C of alarm 2's block.
			float AlarmThreshold1 = (float)device.Alarms[2].AlarmThreshold1Property.RawValue;
			WriteOneFloat(AlarmThreshold1, 76);
		}

		private void AL2_AlarmThreshold2Property_PropertyWritten(object sender, EventArgs args)
		{
			// Register 78 is 70+8, byte 0x10 of alarm 2's block.
			float AlarmThreshold2 = (float)device.Alarms[2].AlarmThreshold2Property.RawValue;
			WriteOneFloat(AlarmThreshold2, 78);
		}

		private void AL2_HysteresisAmplitudeProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 80 is 70+10, byte 0x14 of alarm 2's block.
			float AlarmHysteresisAmplitude = (float)device.Alarms[2].HysteresisAmplitudeProperty.RawValue;
			WriteOneFloat(AlarmHysteresisAmplitude, 80);
		}

		private void AO1_FallbackValueProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 0x75 (117) is byte 0x16 of output 1's block at register 106, read back
			// there as an unsigned word.
			ushort fallbackvalue = (ushort)device.AnalogOutputs[1].FallbackValueProperty.RawValue;
			WriteOneWord(fallbackvalue, 0x75);
		}

		private void AO1_MemorizeLastValueProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte memorizeLastValue = device.AnalogOutputs[1].MemorizeLastValueProperty.Value ? (byte)01 : (byte)00;
			// 0x748 is 116×16+8, byte 0x15 of the output block.
			WriteEightBits(memorizeLastValue, 0x748);
		}

		private void AO1_OutputCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 0x6A0 is 106×16, byte 0 of the output block.
			WriteEightBits((byte)device.AnalogOutputs[1].OutputCaliberProperty.Value, 0x6A0);
		}

		private void AO1_OutputLimitationProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte scaleOutputLimitation = device.AnalogOutputs[1].OutputLimitationProperty.Value ? (byte)01 : (byte)00;
			// 0x740 is 116×16, byte 0x14 of the output block.
			WriteEightBits(scaleOutputLimitation, 0x740);
		}

		private void AO1_LowerOutputLimitProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 118 is 106+12, byte 0x18 of the output block.
			float lowerOutputLimit = (float)device.AnalogOutputs[1].LowerOutputLimitProperty.RawValue;
			WriteOneFloat(lowerOutputLimit, 118);
		}

		private void AO1_HigherOutputLimitProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 120 is 106+14, byte 0x1C of the output block.
			float higherOutputLimit = (float)device.AnalogOutputs[1].HigherOutputLimitProperty.RawValue;
			WriteOneFloat(higherOutputLimit, 120);
		}

		private void AO1_HigherInputProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 114 is 106+8, byte 0x10 of the output block.
			WriteOneFloat((float)device.AnalogOutputs[1].HigherInputProperty.RawValue, 114);
		}

		private void AO1_LowerInputProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 112 is 106+6, byte 0x0C of the output block.
			WriteOneFloat((float)device.AnalogOutputs[1].LowerInputProperty.RawValue, 112);
		}

		private void AO1_OutputLowerCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 108 is 106+2, byte 0x04 of the output block.
			WriteOneFloat((float)device.AnalogOutputs[1].OutputLowerCaliberProperty.RawValue, 108);
		}

		private void AO1_OutputHigherCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 110 is 106+4, byte 0x08 of the output block.
			WriteOneFloat((float)device.AnalogOutputs[1].OutputHigherCaliberProperty.RawValue, 110);
		}

		private void TagProperty_PropertyWritten(object sender, EventArgs e)
		{
			string val = device.Hmi.TagProperty.Value;
			// The tag always occupies 20 bytes (10 registers) at 0x17D4; ReadIdentity reads it
			// back from the same place and trims it.
			byte[] regs = DrareNo.Toolkit.StringToBytes_ASCII(val, 20, 20);
			WriteRegisters(0x17D4, 10, regs);
		}

		private void CommentProperty_PropertyWritten(object sender, EventArgs e)
		{
			string val = device.Identity.CommentProperty.Value;
			// The comment takes 80 bytes (40 registers) at 0x17DE, that is 0x17D4+10, directly
			// after the tag; WriteIdentity sends both in one write.
			byte[] regs = DrareNo.Toolkit.StringToBytes_ASCII(val, 80, 80);
			WriteRegisters(0x17DE, 40, regs);
		}

		private void MaintainDisplayProperty_PropertyWritten(object sender, EventArgs e)
		{
			byte val = device.Hmi.MaintainDisplayProperty.Value ? (byte)01 : (byte)00;
			// 0x1D0 is 29×16, byte 4 of the product block.
			WriteEightBits(val, 0x1D0);
		}

		private void DisplayContrastProperty_PropertyWritten(object sender, EventArgs e)
		{
			byte val = (byte)device.Hmi.DisplayContrastProperty.Value;
			// 0x1D8 is byte 5 of the product block.
			WriteEightBits(val, 0x1D8);
		}

		// This line could be triggered to read all the available modbus variables, by default reads only the most used
		public override void ReadAllVariables()
		{
			// Read Input Values
			byte[] regs = ReadRegisters(0x0000, 10);
			// Ten registers from 0 give 20 bytes holding five floats at 4-byte steps: formatted
			// value, its minimum, its maximum, gross value and simulated value.
			float fmtInputVal = ModbusToolkit.BytesToFloat(regs, 0x00);
			float fmtMinVal = ModbusToolkit.BytesToFloat(regs, 0x04);
			float fmtMaxVal = ModbusToolkit.BytesToFloat(regs, 0x08);
			float grsInputVal = ModbusToolkit.BytesToFloat(regs, 0x0C);
			float simInputVal = ModbusToolkit.BytesToFloat(regs, 0x10);
			// The formatted and gross values go in by ref, so AlignInputConditions can adjust both
			// before they are stored.
			ZENRETIX_Mapping.AlignInputConditions(device.AnalogInput, ref fmtInputVal, ref grsInputVal);
			device.AnalogInput.FormattedValueProperty.RawUpdate(fmtInputVal);
			device.AnalogInput.FormattedValueMinimumProperty.RawUpdate(fmtMinVal);
			device.AnalogInput.FormattedValueMaximumProperty.RawUpdate(fmtMaxVal);
			device.AnalogInput.MeasuredValueProperty.RawUpdate(grsInputVal);
			device.AnalogInput.SimulatedValueProperty.RawUpdate(simInputVal);

			// Read Alarm & Output Status
			regs = ReadRegisters(0x0012, 4);
			// Registers 18..21 give eight bytes: bytes 0 and 1 are the relay states, with any
			// nonzero value counted as on, and bytes 6 and 7 are masks with bit 0 for alarm 1 and
			// bit 1 for alarm 2. For example alarmStatus 0x02 makes alarm 1 off and alarm 2 on.
			byte al1RelayStatus = regs[0x00];
			byte al2RelayStatus = regs[0x01];
			byte alarmStatus = regs[0x06];
			byte memorizedAlarmStatus = regs[0x07];
			device.Alarms[1].RelayStateProperty.Update(al1RelayStatus != 0ul ? true : false);
			device.Alarms[2].RelayStateProperty.Update(al2RelayStatus != 0ul ? true : false);
			device.Alarms[1].AlarmStateProperty.Update((alarmStatus & 0x01) != 0 ? true : false);
			device.Alarms[2].AlarmStateProperty.Update((alarmStatus & 0x02) != 0 ? true : false);
			device.Alarms[1].MemorizedAlarmStateProperty.Update((memorizedAlarmStatus & 0x01) != 0 ? true : false);
			device.Alarms[2].MemorizedAlarmStateProperty.Update((memorizedAlarmStatus & 0x02) != 0 ? true : false);

			// Read 4-20mA Output Values
			regs = ReadRegisters(0x008A, 16);
			// Sixteen registers from 0x8A (138) give 32 bytes; the output value and its minimum
			// and maximum are floats at offsets 0, 4 and 8.
			float currentAnalogOut1 = ModbusToolkit.BytesToFloat(regs, 0x00);
			float currentAnalogOut1Min = ModbusToolkit.BytesToFloat(regs, 0x04);
			float currentAnalogOut1Max = ModbusToolkit.BytesToFloat(regs, 0x08);

			float sliderAnalogOut1 = ModbusToolkit.BytesToFloat(regs, 0x0C);
			// A NaN or infinite reading marks the value invalid and keeps the previous one, while
			// the minimum and maximum are updated either way.
			if (float.IsNaN(currentAnalogOut1) || float.IsInfinity(currentAnalogOut1))
			{
				device.AnalogOutputs[1].OutputValueProperty.Valid = false;
			}
			else
			{
				device.AnalogOutputs[1].OutputValueProperty.Valid = true;
				device.AnalogOutputs[1].OutputValueProperty.RawUpdate(currentAnalogOut1);
			}
			device.AnalogOutputs[1].OutputValueMinimumProperty.RawUpdate(currentAnalogOut1Min);
			device.AnalogOutputs[1].OutputValueMaximumProperty.RawUpdate(currentAnalogOut1Max);
		}

		private void ProcessIdentityRegion(byte[] regs)
		{
			// Works on the 10-byte identity block from register 0x16: two letters, a product
			// number, the family, a model byte, a firmware index, and a status byte at offset 9;
			// byte 8 is not read.
			byte royalProductLine1 = regs[0];
			byte royalProductLine2 = regs[1];
			ushort royalProductNumber = ModbusToolkit.BytesToUShort(regs, 2);
			ushort productFamily = ModbusToolkit.BytesToUShort(regs, 4);
			byte productModel = regs[6];
			byte firmwareIndex = regs[7];
			byte operatingHourCounterStatus = regs[9];

			// Bit 0 of the status byte must be clear, otherwise the read stops with
			// UnsupportedFeatureException before any identity property changes; every path through
			// ReadIdentity, retries included, hits this check.
			bool operatingHourCounterPresent = (operatingHourCounterStatus & 0x01) == 0;
			if (!operatingHourCounterPresent)
			{
				throw new UnsupportedFeatureException(Trad.GetString("IXL_NOT_SUPPORTED"));
			}

			// The model byte packs the counts: bit 5 gives 0 or 1 analog outputs, bits 2..4 up to
			// seven alarm relays, bits 0..1 the inputs. For example 0x29 (binary 101001) gives 1
			// output, 2 relays and 1 input.
			int analogOutputCount = (productModel >> 5) & 01;
			int alarmRelayCount = (productModel >> 2) & 0x07;
			int analogInputCount = productModel & 0x03;
			string productModelStr;
			// The family is padded to four digits, followed by U with no analog output or T with
			// one, then the input count: family 1050 with the byte 0x29 above gives "1050T1".
			if (analogOutputCount == 0)
				productModelStr = string.Format("{0:0000}U{1}", productFamily, analogInputCount); // 'U' for 'Universal', es: 1010U0
			else
				productModelStr = string.Format("{0:0000}T{1}", productFamily, analogInputCount); // 'T' for 0-20us through output, es: 1050T1

			// The serial number is the first two bytes read as ASCII followed by the product
			// number padded to four digits, so the letters AB and number 42 give "AB0042".
			StringBuilder sb = new StringBuilder();
			sb.Append(Encoding.ASCII.GetChars(regs, 0, 2));
			sb.Append(royalProductNumber.ToString("0000"));
			device.Identity.SerialNumberProperty.Update(sb.ToString());

			device.Identity.ProductModelProperty.Update(productModelStr);
			device.Identity.ProductFamilyProperty.Update(productFamily);
			device.Identity.AlarmsCountProperty.Update(alarmRelayCount);
			device.Identity.AnalogOutputsCountProperty.Update(analogOutputCount);

			device.Identity.FirmwareIndexProperty.Update(firmwareIndex);
			// The index holds the version times 100: 105 gives "1.05" and 7 gives "0.07".
			int major = firmwareIndex / 100;
			int minor = firmwareIndex % 100;
			device.Identity.FirmwareVersionProperty.Update(string.Format("{0}.{1}", major.ToString("0"), minor.ToString("00")));
		}

		private void ReadIdentity(bool readAll, bool retry)
		{
			// Five registers from 0x16 follow directly after the alarm status block read in
			// ReadAllVariables; the retry flag is passed on to ReadRegisters.
			byte[] regs = ReadRegisters(0x0016, 0x05, retry);
			ProcessIdentityRegion(regs);

			if (readAll)
			{
				// Fifty registers cover the tag (bytes 0..19) and the comment (bytes 20..99) in
				// one read, with padding trimmed off both.
				regs = ReadRegisters(0x17D4, 50);
				string tag = ModbusToolkit.BytesToString(regs, 0x00, 20);
				device.Hmi.TagProperty.Update(tag.Trim());
				string comment = ModbusToolkit.BytesToString(regs, 20, 80);
				device.Identity.CommentProperty.Update(comment.Trim());
			}
		}

		private void WriteIdentity()
		{
			// Builds the same 100-byte layout the tag and comment handlers write separately, and
			// sends it as one 50-register write.
			string val = device.Hmi.TagProperty.Value;
			byte[] regsTag = DrareNo.Toolkit.StringToBytes_ASCII(val, 20, 20);

			val = device.Identity.CommentProperty.Value;
			byte[] regsComment = DrareNo.Toolkit.StringToBytes_ASCII(val, 80, 80);

			byte[] data = new byte[20 + 80];
			Array.Copy(regsTag, 0, data, 0, 20);
			Array.Copy(regsComment, 0, data, 20, 80);
			WriteRegisters(0x17D4, 50, data);
		}

		private void ReadInputConfig(bool readAll)
		{
			// Nothing is read unless readAll is set.
			if (readAll)
			{
				// Twenty-one registers make 0x2A (42) bytes; a shorter reply is requested once
				// more, and the second result is used as it is.
				byte[] regs = ReadRegisters(0x25, 0x15);
				if (regs.Length != 0x2A)
				{
					// On sourdine
					regs = ReadRegisters(0x25, 0x15);
				}
				// Byte offsets here are the ones the single-field handlers address: each bit
				// address is 37×16 + 8×offset, and each float register is 37 + offset/2.
				byte typeMontage = regs[0x01];
				byte jaugeVoltageCaliber = regs[0x03];
				ushort alimPontJauge = ModbusToolkit.BytesToUShort(regs, 0x04);
				byte formattedValueFunction = regs[0x07];
				byte formattedValueResolution = regs[0x08];
				byte formattedValueDecimals = regs[0x09];
				byte formattedValueFilter = regs[0x0C];
				byte formattedValueFilter2 = regs[0x0D];
				byte formattedValueCutOffEnabled = regs[0x0E]; 
				byte autoZeroResetEnabled = regs[0x0F]; // on sauvegarde l'etat memorisé de autozero
				float measuredValueLowerCaliber = ModbusToolkit.BytesToFloat(regs, 0x12);
				float measuredValueHigherCaliber = ModbusToolkit.BytesToFloat(regs, 0x16);
				float formattedValueLowerLimit = ModbusToolkit.BytesToFloat(regs, 0x1A);
				float formattedValueHigherLimit = ModbusToolkit.BytesToFloat(regs, 0x1E);
				float formattedValueCutOff = ModbusToolkit.BytesToFloat(regs, 0x22);
				float formattedValueOffset = ModbusToolkit.BytesToFloat(regs, 0x26);
				
				device.AnalogInput.TypeMontageProperty.Update(typeMontage == 0 ? false : true);
				device.AnalogInput.VoltageCaliberProperty.Update(jaugeVoltageCaliber);
				// Reverses the ×1000 scaling of the gauge supply handler, so 5500 reads back as
				// 5.5.
				device.AnalogInput.AlimPontJaugeProperty.Update((decimal)alimPontJauge / 1000);
				device.AnalogInput.FormattedValueFunctionProperty.Update(formattedValueFunction);

				device.AnalogInput.MeasuredValueLowerCaliberProperty.RawUpdate(measuredValueLowerCaliber);
				device.AnalogInput.MeasuredValueHigherCaliberProperty.RawUpdate(measuredValueHigherCaliber);
				device.AnalogInput.MeasuredValueProperty.Minimum = device.AnalogInput.LowerCaliber;
				device.AnalogInput.MeasuredValueProperty.Maximum = device.AnalogInput.HigherCaliber;
				device.AnalogInput.FormattedValueOffsetProperty.RawUpdate(formattedValueOffset);

				device.AnalogInput.CutOffValueProperty.RawUpdate(formattedValueCutOff);
				device.AnalogInput.CutOffEnabledProperty.Update(formattedValueCutOffEnabled == 0 ? false : true);
				device.AnalogInput.FormattedValueResolutionProperty.Update(formattedValueResolution == 0 ? false : true);
				// With the flag byte at 0x0C clear the filter reads as 0 whatever byte 0x0D holds,
				// mirroring how the handler writes it.
				if (formattedValueFilter == 0)
					device.AnalogInput.FormattedValueFilterProperty.Update(0);
				else
					device.AnalogInput.FormattedValueFilterProperty.Update(formattedValueFilter2);
				device.AnalogInput.FormattedValueDecimalsProperty.Update(formattedValueDecimals);
				device.AnalogInput.FormattedValueLowerLimitProperty.RawUpdate(formattedValueLowerLimit);
				device.AnalogInput.FormattedValueHigherLimitProperty.RawUpdate(formattedValueHigherLimit);
				// Takes the unit type, the unit id and the category from bytes 0x00, 0x0A and 0x0B
				// of the same block.
				ReadConfiguration_Unite(regs);

				// Input Linearization Table
				base.ReadProcessInputSegments(device.AnalogInput.ProcessInputSegmentsProperty, 0xAC0, 0xAE);
			}
		}

		private void ReadConfiguration_Unite(byte[] regs) // Read and set the right unity for Analog-IN. Update its value in ctrl.Label-Selected
		{
			// TypeUnite is set first because ReadProductConfig later tests it to decide whether to
			// read the custom text. Type 0 and any unknown value give an empty custom unit; 1
			// loads the predefined unit and category and sets the custom text to null; 2 changes
			// nothing here, since that text lives in the product block.
			device.AnalogInput.TypeUnite = regs[0x00]; // 0x00 : Typage de l'unité 0/1/2
			byte displayUnit = regs[0x0A];       // 0x0A : Identifiant des 24 unités prédéfinies
			byte unitCategorieIndex = regs[0x0A + 0x01];// 0x0B : Identifiant de la categorie de l'unité
			switch (device.AnalogInput.TypeUnite)
			{
				case 0: // Pas d'unité
				default:
					device.AnalogInput.FormattedValueCustomUnitProperty.Update("");
					break;
				case 1: // Unité pré-difinies 
					device.AnalogInput.DisplayUnitProperty.Update(displayUnit);
					device.AnalogInput.CategorieUniteProperty.Update(unitCategorieIndex);
					device.AnalogInput.FormattedValueCustomUnitProperty.Update(null);
					break;
				case 2: // Unité specifique du device
					break;
			}
		}

		private void WriteInputConfig()
		{
			// A 42-byte image of registers 37..57 using the offsets ReadInputConfig reads; bytes
			// not set stay zero, including 0x0A and 0x0B unless a predefined unit is chosen.
			byte[] regs = new byte[0x2A];
			regs[0x01] = device.AnalogInput.TypeMontageProperty.Value ? (byte)01 : (byte)00;
			regs[0x02] = 00;
			regs[0x03] = (byte)device.AnalogInput.VoltageCaliberProperty.Value;
			// Same ×1000 scaling as the gauge supply handler.
			ModbusToolkit.UShortToBytes((ushort)(device.AnalogInput.AlimPontJaugeProperty.Value * 1000), regs, 0x04);
			regs[0x06] = 0x00;
			regs[0x07] = (byte)device.AnalogInput.FormattedValueFunctionProperty.Value;
			regs[0x08] = device.AnalogInput.FormattedValueResolutionProperty.Value ? (byte)01 : (byte)00;
			// Same flag-and-value pair the filter handler writes to register 0x2B.
			regs[0x0C] = device.AnalogInput.FormattedValueFilterProperty.Value == 0 ? (byte)00 : (byte)01;
			regs[0x0D] = (byte)device.AnalogInput.FormattedValueFilterProperty.Value;
			regs[0x0E] = device.AnalogInput.CutOffEnabledProperty.Value ? (byte)01 : (byte)00; 
			ModbusToolkit.FloatToBytes((float)device.AnalogInput.MeasuredValueLowerCaliberProperty.RawValue, regs, 0x12);
			ModbusToolkit.FloatToBytes((float)device.AnalogInput.MeasuredValueHigherCaliberProperty.RawValue, regs, 0x16);
			ModbusToolkit.FloatToBytes((float)device.AnalogInput.CutOffValueProperty.RawValue, regs, 0x22);
			ModbusToolkit.FloatToBytes((float)device.AnalogInput.FormattedValueOffsetProperty.RawValue, regs, 0x26);
			regs[0x09] = (byte)device.AnalogInput.FormattedValueDecimalsProperty.Value;
			regs[0x0F] = 0;
			ModbusToolkit.FloatToBytes((float)device.AnalogInput.FormattedValueLowerLimitProperty.RawValue, regs, 0x1A);
			ModbusToolkit.FloatToBytes((float)device.AnalogInput.FormattedValueHigherLimitProperty.RawValue, regs, 0x1E);
			// Fills byte 0 and, for a predefined unit, bytes 0x0A and 0x0B before the block goes
			// out.
			WriteConfiguration_Unite(regs);
			// Registers 37, 39, 40 and 42 are in BrokenRegisters, so the override sends this block
			// as coil pairs for those four, single register writes for 38 and 41, and one final
			// write of 43..57.
			WriteRegisters(0x25, 0x15, regs);
		
			// Input Linearization Table
			base.WriteProcessInputSegments(device.AnalogInput.ProcessInputSegmentsProperty, 0xAC0, 0xAE);
		}

		protected void WriteConfiguration_Unite(byte[] regs) // Prepares all the bytes to send for unity
		{
			// A null custom unit means a predefined unit (type 1 with unit and category bytes), an
			// empty string means no unit (type 0), and any text means type 2. The text itself is
			// not part of this block; WriteProductConfig sends it.
			if (device.AnalogInput.FormattedValueCustomUnitProperty.Value == null) // Si on chosit une unité prédéfinie
			{
				regs[0x00] = 1;
				regs[0x0A] = (byte)device.AnalogInput.DisplayUnitProperty.Value;
				regs[0x0B] = (byte)device.AnalogInput.CategorieUniteProperty.Value;
			}
			else
			{
				if (device.AnalogInput.FormattedValueCustomUnitProperty.Value == "") // Si on chosit : pas d'unité
				{
					regs[0x00] = 0;
				}
				else  // Sinon (on choisit une unité du device)
				{
					regs[0x00] = 2;
				}
			}
		}


		private void ReadAlarmConfig(int alarmId, bool readAll)
		{
			// Each alarm block is 0x0C registers long and starts at 0x3A + (alarmId−1)×0x0C, so
			// alarm 1 is at 58 and alarm 2 at 70.
			ZENRETIX_AlarmRelay alarm = device.Alarms[alarmId];
			if (readAll)
			{
				// Twelve registers give 24 bytes; bytes 0..9 are one-byte settings and the three
				// floats sit at 0x0C, 0x10 and 0x14.
				byte[] regsAlm = ReadRegisters(0x3a + ((alarmId - 1) * 0x0C), 0x0C);
				byte alarmMemorizing = regsAlm[0x00];
				byte relayMemorizing = regsAlm[0x01];
				byte ledLogic = regsAlm[0x02];
				byte relayLogic = regsAlm[0x03];
				alarm.TriggerModeProperty.Update(regsAlm[0x04]);
				byte hysteresisType = regsAlm[0x05];
				byte onDelay = regsAlm[0x06];
				byte offDelay = regsAlm[0x07];
				byte triggerOnRupture = regsAlm[0x08];
				byte triggerOnGrossValue = regsAlm[0x09];
				// regsAlm[0x0A] Not used
				decimal threshold1 = (decimal)ModbusToolkit.BytesToFloat(regsAlm, 0x0C);
				decimal threshold2 = (decimal)ModbusToolkit.BytesToFloat(regsAlm, 0x10);
				alarm.AlarmThreshold1Property.RawUpdate(threshold1);
				alarm.AlarmThreshold2Property.RawUpdate(threshold2);
				float hysteresisAmplitude = ModbusToolkit.BytesToFloat(regsAlm, 0x14);
				alarm.AlarmMemorizingProperty.Update(alarmMemorizing == 0 ? false : true);
				alarm.RelayMemorizingProperty.Update(relayMemorizing == 0 ? false : true);
				alarm.LedLogicProperty.Update(ledLogic == 0 ? false : true);
				alarm.RelayLogicProperty.Update(relayLogic == 0 ? false : true);
				alarm.TriggerOnRuptureProperty.Update(triggerOnRupture == 0 ? false : true);
				alarm.OnDelayProperty.Update(onDelay);
				alarm.OffDelayProperty.Update(offDelay);
				alarm.HysteresisTypeProperty.Update(hysteresisType);
				alarm.HysteresisAmplitudeProperty.RawUpdate(hysteresisAmplitude);
				alarm.TriggerOnGrossValueProperty.Update(triggerOnGrossValue == 0 ? false : true);
			}
		}

		private void WriteAlarmConfig(int alarmId)
		{
			// A 24-byte image laid out exactly as ReadAlarmConfig reads it, with bytes 0x0A and
			// 0x0B zeroed.
			byte[] regsAlm = new byte[0x18];
			ZENRETIX_AlarmRelay alarm = device.Alarms[alarmId];
			regsAlm[0x00] = alarm.AlarmMemorizingProperty.Value ? (byte)01 : (byte)00;
			regsAlm[0x01] = alarm.RelayMemorizingProperty.Value ? (byte)01 : (byte)00;
			regsAlm[0x02] = alarm.LedLogicProperty.Value ? (byte)01 : (byte)00;
			regsAlm[0x03] = alarm.RelayLogicProperty.Value ? (byte)01 : (byte)00;
			regsAlm[0x04] = (byte)alarm.TriggerModeProperty.Value;
			regsAlm[0x05] = (byte)alarm.HysteresisTypeProperty.Value;
			regsAlm[0x06] = (byte)alarm.OnDelayProperty.Value;
			regsAlm[0x07] = (byte)alarm.OffDelayProperty.Value;
			regsAlm[0x08] = alarm.TriggerOnRuptureProperty.Value ? (byte)01 : (byte)00;
			regsAlm[0x09] = alarm.TriggerOnGrossValueProperty.Value ? (byte)01 : (byte)00;
			regsAlm[0x0A] = 0x00;
			regsAlm[0x0B] = 0x00;
			ModbusToolkit.FloatToBytes((float)alarm.AlarmThreshold1Property.RawValue, regsAlm, 0x0C);
			ModbusToolkit.FloatToBytes((float)alarm.AlarmThreshold2Property.RawValue, regsAlm, 0x10);
			ModbusToolkit.FloatToBytes((float)alarm.HysteresisAmplitudeProperty.RawValue, regsAlm, 0x14);
			// Same start register formula as the read, one block per alarm id.
			WriteRegisters(0x3a + ((alarmId - 1) * 0x0C), 0x0C, regsAlm);
		}

		private void ReadOutputConfig(int analogOutputId, bool readAll)
		{
			ZENRETIX_AnalogOutput analogOutput = device.AnalogOutputs[analogOutputId];
			if (readAll)
			{
				byte[] regs;
				// Output 1's block starts at register 106 and output 2's at 122, sixteen registers
				// apart; any other id throws before anything is read.
				switch (analogOutputId)
				{
					case 1:
						regs = ReadRegisters(106, 16);
						break;
					case 2:
						regs = ReadRegisters(122, 16);
						break;
					default:
						throw new System.Exception("Invalid analogOutputId");
				}
				// Bytes 1..3 of the 32-byte block are skipped; floats sit at 4-byte steps from
				// 0x04 and from 0x18, with the flags at 0x14 and 0x15 and the fallback word at
				// 0x16.
				byte outputCaliber = regs[0x00];
				float outputLowerCaliber = ModbusToolkit.BytesToFloat(regs, 0x04);
				float outputHigherCaliber = ModbusToolkit.BytesToFloat(regs, 0x08);
				float lowerInput = ModbusToolkit.BytesToFloat(regs, 0x0C);
				float higherInput = ModbusToolkit.BytesToFloat(regs, 0x10);
				byte outputLimitationEnabled = regs[0x14];
				byte memorizeLastValueEnabled = regs[0x15];
				ushort fallbackValue = ModbusToolkit.BytesToUShort(regs, 0x16);
				float lowerOutputLimit = ModbusToolkit.BytesToFloat(regs, 0x18);
				float higherOutputLimit = ModbusToolkit.BytesToFloat(regs, 0x1C);

				analogOutput.OutputCaliberProperty.Update(outputCaliber);
				analogOutput.OutputLowerCaliberProperty.RawUpdate(outputLowerCaliber);
				analogOutput.OutputHigherCaliberProperty.RawUpdate(outputHigherCaliber);
				analogOutput.LowerInputProperty.RawUpdate(lowerInput);
				analogOutput.HigherInputProperty.RawUpdate(higherInput);
				analogOutput.OutputLimitationProperty.Update(outputLimitationEnabled == 0 ? false : true);
				analogOutput.MemorizeLastValueProperty.Update(memorizeLastValueEnabled == 0 ? false : true);
				analogOutput.FallbackValueProperty.RawUpdate((int)fallbackValue);
				analogOutput.LowerOutputLimitProperty.RawUpdate(lowerOutputLimit);
				analogOutput.HigherOutputLimitProperty.RawUpdate(higherOutputLimit);
			}
		}

		private void WriteOutputConfig(int analogOutputId)
		{
			// A 32-byte image with the same offsets ReadOutputConfig uses; bytes 1..3 stay zero.
			byte[] regsOut = new byte[0x20];
			ZENRETIX_AnalogOutput analogOutput = device.AnalogOutputs[analogOutputId];
			regsOut[0x00] = (byte)analogOutput.OutputCaliberProperty.Value;
			ModbusToolkit.FloatToBytes((float)analogOutput.OutputLowerCaliberProperty.RawValue, regsOut, 0x04);
			ModbusToolkit.FloatToBytes((float)analogOutput.OutputHigherCaliberProperty.RawValue, regsOut, 0x08);
			ModbusToolkit.FloatToBytes((float)analogOutput.LowerInputProperty.RawValue, regsOut, 0x0C);
			ModbusToolkit.FloatToBytes((float)analogOutput.HigherInputProperty.RawValue, regsOut, 0x10);
			regsOut[0x14] = analogOutput.OutputLimitationProperty.Value ? (byte)01 : (byte)00;
			regsOut[0x15] = analogOutput.MemorizeLastValueProperty.Value ? (byte)01 : (byte)00;
			ModbusToolkit.UShortToBytes((ushort)analogOutput.FallbackValueProperty.RawValue, regsOut, 0x16);
			ModbusToolkit.FloatToBytes((float)analogOutput.LowerOutputLimitProperty.RawValue, regsOut, 0x18);
			ModbusToolkit.FloatToBytes((float)analogOutput.HigherOutputLimitProperty.RawValue, regsOut, 0x1C);
			// Same start registers as the read; an id other than 1 or 2 throws only after the
			// buffer has been built.
			switch (analogOutputId)
			{
				case 1: 
					WriteRegisters(106, 16, regsOut);  
					break;
				case 2: 
					WriteRegisters(122, 16, regsOut); 
					break;
				default: 
					throw new System.Exception("Invalid analogOutputId");
			}
		}

		private void ReadHmiConfig(bool readAll)
		{
			
		}

		private void WriteHmiConfig()
		{
	
		}

		private void ReadProductConfig(bool readAll)
		{
			// Ten registers from 0x1B (27) give 20 bytes. Address, baud rate and access level are
			// refreshed on every call; the other fields only when readAll is set.
			byte[] regs = ReadRegisters(0x1B, 0x0A);
			byte modbusSlaveAddress = regs[0x00];
			byte modbusSlaveSpeed = regs[0x01];
			byte confAccessLevel = regs[0x02];
			byte confAccess = regs[0x03];
			byte maintainDisplay = regs[0x04];
			byte displayContrast = regs[0x05];
			// regs[0x6] à regs[0x08]: Reserved
			byte simulationEnabled = regs[0x12];
			byte autoAbortSim = regs[0x13];
			device.ModbusAddressProperty.Update(modbusSlaveAddress);
			device.ModbusBaudrateProperty.Update(modbusSlaveSpeed);
			device.ConfigurationAccessLevelProperty.Update((int)confAccessLevel);
			if(readAll)
			{
				device.ConfigurationAccessProperty.Update((int)confAccess);
				device.AnalogInput.SimulationEnabledProperty.Update(simulationEnabled == 0x01 ? true : false);
				device.Hmi.MaintainDisplayProperty.Update(maintainDisplay == 0x01 ? true : false);
				device.Hmi.DisplayContrastProperty.Update(displayContrast);
				device.AutoAbortSimulationProperty.Update(autoAbortSim == 0x01 ? true : false);
				// Depends on TypeUnite from ReadInputConfig, which is why ReadEntireConfiguration
				// reads the input block in step 1, before this in step 7.
				if (device.AnalogInput.TypeUnite == 2)
				{
					// Five characters at bytes 9..13, the same byte 63 where the custom unit
					// handler writes its coils.
					string str = ModbusToolkit.BytesToString(regs, 0x09, 5);
					device.AnalogInput.FormattedValueCustomUnitProperty.Update(str.Trim());
				}
			}
		}
			
	
		private void WriteProductConfig()
		{
			ZENRETIX_TELIS_Hmi Telis_Hmi = (ZENRETIX_TELIS_Hmi)device.Hmi;

			// The link is reconfigured with the current address and baud rate before the rest of
			// the block is written.
			ZENRETIX_ModbusBasedDevice.ConfigureModbusSlaveAndSpeed(device.Connection, (byte)device.ModbusBaudrateProperty.Value, (byte)device.ModbusAddressProperty.Value, device.SerialNumber);

			// An 18-byte image of registers 28..36, which starts two bytes into the block
			// ReadProductConfig reads, so every offset here is the read offset minus 2: access
			// level read at 0x02 is written at 0x00, and simulation read at 0x12 is written at
			// 0x10. Bytes 4..6 and 12..15 stay zero.
			byte[] regs = new byte[18];
			regs[0x00] = (byte)device.ConfigurationAccessLevelProperty.Index;
			regs[0x01] = (byte)device.ConfigurationAccessProperty.Index;
			regs[0x02] = device.Hmi.MaintainDisplayProperty.Value ? (byte)01 : (byte)00;
			regs[0x03] = (byte)device.Hmi.DisplayContrastProperty.Value;

			// Write custom unit string
			if (device.AnalogInput.TypeUnite == 2)
			{
				string customUnit = device.AnalogInput.FormattedValueCustomUnitProperty.Value;
				// TypeUnite reaches 2 through the custom unit handler only with a non-empty
				// string, and PadLeft needs a non-null value here.
				string paddedUnit = customUnit.PadLeft(5, ' ');
				byte[] buf = DrareNo.Toolkit.StringToBytes_ASCII(paddedUnit, 5, 5);
				// Offset 7 from register 28 is absolute byte 63, the same place as read offset 9
				// from register 27 and as coil 0x1F8.
				Array.Copy(buf, 0, regs, 7, 5); //copy 5R to 7 7+5 = 12
			}
			regs[0x10] = device.AnalogInput.SimulationEnabledProperty.Value ? (byte)01 : (byte)00;
			regs[0x11] = device.AutoAbortSimulationProperty.Value ? (byte)01 : (byte)00;
			// Register 36 is in BrokenRegisters, so the last two bytes, simulation and auto-abort,
			// go out as coils at 576 and 584, the same bit addresses their own handlers use.
			WriteRegisters(28, 9, regs);

		}

		#region implemented abstract members of ZENRETIX_ModbusMapping

		/// <remarks>this function is reenterant.</remarks>
		public override int ReadEntireConfiguration(int step)
		{
			// The caller passes back the returned step each time: steps 0..7 read one block and
			// return the next number, step 8 reads the remapping table and returns 0 to start
			// over, and any other value returns −1. Step 1 must stay before step 7, because the
			// product read uses the unit type set by the input read.
			switch (step)
			{
				case 0: ReadIdentity(true, true); return step + 1;
				case 1: ReadInputConfig(true); return step + 1;
				// Alarm and output blocks are skipped when the device reports fewer of them.
				case 2: if (device.AlarmsCount >= 1) ReadAlarmConfig(1, true); return step + 1;
				case 3: if (device.AlarmsCount >= 2) ReadAlarmConfig(2, true); return step + 1;
				case 4: if (device.AnalogOutputsCount >= 1) ReadOutputConfig(1, true); return step + 1;
				case 5: if (device.AnalogOutputsCount >= 2) ReadOutputConfig(2, true); return step + 1;
				case 6: if (device.HasHmi) ReadHmiConfig(true); return step + 1;
				case 7: ReadProductConfig(true); return step + 1;
				case 8: ReadModbusRemapping(); return 0; // Relance tout depuis le debut
				default: return -1;
			}
		}

		public override void WriteEntireConfiguration()
		{
			// The identity is read first, so a device failing its identity check throws before
			// anything is written.
			ReadIdentity(false, true);

			// The values the user wants are saved here, because ReadProductConfig(false)
			// overwrites both properties with what the device currently holds.
			ushort tmpModbusBaudRate = (byte)device.ModbusBaudrateProperty.Value;
			byte tmpModbusSlaveAddress = (byte)device.ModbusAddressProperty.Value;

			ReadProductConfig(false);
			ushort lastModbusBaudrate = (byte)device.ModbusBaudrateProperty.Value;
			byte lastModbusSlaveAddress = (byte)device.ModbusAddressProperty.Value;
			// The saved values are put back only where the property is writable: the address
			// through Update, the baud rate through Write.
			if (!device.ModbusAddressProperty.IsReadOnly)
			{
				device.ModbusAddressProperty.Update(tmpModbusSlaveAddress);
			}
			if (!device.ModbusBaudrateProperty.IsReadOnly)
			{
				device.ModbusBaudrateProperty.Write(tmpModbusBaudRate);
			}
			// Writes product settings and reconfigures the link with the restored address and baud
			// rate, before the other blocks are sent.
			WriteProductConfig();

			WriteIdentity();

			if (device.AlarmsCount >= 1)
			{
				ReadAlarmConfig(1, false);
				WriteAlarmConfig(1);
			}
			if (device.AlarmsCount >= 2)
			{
				ReadAlarmConfig(2, false);
				WriteAlarmConfig(2);
			}

			ReadInputConfig(false);
			WriteInputConfig();

			if (device.AnalogOutputsCount >= 1)
			{
				ReadOutputConfig(1, false);
				WriteOutputConfig(1);
			}
			if (device.AnalogOutputsCount >= 2)
			{
				ReadOutputConfig(2, false);
				WriteOutputConfig(2);
			}

			ReadHmiConfig(false);
			WriteHmiConfig();

			WriteModbusRemapping();
		}

		/// <summary>
		/// Must stay in ascending order: the loop compares each entry with an address that only
		/// moves forward, so an entry below one already handled would be skipped.
		/// </summary>
		private static readonly int[] BrokenRegisters = new int[] { 36, 37, 39, 40, 42 };
		/// <summary>
		/// Splits a write around each listed register. For address 28, quantity 9
		/// (WriteProductConfig): 36 lies inside, so registers 28..35 go out normally, register 36
		/// goes out as coils 576 and 584 from data bytes 16 and 17, and address becomes 37 with
		/// quantity 0. Whatever remains after the last listed register goes out as one base write.
		/// </summary>
		public override bool WriteRegisters(int address, int quantity, byte[] data, int dataOffset)
		{
			foreach (int brokenRegister in BrokenRegisters)
			{
				if (brokenRegister >= address && brokenRegister < address + quantity)
				{
					// Write everything until brokenRegister
					int quantityBefore = brokenRegister - address;
					base.WriteRegisters(address, quantityBefore, data, dataOffset);
					address += quantityBefore;
					quantity -= quantityBefore;
					dataOffset += quantityBefore * 2;

					// Write bits
					base.WriteCoils((address * 16) + 0, 8, data, dataOffset + 0);
					base.WriteCoils((address * 16) + 8, 8, data, dataOffset + 1);

					// Next & Write everythings
					address++;
					quantity--;
					dataOffset += 2;
				}
			}
			return base.WriteRegisters(address, quantity, data, dataOffset);
		}

		protected override bool CheckWriteByteAllowed(int byteAddress)
		{
			if (byteAddress < 0)
			{
				return false;
			}
			else if (byteAddress == 0x28 || (byteAddress >= 0x10 && byteAddress < 0x14)) // 40 || 16..20 Reset command and AO1 output value
			{
				// Byte 0x28 holds bit addresses 0x140..0x147, the command byte used for
				// acknowledges and min/max resets; bytes 0x10..0x13 hold registers 8 and 9, where
				// the simulated value is written.
				return true;
			}
			else if (byteAddress < 0x2C) // (<44) Modbus Address, Baud Rate,... are read-only
			{
				// Example: byte 0x2A is not 0x28 and is below 0x2C, so it is refused here.
				return false;
			}
			else if (byteAddress >= 0x2C && byteAddress <= 0x35)
			{
				return false;
			}
			else if (byteAddress >= 0x138 && byteAddress <= 0x13B) // Comparator outputs
			{
				return false;
			}
			else if (byteAddress >= 0x13C && byteAddress < 0x158)
			{
				return false;
			}
			else if (byteAddress >= 0x474 && byteAddress < 0x2EE0)
			{
				// 0x2EE0 is 2×6000, the register where the remapping table starts, so that table
				// and the tag and comment at 0x17D4 (byte 0x2FA8) fall in the window left open up
				// to 0x3A01.
				return false;
			}
			else if (byteAddress >= 0x3A02)
			{
				return false;
			}
			// Everything else is allowed, for example the input block at registers 37..57, which
			// is bytes 74..115.
			return true;
		}

		/// <remarks>by default we call directly the function to test the link</remarks>
		protected override void PrepareToRetryRequest(int currentTrial)
		{
			// After the base preparation, the identity block is read again with its retry flag
			// off, while ReadIdentity's other callers pass true; this also re-runs the identity
			// check before the request is repeated.
			base.PrepareToRetryRequest(currentTrial);
			ReadIdentity(false, false);
		}

		public override int MaxRegistersToReadAtOnce
		{
			get
			{
				// Capped by the connection's preferred packet size: with 64 bytes, (64−5)/2 = 29
				// registers. The 5 bytes match the fixed overhead of a Modbus RTU read-registers
				// response.
				int possibleSize = device.Connection.PreferredPacketSize;
				int maxQuantity = (possibleSize - 5) / 2;
				return Math.Min(maxQuantity, base.MaxRegistersToReadAtOnce);
			}
		}

		public override int MaxRegistersToWriteAtOnce
		{
			get
			{
				// With 64 bytes, (64−9)/2 = 27 registers; the 9 bytes match the fixed overhead of
				// a Modbus RTU write-multiple-registers request.
				int possibleSize = device.Connection.PreferredPacketSize;
				int maxQuantity = (possibleSize - 9) / 2;
				return Math.Min(maxQuantity, base.MaxRegistersToWriteAtOnce);
			}
		}

		/// <summary>
		/// Adds ObjectDisposedException to the exceptions base.DontCatch already selects.
		/// </summary>
		protected override bool DontCatch(Exception e)
		{
			return base.DontCatch(e)
				|| e is ObjectDisposedException;
		}

		#endregion

		/// <summary>
		/// Resets min and max values of one input.
		/// </summary>
		/// <param name="inputId">The number of the measure input.</param>
		public override void ResetInputMinMax(int inputId)
		{
			// Only input 1 exists: it sends command 5 to the shared command byte at 0x140, and any
			// other id throws IndexOutOfRangeException.
			switch (inputId)
			{
				case 1:
					{
						base.WriteEightBits(0x05, 0x140);
						return;
					}
			}
			throw new IndexOutOfRangeException();
		}

		public void ResetOutput1MinMax()
		{
			// Command 6 in the shared command byte.
			base.WriteEightBits(0x06, 0x140);
		}

		public void ResetOutput2MinMax()
		{
			// Command 7 in the shared command byte.
			base.WriteEightBits(0x07, 0x140);
		}

		private void ReadModbusRemapping()
		{
			// Both arrays belong to the device; values read from register 6000 are copied one byte
			// per entry into DefaultRemappingValues, which must have at least as many entries as
			// bytes returned, and are then handed to the property with RemappingArea.
			decimal[] remappedModbusAddresses = device.RemappingArea;
			decimal[] defaultRemappedModbusAddresses = device.DefaultRemappingValues;

			byte[] regs = ReadRemappingRegisters(6000, 77);
			for (int i = 0; i < regs.Length; i++)
			{
				defaultRemappedModbusAddresses[i] = regs[i];
			}
			device.ModbusRemappingProperty.Update(remappedModbusAddresses, defaultRemappedModbusAddresses);
		}

		private void WriteModbusRemapping()
		{
			// One byte per property entry, taken from GetY and cast to byte, written back to
			// register 6000 with the same 77 used by the read.
			byte[] regs = new byte[device.ModbusRemappingProperty.Size];
			for (int i = 0; i < regs.Length; i++)
			{
				regs[i] = (byte)device.ModbusRemappingProperty.GetY(i);
			}
			WriteRemappingRegisters(6000, 77, regs);
		}

		private void ModbusRemappingProperty_PropertyWritten(object sender, EventArgs e)
		{
			// Any change to the remapping property rewrites the whole table.
			WriteModbusRemapping();
		}
	}
}
