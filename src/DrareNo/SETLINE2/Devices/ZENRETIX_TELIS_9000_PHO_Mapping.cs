/*
 * Moves the settings and live values of one device between its property objects and Modbus
 * registers and coils, in both directions. The constructor hooks one write-through handler per
 * property. Each handler encodes a single value and sends it at once, either as an 8-bit coil
 * group at coil register*16 (high byte) or register*16+8 (low byte), or as a float or word at a
 * register. ReadAllVariables polls live values, and ReadEntireConfiguration pulls the
 * configuration one step per call. WriteEntireConfiguration reads the identity, checks
 * compatibility and then pushes every block. The WriteRegisters override sends registers 27, 29,
 * 30 and 32 as coil pairs, and Dispose must remove exactly the handlers the constructor added.
 */
using System;
using System.Text;
using DrareNo.SETLINE2;
using DrareNo.SETLINE2.Devices;

namespace DrareNo.SETLINE2.Devices
{
	/// <summary>
	/// Besides the typed device reference and the static list of registers sent as coils, the class
	/// keeps no state. Each value it sends is read from a device property when the write happens,
	/// so a handler always sends the property's current value rather than a value captured earlier.
	/// </summary>
	public class ZENRETIX_TELIS_9000_PHO_Mapping : ZENRETIX_ModbusMapping
	{
		/// <summary>
		/// Typed reference to the same device object passed to the base constructor. Every handler,
		/// read method and write method reaches the device's properties, counts and connection
		/// through this field.
		/// </summary>
		readonly ZENRETIX_TELIS_9000_PHO_A device;

		/// <summary>
		/// These registers are written as byte-wide coil groups instead of as registers (see
		/// WriteRegisters). The list must stay sorted ascending, because the splitting loop walks
		/// it in order.
		/// </summary>
		static readonly int[] BrokenRegisters = new int[] { 27, 29, 30, 32 };

		#region ZENRETIX_DeviceMapping Members

        /// <summary>
        /// Subscribes one write-through handler per property. Each channel, alarm or output is only
        /// hooked when the device's maximum count includes it.
        /// </summary>
        public ZENRETIX_TELIS_9000_PHO_Mapping(ZENRETIX_TELIS_9000_PHO_A dev)
            : base(dev)
		{
			// Assigned before any subscription because each subscription below, and every handler
			// they install, reaches the device through this field.
			device = dev;

			// Product-level handlers are hooked unconditionally, whatever the input, alarm and
			// output counts are. The address and baud-rate handlers both call the same
			// serial-number-based configuration call.
			device.ModbusAddressProperty.PropertyWritten += new EventHandler(ModbusAddressProperty_PropertyWritten);
			device.ModbusBaudrateProperty.PropertyWritten += new EventHandler(ModbusBaudrateProperty_PropertyWritten);
			device.AutoAbortSimulationProperty.PropertyWritten += new EventHandler(AutoAbortSimulationProperty_PropertyWritten);
			device.ConfigurationAccessProperty.PropertyWritten += new EventHandler(ConfigurationAccessProperty_PropertyWritten);
			device.ConfigurationAccessLevelProperty.PropertyWritten += new EventHandler(ConfigurationAccessLevelProperty_PropertyWritten);
			device.ModbusRemappingProperty.PropertyWritten += new EventHandler(ModbusRemappingProperty_PropertyWritten);
			// Changing the input count rewrites only the byte at coil 432. The rest of the input
			// configuration is left as it is on the device.
			device.Identity.AnalogInputsCountProperty.PropertyWritten += new EventHandler(AnalogInputsCountProperty_PropertyWritten);

			// Channel 1 is reached through device.AnalogInput, and its handlers read through the
			// same accessor. The exception is the simulated-value handler, which indexes
			// AnalogInputs[1] instead.
			if (device.MaxAnalogInputs >= 1)
			{
				device.AnalogInput.SimulatedValueProperty.PropertyWritten += new EventHandler(ch1_SimulatedValueProperty_PropertyWritten);
				// The same SimulationEnabledProperty_PropertyWritten method is also subscribed for
				// channel 2 further down. A change on either channel therefore rebuilds the one
				// shared simulation byte at coil 416.
				device.AnalogInput.SimulationEnabledProperty.PropertyWritten += new EventHandler(SimulationEnabledProperty_PropertyWritten);
				device.AnalogInput.MeasuredValueLowerCaliberProperty.PropertyWritten += new EventHandler(ch1_MeasuredValueLowerCaliberProperty_PropertyWritten);
				device.AnalogInput.MeasuredValueHigherCaliberProperty.PropertyWritten += new EventHandler(ch1_MeasuredValueHigherCaliberProperty_PropertyWritten);
				device.AnalogInput.FormattedValueLowerLimitProperty.PropertyWritten += new EventHandler(ch1_FormattedValueLowerLimitProperty_PropertyWritten);
				device.AnalogInput.FormattedValueHigherLimitProperty.PropertyWritten += new EventHandler(ch1_FormattedValueHigherLimitProperty_PropertyWritten);
				device.AnalogInput.CutOffEnabledProperty.PropertyWritten += new EventHandler(ch1_CutOffEnabledProperty_PropertyWritten);
				device.AnalogInput.CutOffValueProperty.PropertyWritten += new EventHandler(ch1_FormattedValueCutOffProperty_PropertyWritten);
				device.AnalogInput.FormattedValueOffsetProperty.PropertyWritten += new EventHandler(ch1_FormattedValueOffsetProperty_PropertyWritten);
				device.AnalogInput.FormattedValueFilterProperty.PropertyWritten += new EventHandler(ch1_FormattedValueFilterProperty_PropertyWritten);

				// The type, function, caliber, sensor, temperature unit and segment handlers exist
				// for channel 1 only. Channel 2 has only a current caliber among these settings.
				device.AnalogInput.MeasuredValueTypeProperty.PropertyWritten += new EventHandler(MeasuredValueTypeProperty_PropertyWritten);
				device.AnalogInput.FormattedValueDecimalsProperty.PropertyWritten += new EventHandler(ch1_FormattedValueDecimalsProperty_PropertyWritten);
				device.AnalogInput.FormattedValueFunctionProperty.PropertyWritten += new EventHandler(FormattedValueFunctionProperty_PropertyWritten);
				device.AnalogInput.FormattedValueResolutionProperty.PropertyWritten += new EventHandler(ch1_FormattedValueResolutionProperty_PropertyWritten);
				device.AnalogInput.CurrentCaliberProperty.PropertyWritten += new EventHandler(ch1_CurrentCaliberProperty_PropertyWritten);
				device.AnalogInput.VoltageCaliberProperty.PropertyWritten += new EventHandler(VoltageCaliberProperty_PropertyWritten);
				device.AnalogInput.ResistanceCaliberProperty.PropertyWritten += new EventHandler(ResistanceCaliberProperty_PropertyWritten);
				device.AnalogInput.PotentiometerCaliberProperty.PropertyWritten += new EventHandler(PotentiometerCaliberProperty_PropertyWritten);
				device.AnalogInput.RtdSensorProperty.PropertyWritten += new EventHandler(RtdSensorProperty_PropertyWritten);
				device.AnalogInput.ThermocoupleProperty.PropertyWritten += new EventHandler(ThermocoupleProperty_PropertyWritten);
				device.AnalogInput.ExternalColdJunctionCompensationProperty.PropertyWritten += new EventHandler(ExternalColdJunctionCompensationProperty_PropertyWritten);
				device.AnalogInput.TemperatureUnitProperty.PropertyWritten += new EventHandler(TemperatureUnitProperty_PropertyWritten);
				// Both segment handlers write whole tables rather than one byte: process segments
				// from register 2768, and resistance segments from register 7021 on release 'B' or
				// later.
				device.AnalogInput.ProcessInputSegmentsProperty.PropertyWritten += new EventHandler(LinearizationPointsProperty_PropertyWritten);
				device.AnalogInput.ResistanceSegmentsProperty.PropertyWritten += new EventHandler(ResLinearizationProperty_PropertyWritten);
			}

			// Channel 2's byte settings live at coils 768..800, i.e. registers 48..50. Its floats
			// live at registers 51..62, in the block that WriteInputConfig sends as config2.
			if (device.MaxAnalogInputs >= 2)
			{
				// Channel 2 and the calculation channel are cast to their specific types. These
				// casts throw if AnalogInputs holds a different type at that index.
				var ai2 = (ZENRETIX_TELIS_9000_PHO_AI2)device.AnalogInputs[2];

				// Channel 2's simulated value goes to register 93, four registers below channel
				// 1's register 97. These are two of the live-block registers that
				// CheckWriteByteAllowed lets through.
				ai2.SimulatedValueProperty.PropertyWritten += new EventHandler(ch2_SimulatedValueProperty_PropertyWritten);
				ai2.SimulationEnabledProperty.PropertyWritten += new EventHandler(SimulationEnabledProperty_PropertyWritten);

				ai2.CurrentCaliberProperty.PropertyWritten += new EventHandler(ch2_CurrentCaliberProperty_PropertyWritten);
				ai2.FormattedValueDecimalsProperty.PropertyWritten += new EventHandler(ch2_FormattedValueDecimalsProperty_PropertyWritten);
				ai2.FormattedValueResolutionProperty.PropertyWritten += new EventHandler(ch2_FormattedValueResolutionProperty_PropertyWritten);
				ai2.CutOffEnabledProperty.PropertyWritten += new EventHandler(ch2_CutOffEnabledProperty_PropertyWritten);
				ai2.FormattedValueFilterProperty.PropertyWritten += new EventHandler(ch2_FormattedValueFilterProperty_PropertyWritten);

				ai2.MeasuredValueLowerCaliberProperty.PropertyWritten += new EventHandler(ch2_MeasuredValueLowerCaliberProperty_PropertyWritten);
				ai2.MeasuredValueHigherCaliberProperty.PropertyWritten += new EventHandler(ch2_MeasuredValueHigherCaliberProperty_PropertyWritten);
				ai2.FormattedValueLowerLimitProperty.PropertyWritten += new EventHandler(ch2_FormattedValueLowerLimitProperty_PropertyWritten);
				ai2.FormattedValueHigherLimitProperty.PropertyWritten += new EventHandler(ch2_FormattedValueHigherLimitProperty_PropertyWritten);
				ai2.CutOffValueProperty.PropertyWritten += new EventHandler(ch2_FormattedValueCutOffProperty_PropertyWritten);
				ai2.FormattedValueOffsetProperty.PropertyWritten += new EventHandler(ch2_FormattedValueOffsetProperty_PropertyWritten);
			}

			if (device.MaxAnalogInputs >= 3)
			{
				// The calculation channel at index 3 has only three writable settings here. The
				// operator goes to coil 808, register 50 low byte, and the two scalars go to
				// registers 65 and 67.
				ZENRETIX_TELIS_9000_PHO_CALC ai = (ZENRETIX_TELIS_9000_PHO_CALC)device.AnalogInputs[3];
				ai.CalculationOperatorProperty.PropertyWritten += new EventHandler(CalculationOperator_PropertyWritten);
				ai.CalculationScalar1Property.PropertyWritten += new EventHandler(CalculationScalar1_PropertyWritten);
				ai.CalculationScalar2Property.PropertyWritten += new EventHandler(CalculationScalar2_PropertyWritten);
			}

			// Alarm n's handlers target the 11-register block at 129 + (n-1)*11. Alarm 1 therefore
			// uses coils 2064..2136 for its bytes and registers 134, 136 and 138 for its floats.
			if (device.MaxAlarms >= 1)
			{
				device.Alarms[1].RelayMemorizingProperty.PropertyWritten += new EventHandler(AL1_RelayMemorizingProperty_PropertyWritten);
				device.Alarms[1].AlarmMemorizingProperty.PropertyWritten += new EventHandler(AL1_AlarmMemorizingProperty_PropertyWritten);
				device.Alarms[1].LedLogicProperty.PropertyWritten += new EventHandler(AL1_LedLogicProperty_PropertyWritten);
				device.Alarms[1].RelayLogicProperty.PropertyWritten += new EventHandler(AL1_RelayLogicProperty_PropertyWritten);
				device.Alarms[1].TriggerModeProperty.PropertyWritten += new EventHandler(AL1_TriggerModeProperty_PropertyWritten);
				device.Alarms[1].TriggerOnRuptureProperty.PropertyWritten += new EventHandler(AL1_TriggerOnRuptureProperty_PropertyWritten);
				device.Alarms[1].MemorizedAlarmStateProperty.PropertyWritten += new EventHandler(AL1_MemorizedAlarmStateProperty_PropertyWritten);
				device.Alarms[1].AlarmThreshold1Property.PropertyWritten += new EventHandler(AL1_AlarmThreshold1Property_PropertyWritten);

				// The second threshold, delays, hysteresis and input assignment finish alarm 1's
				// block. The assignment byte at coil 2136 is the block's last byte before its
				// three floats.
				device.Alarms[1].AlarmThreshold2Property.PropertyWritten += new EventHandler(AL1_AlarmThreshold2Property_PropertyWritten);
				device.Alarms[1].OnDelayProperty.PropertyWritten += new EventHandler(AL1_OnDelayProperty_PropertyWritten);
				device.Alarms[1].OffDelayProperty.PropertyWritten += new EventHandler(AL1_OffDelayProperty_PropertyWritten);
				device.Alarms[1].HysteresisTypeProperty.PropertyWritten += new EventHandler(AL1_HysteresisTypeProperty_PropertyWritten);
				device.Alarms[1].HysteresisAmplitudeProperty.PropertyWritten += new EventHandler(AL1_HysteresisAmplitudeProperty_PropertyWritten);
				device.Alarms[1].InputAssignmentProperty.PropertyWritten += new EventHandler(AL1_AnalogInputAssignmentProperty_PropertyWritten);
			}

			// Alarm 2's block starts at register 140. Its coils are alarm 1's plus 176 (11
			// registers of 16 coils), and its float registers are alarm 1's plus 11.
			if (device.MaxAlarms >= 2)
			{
				device.Alarms[2].RelayMemorizingProperty.PropertyWritten += new EventHandler(AL2_RelayMemorizingProperty_PropertyWritten);
				device.Alarms[2].AlarmMemorizingProperty.PropertyWritten += new EventHandler(AL2_AlarmMemorizingProperty_PropertyWritten);
				device.Alarms[2].LedLogicProperty.PropertyWritten += new EventHandler(AL2_LedLogicProperty_PropertyWritten);
				device.Alarms[2].RelayLogicProperty.PropertyWritten += new EventHandler(AL2_RelayLogicProperty_PropertyWritten);
				device.Alarms[2].TriggerModeProperty.PropertyWritten += new EventHandler(AL2_TriggerModeProperty_PropertyWritten);
				device.Alarms[2].TriggerOnRuptureProperty.PropertyWritten += new EventHandler(AL2_TriggerOnRuptureProperty_PropertyWritten);
				device.Alarms[2].MemorizedAlarmStateProperty.PropertyWritten += new EventHandler(AL2_MemorizedAlarmStateProperty_PropertyWritten);
				device.Alarms[2].AlarmThreshold1Property.PropertyWritten += new EventHandler(AL2_AlarmThreshold1Property_PropertyWritten);

				device.Alarms[2].AlarmThreshold2Property.PropertyWritten += new EventHandler(AL2_AlarmThreshold2Property_PropertyWritten);
				device.Alarms[2].OnDelayProperty.PropertyWritten += new EventHandler(AL2_OnDelayProperty_PropertyWritten);
				device.Alarms[2].OffDelayProperty.PropertyWritten += new EventHandler(AL2_OffDelayProperty_PropertyWritten);
				device.Alarms[2].HysteresisTypeProperty.PropertyWritten += new EventHandler(AL2_HysteresisTypeProperty_PropertyWritten);
				device.Alarms[2].HysteresisAmplitudeProperty.PropertyWritten += new EventHandler(AL2_HysteresisAmplitudeProperty_PropertyWritten);
				device.Alarms[2].InputAssignmentProperty.PropertyWritten += new EventHandler(AL2_AnalogInputAssignmentProperty_PropertyWritten);
			}
			// Alarm 3's block starts at register 151. Its coils are alarm 1's plus 352, and its
			// float registers are alarm 1's plus 22, e.g. threshold 1 at 156.
			if (device.MaxAlarms >= 3)
			{
				device.Alarms[3].RelayMemorizingProperty.PropertyWritten += new EventHandler(AL3_RelayMemorizingProperty_PropertyWritten);
				device.Alarms[3].AlarmMemorizingProperty.PropertyWritten += new EventHandler(AL3_AlarmMemorizingProperty_PropertyWritten);
				device.Alarms[3].LedLogicProperty.PropertyWritten += new EventHandler(AL3_LedLogicProperty_PropertyWritten);
				device.Alarms[3].RelayLogicProperty.PropertyWritten += new EventHandler(AL3_RelayLogicProperty_PropertyWritten);
				device.Alarms[3].TriggerModeProperty.PropertyWritten += new EventHandler(AL3_TriggerModeProperty_PropertyWritten);
				device.Alarms[3].TriggerOnRuptureProperty.PropertyWritten += new EventHandler(AL3_TriggerOnRuptureProperty_PropertyWritten);
				device.Alarms[3].MemorizedAlarmStateProperty.PropertyWritten += new EventHandler(AL3_MemorizedAlarmStateProperty_PropertyWritten);
				device.Alarms[3].AlarmThreshold1Property.PropertyWritten += new EventHandler(AL3_AlarmThreshold1Property_PropertyWritten);

				device.Alarms[3].AlarmThreshold2Property.PropertyWritten += new EventHandler(AL3_AlarmThreshold2Property_PropertyWritten);
				device.Alarms[3].OnDelayProperty.PropertyWritten += new EventHandler(AL3_OnDelayProperty_PropertyWritten);
				device.Alarms[3].OffDelayProperty.PropertyWritten += new EventHandler(AL3_OffDelayProperty_PropertyWritten);
				device.Alarms[3].HysteresisTypeProperty.PropertyWritten += new EventHandler(AL3_HysteresisTypeProperty_PropertyWritten);
				device.Alarms[3].HysteresisAmplitudeProperty.PropertyWritten += new EventHandler(AL3_HysteresisAmplitudeProperty_PropertyWritten);
				device.Alarms[3].InputAssignmentProperty.PropertyWritten += new EventHandler(AL3_AnalogInputAssignmentProperty_PropertyWritten);
			}
			// Alarm 4's block starts at register 162. Its coils are alarm 1's plus 528, and its
			// float registers are alarm 1's plus 33, e.g. hysteresis at 171.
			if (device.MaxAlarms >= 4)
			{
				device.Alarms[4].RelayMemorizingProperty.PropertyWritten += new EventHandler(AL4_RelayMemorizingProperty_PropertyWritten);
				device.Alarms[4].AlarmMemorizingProperty.PropertyWritten += new EventHandler(AL4_AlarmMemorizingProperty_PropertyWritten);
				device.Alarms[4].LedLogicProperty.PropertyWritten += new EventHandler(AL4_LedLogicProperty_PropertyWritten);
				device.Alarms[4].RelayLogicProperty.PropertyWritten += new EventHandler(AL4_RelayLogicProperty_PropertyWritten);
				device.Alarms[4].TriggerModeProperty.PropertyWritten += new EventHandler(AL4_TriggerModeProperty_PropertyWritten);
				device.Alarms[4].TriggerOnRuptureProperty.PropertyWritten += new EventHandler(AL4_TriggerOnRuptureProperty_PropertyWritten);
				device.Alarms[4].MemorizedAlarmStateProperty.PropertyWritten += new EventHandler(AL4_MemorizedAlarmStateProperty_PropertyWritten);
				device.Alarms[4].AlarmThreshold1Property.PropertyWritten += new EventHandler(AL4_AlarmThreshold1Property_PropertyWritten);

				device.Alarms[4].AlarmThreshold2Property.PropertyWritten += new EventHandler(AL4_AlarmThreshold2Property_PropertyWritten);
				device.Alarms[4].OnDelayProperty.PropertyWritten += new EventHandler(AL4_OnDelayProperty_PropertyWritten);
				device.Alarms[4].OffDelayProperty.PropertyWritten += new EventHandler(AL4_OffDelayProperty_PropertyWritten);
				device.Alarms[4].HysteresisTypeProperty.PropertyWritten += new EventHandler(AL4_HysteresisTypeProperty_PropertyWritten);
				device.Alarms[4].HysteresisAmplitudeProperty.PropertyWritten += new EventHandler(AL4_HysteresisAmplitudeProperty_PropertyWritten);
				device.Alarms[4].InputAssignmentProperty.PropertyWritten += new EventHandler(AL4_AnalogInputAssignmentProperty_PropertyWritten);
			}
			// Output 1's handlers write into registers 99..113. Bytes go to coils 1584, 1592, 1728
			// and 1736, floats to registers 100..112, and the fallback word to register 109.
			if (device.MaxAnalogOutputs >= 1)
			{
				device.AnalogOutputs[1].InputAssignmentProperty.PropertyWritten += new EventHandler(AO1_AnalogInputAssignmentProperty_PropertyWritten);
				device.AnalogOutputs[1].OutputCaliberProperty.PropertyWritten += new EventHandler(AO1_OutputCaliberProperty_PropertyWritten);
				device.AnalogOutputs[1].OutputLowerCaliberProperty.PropertyWritten += new EventHandler(AO1_OutputLowerCaliberProperty_PropertyWritten);
				device.AnalogOutputs[1].OutputHigherCaliberProperty.PropertyWritten += new EventHandler(AO1_OutputHigherCaliberProperty_PropertyWritten);

				device.AnalogOutputs[1].LowerInputProperty.PropertyWritten += new EventHandler(AO1_LowerInputProperty_PropertyWritten);
				device.AnalogOutputs[1].HigherInputProperty.PropertyWritten += new EventHandler(AO1_HigherInputProperty_PropertyWritten);
				device.AnalogOutputs[1].OutputLimitationProperty.PropertyWritten += new EventHandler(AO1_OutputLimitationProperty_PropertyWritten);
				device.AnalogOutputs[1].LowerOutputLimitProperty.PropertyWritten += new EventHandler(AO1_LowerOutputLimitProperty_PropertyWritten);

				device.AnalogOutputs[1].HigherOutputLimitProperty.PropertyWritten += new EventHandler(AO1_HigherOutputLimitProperty_PropertyWritten);
				device.AnalogOutputs[1].MemorizeLastValueProperty.PropertyWritten += new EventHandler(AO1_MemorizeLastValueProperty_PropertyWritten);
				device.AnalogOutputs[1].FallbackValueProperty.PropertyWritten += new EventHandler(AO1_FallbackValueProperty_PropertyWritten);
			}
			// Output 2's handlers reuse output 1's layout shifted by 15 registers, i.e. registers
			// 114..128. Each of its coil addresses is therefore output 1's plus 240.
			if (device.MaxAnalogOutputs >= 2)
			{
				device.AnalogOutputs[2].InputAssignmentProperty.PropertyWritten += new EventHandler(AO2_AnalogInputAssignmentProperty_PropertyWritten);
				device.AnalogOutputs[2].OutputCaliberProperty.PropertyWritten += new EventHandler(AO2_OutputCaliberProperty_PropertyWritten);
				device.AnalogOutputs[2].OutputLowerCaliberProperty.PropertyWritten += new EventHandler(AO2_OutputLowerCaliberProperty_PropertyWritten);
				device.AnalogOutputs[2].OutputHigherCaliberProperty.PropertyWritten += new EventHandler(AO2_OutputHigherCaliberProperty_PropertyWritten);

				device.AnalogOutputs[2].LowerInputProperty.PropertyWritten += new EventHandler(AO2_LowerInputProperty_PropertyWritten);
				device.AnalogOutputs[2].HigherInputProperty.PropertyWritten += new EventHandler(AO2_HigherInputProperty_PropertyWritten);
				device.AnalogOutputs[2].OutputLimitationProperty.PropertyWritten += new EventHandler(AO2_OutputLimitationProperty_PropertyWritten);
				device.AnalogOutputs[2].LowerOutputLimitProperty.PropertyWritten += new EventHandler(AO2_LowerOutputLimitProperty_PropertyWritten);

				device.AnalogOutputs[2].HigherOutputLimitProperty.PropertyWritten += new EventHandler(AO2_HigherOutputLimitProperty_PropertyWritten);
				device.AnalogOutputs[2].MemorizeLastValueProperty.PropertyWritten += new EventHandler(AO2_MemorizeLastValueProperty_PropertyWritten);
				device.AnalogOutputs[2].FallbackValueProperty.PropertyWritten += new EventHandler(AO2_FallbackValueProperty_PropertyWritten);
			}
			// The display handlers write coils 400 and 408, register 25. The tag and comment
			// handlers write the text registers from 6118 and 6128.
			device.Hmi.MaintainDisplayProperty.PropertyWritten += new EventHandler(MaintainDisplayProperty_PropertyWritten);
			device.Hmi.TagProperty.PropertyWritten += new EventHandler(TagProperty_PropertyWritten);
			device.Hmi.DisplayContrastProperty.PropertyWritten += new EventHandler(DisplayContrastProperty_PropertyWritten);
			device.Identity.CommentProperty.PropertyWritten += new EventHandler(CommentProperty_PropertyWritten);
		}

		/// <summary>
		/// Each subscription must be undone under the same count conditions as in the constructor.
		/// Otherwise handlers stay attached to properties indexed differently.
		/// </summary>
		public override void Dispose()
		{
			// Each removal builds a new delegate for the same method on this instance. Delegate
			// equality compares method and target, so the new delegate matches and removes the one
			// added in the constructor.
			device.ModbusAddressProperty.PropertyWritten -= new EventHandler(ModbusAddressProperty_PropertyWritten);
			device.ModbusBaudrateProperty.PropertyWritten -= new EventHandler(ModbusBaudrateProperty_PropertyWritten);
			device.AutoAbortSimulationProperty.PropertyWritten -= new EventHandler(AutoAbortSimulationProperty_PropertyWritten);
			device.ConfigurationAccessProperty.PropertyWritten -= new EventHandler(ConfigurationAccessProperty_PropertyWritten);
			device.ConfigurationAccessLevelProperty.PropertyWritten -= new EventHandler(ConfigurationAccessLevelProperty_PropertyWritten);
			device.ModbusRemappingProperty.PropertyWritten -= new EventHandler(ModbusRemappingProperty_PropertyWritten);
			device.Identity.AnalogInputsCountProperty.PropertyWritten -= new EventHandler(AnalogInputsCountProperty_PropertyWritten);

			// If a block here is skipped while its twin in the constructor ran, the handlers it
			// would remove stay on the device's properties. They then keep this mapping reachable
			// and keep sending writes.
			if (device.MaxAnalogInputs >= 1)
			{
				device.AnalogInput.SimulatedValueProperty.PropertyWritten -= new EventHandler(ch1_SimulatedValueProperty_PropertyWritten);
				device.AnalogInput.SimulationEnabledProperty.PropertyWritten -= new EventHandler(SimulationEnabledProperty_PropertyWritten);
				device.AnalogInput.MeasuredValueLowerCaliberProperty.PropertyWritten -= new EventHandler(ch1_MeasuredValueLowerCaliberProperty_PropertyWritten);
				device.AnalogInput.MeasuredValueHigherCaliberProperty.PropertyWritten -= new EventHandler(ch1_MeasuredValueHigherCaliberProperty_PropertyWritten);
				device.AnalogInput.FormattedValueLowerLimitProperty.PropertyWritten -= new EventHandler(ch1_FormattedValueLowerLimitProperty_PropertyWritten);
				device.AnalogInput.FormattedValueHigherLimitProperty.PropertyWritten -= new EventHandler(ch1_FormattedValueHigherLimitProperty_PropertyWritten);
				device.AnalogInput.CutOffEnabledProperty.PropertyWritten -= new EventHandler(ch1_CutOffEnabledProperty_PropertyWritten);
				device.AnalogInput.CutOffValueProperty.PropertyWritten -= new EventHandler(ch1_FormattedValueCutOffProperty_PropertyWritten);
				device.AnalogInput.FormattedValueOffsetProperty.PropertyWritten -= new EventHandler(ch1_FormattedValueOffsetProperty_PropertyWritten);
				device.AnalogInput.FormattedValueFilterProperty.PropertyWritten -= new EventHandler(ch1_FormattedValueFilterProperty_PropertyWritten);

				device.AnalogInput.MeasuredValueTypeProperty.PropertyWritten -= new EventHandler(MeasuredValueTypeProperty_PropertyWritten);
				device.AnalogInput.FormattedValueDecimalsProperty.PropertyWritten -= new EventHandler(ch1_FormattedValueDecimalsProperty_PropertyWritten);
				device.AnalogInput.FormattedValueFunctionProperty.PropertyWritten -= new EventHandler(FormattedValueFunctionProperty_PropertyWritten);
				device.AnalogInput.FormattedValueResolutionProperty.PropertyWritten -= new EventHandler(ch1_FormattedValueResolutionProperty_PropertyWritten);
				device.AnalogInput.CurrentCaliberProperty.PropertyWritten -= new EventHandler(ch1_CurrentCaliberProperty_PropertyWritten);
				device.AnalogInput.VoltageCaliberProperty.PropertyWritten -= new EventHandler(VoltageCaliberProperty_PropertyWritten);
				device.AnalogInput.ResistanceCaliberProperty.PropertyWritten -= new EventHandler(ResistanceCaliberProperty_PropertyWritten);
				device.AnalogInput.PotentiometerCaliberProperty.PropertyWritten -= new EventHandler(PotentiometerCaliberProperty_PropertyWritten);
				device.AnalogInput.RtdSensorProperty.PropertyWritten -= new EventHandler(RtdSensorProperty_PropertyWritten);
				device.AnalogInput.ThermocoupleProperty.PropertyWritten -= new EventHandler(ThermocoupleProperty_PropertyWritten);
				device.AnalogInput.ExternalColdJunctionCompensationProperty.PropertyWritten -= new EventHandler(ExternalColdJunctionCompensationProperty_PropertyWritten);
				device.AnalogInput.TemperatureUnitProperty.PropertyWritten -= new EventHandler(TemperatureUnitProperty_PropertyWritten);
				device.AnalogInput.ProcessInputSegmentsProperty.PropertyWritten -= new EventHandler(LinearizationPointsProperty_PropertyWritten);
				device.AnalogInput.ResistanceSegmentsProperty.PropertyWritten -= new EventHandler(ResLinearizationProperty_PropertyWritten);
			}

			if (device.MaxAnalogInputs >= 2)
			{
				// This cast is the same one the constructor makes. If index 2 no longer holds that
				// type, Dispose throws InvalidCastException, and the calculation, alarm, output
				// and HMI handlers are then left attached.
				var ai2 = (ZENRETIX_TELIS_9000_PHO_AI2)device.AnalogInputs[2];

				ai2.SimulatedValueProperty.PropertyWritten -= new EventHandler(ch2_SimulatedValueProperty_PropertyWritten);
				ai2.SimulationEnabledProperty.PropertyWritten -= new EventHandler(SimulationEnabledProperty_PropertyWritten);

				ai2.CurrentCaliberProperty.PropertyWritten -= new EventHandler(ch2_CurrentCaliberProperty_PropertyWritten);
				ai2.FormattedValueDecimalsProperty.PropertyWritten -= new EventHandler(ch2_FormattedValueDecimalsProperty_PropertyWritten);
				ai2.FormattedValueResolutionProperty.PropertyWritten -= new EventHandler(ch2_FormattedValueResolutionProperty_PropertyWritten);
				ai2.CutOffEnabledProperty.PropertyWritten -= new EventHandler(ch2_CutOffEnabledProperty_PropertyWritten);
				ai2.FormattedValueFilterProperty.PropertyWritten -= new EventHandler(ch2_FormattedValueFilterProperty_PropertyWritten);

				ai2.MeasuredValueLowerCaliberProperty.PropertyWritten -= new EventHandler(ch2_MeasuredValueLowerCaliberProperty_PropertyWritten);
				ai2.MeasuredValueHigherCaliberProperty.PropertyWritten -= new EventHandler(ch2_MeasuredValueHigherCaliberProperty_PropertyWritten);
				ai2.FormattedValueLowerLimitProperty.PropertyWritten -= new EventHandler(ch2_FormattedValueLowerLimitProperty_PropertyWritten);
				ai2.FormattedValueHigherLimitProperty.PropertyWritten -= new EventHandler(ch2_FormattedValueHigherLimitProperty_PropertyWritten);
				ai2.CutOffValueProperty.PropertyWritten -= new EventHandler(ch2_FormattedValueCutOffProperty_PropertyWritten);
				ai2.FormattedValueOffsetProperty.PropertyWritten -= new EventHandler(ch2_FormattedValueOffsetProperty_PropertyWritten);
			}

			if (device.MaxAnalogInputs >= 3)
			{
				ZENRETIX_TELIS_9000_PHO_CALC ai = (ZENRETIX_TELIS_9000_PHO_CALC)device.AnalogInputs[3];
				ai.CalculationOperatorProperty.PropertyWritten -= new EventHandler(CalculationOperator_PropertyWritten);
				ai.CalculationScalar1Property.PropertyWritten -= new EventHandler(CalculationScalar1_PropertyWritten);
				ai.CalculationScalar2Property.PropertyWritten -= new EventHandler(CalculationScalar2_PropertyWritten);
			}

			if (device.MaxAlarms >= 1)
			{
				device.Alarms[1].RelayMemorizingProperty.PropertyWritten -= new EventHandler(AL1_RelayMemorizingProperty_PropertyWritten);
				device.Alarms[1].AlarmMemorizingProperty.PropertyWritten -= new EventHandler(AL1_AlarmMemorizingProperty_PropertyWritten);
				device.Alarms[1].LedLogicProperty.PropertyWritten -= new EventHandler(AL1_LedLogicProperty_PropertyWritten);
				device.Alarms[1].RelayLogicProperty.PropertyWritten -= new EventHandler(AL1_RelayLogicProperty_PropertyWritten);
				device.Alarms[1].TriggerModeProperty.PropertyWritten -= new EventHandler(AL1_TriggerModeProperty_PropertyWritten);
				device.Alarms[1].TriggerOnRuptureProperty.PropertyWritten -= new EventHandler(AL1_TriggerOnRuptureProperty_PropertyWritten);
				device.Alarms[1].MemorizedAlarmStateProperty.PropertyWritten -= new EventHandler(AL1_MemorizedAlarmStateProperty_PropertyWritten);
				device.Alarms[1].AlarmThreshold1Property.PropertyWritten -= new EventHandler(AL1_AlarmThreshold1Property_PropertyWritten);

				device.Alarms[1].AlarmThreshold2Property.PropertyWritten -= new EventHandler(AL1_AlarmThreshold2Property_PropertyWritten);
				device.Alarms[1].OnDelayProperty.PropertyWritten -= new EventHandler(AL1_OnDelayProperty_PropertyWritten);
				device.Alarms[1].OffDelayProperty.PropertyWritten -= new EventHandler(AL1_OffDelayProperty_PropertyWritten);
				device.Alarms[1].HysteresisTypeProperty.PropertyWritten -= new EventHandler(AL1_HysteresisTypeProperty_PropertyWritten);
				device.Alarms[1].HysteresisAmplitudeProperty.PropertyWritten -= new EventHandler(AL1_HysteresisAmplitudeProperty_PropertyWritten);
				device.Alarms[1].InputAssignmentProperty.PropertyWritten -= new EventHandler(AL1_AnalogInputAssignmentProperty_PropertyWritten);
			}

			if (device.MaxAlarms >= 2)
			{
				device.Alarms[2].RelayMemorizingProperty.PropertyWritten -= new EventHandler(AL2_RelayMemorizingProperty_PropertyWritten);
				device.Alarms[2].AlarmMemorizingProperty.PropertyWritten -= new EventHandler(AL2_AlarmMemorizingProperty_PropertyWritten);
				device.Alarms[2].LedLogicProperty.PropertyWritten -= new EventHandler(AL2_LedLogicProperty_PropertyWritten);
				device.Alarms[2].RelayLogicProperty.PropertyWritten -= new EventHandler(AL2_RelayLogicProperty_PropertyWritten);
				device.Alarms[2].TriggerModeProperty.PropertyWritten -= new EventHandler(AL2_TriggerModeProperty_PropertyWritten);
				device.Alarms[2].TriggerOnRuptureProperty.PropertyWritten -= new EventHandler(AL2_TriggerOnRuptureProperty_PropertyWritten);
				device.Alarms[2].MemorizedAlarmStateProperty.PropertyWritten -= new EventHandler(AL2_MemorizedAlarmStateProperty_PropertyWritten);
				device.Alarms[2].AlarmThreshold1Property.PropertyWritten -= new EventHandler(AL2_AlarmThreshold1Property_PropertyWritten);

				device.Alarms[2].AlarmThreshold2Property.PropertyWritten -= new EventHandler(AL2_AlarmThreshold2Property_PropertyWritten);
				device.Alarms[2].OnDelayProperty.PropertyWritten -= new EventHandler(AL2_OnDelayProperty_PropertyWritten);
				device.Alarms[2].OffDelayProperty.PropertyWritten -= new EventHandler(AL2_OffDelayProperty_PropertyWritten);
				device.Alarms[2].HysteresisTypeProperty.PropertyWritten -= new EventHandler(AL2_HysteresisTypeProperty_PropertyWritten);
				device.Alarms[2].HysteresisAmplitudeProperty.PropertyWritten -= new EventHandler(AL2_HysteresisAmplitudeProperty_PropertyWritten);
				device.Alarms[2].InputAssignmentProperty.PropertyWritten -= new EventHandler(AL2_AnalogInputAssignmentProperty_PropertyWritten);
			}
			if (device.MaxAlarms >= 3)
			{
				device.Alarms[3].RelayMemorizingProperty.PropertyWritten -= new EventHandler(AL3_RelayMemorizingProperty_PropertyWritten);
				device.Alarms[3].AlarmMemorizingProperty.PropertyWritten -= new EventHandler(AL3_AlarmMemorizingProperty_PropertyWritten);
				device.Alarms[3].LedLogicProperty.PropertyWritten -= new EventHandler(AL3_LedLogicProperty_PropertyWritten);
				device.Alarms[3].RelayLogicProperty.PropertyWritten -= new EventHandler(AL3_RelayLogicProperty_PropertyWritten);
				device.Alarms[3].TriggerModeProperty.PropertyWritten -= new EventHandler(AL3_TriggerModeProperty_PropertyWritten);
				device.Alarms[3].TriggerOnRuptureProperty.PropertyWritten -= new EventHandler(AL3_TriggerOnRuptureProperty_PropertyWritten);
				device.Alarms[3].MemorizedAlarmStateProperty.PropertyWritten -= new EventHandler(AL3_MemorizedAlarmStateProperty_PropertyWritten);
				device.Alarms[3].AlarmThreshold1Property.PropertyWritten -= new EventHandler(AL3_AlarmThreshold1Property_PropertyWritten);

				device.Alarms[3].AlarmThreshold2Property.PropertyWritten -= new EventHandler(AL3_AlarmThreshold2Property_PropertyWritten);
				device.Alarms[3].OnDelayProperty.PropertyWritten -= new EventHandler(AL3_OnDelayProperty_PropertyWritten);
				device.Alarms[3].OffDelayProperty.PropertyWritten -= new EventHandler(AL3_OffDelayProperty_PropertyWritten);
				device.Alarms[3].HysteresisTypeProperty.PropertyWritten -= new EventHandler(AL3_HysteresisTypeProperty_PropertyWritten);
				device.Alarms[3].HysteresisAmplitudeProperty.PropertyWritten -= new EventHandler(AL3_HysteresisAmplitudeProperty_PropertyWritten);
				device.Alarms[3].InputAssignmentProperty.PropertyWritten -= new EventHandler(AL3_AnalogInputAssignmentProperty_PropertyWritten);
			}
			if (device.MaxAlarms >= 4)
			{
				device.Alarms[4].RelayMemorizingProperty.PropertyWritten -= new EventHandler(AL4_RelayMemorizingProperty_PropertyWritten);
				device.Alarms[4].AlarmMemorizingProperty.PropertyWritten -= new EventHandler(AL4_AlarmMemorizingProperty_PropertyWritten);
				device.Alarms[4].LedLogicProperty.PropertyWritten -= new EventHandler(AL4_LedLogicProperty_PropertyWritten);
				device.Alarms[4].RelayLogicProperty.PropertyWritten -= new EventHandler(AL4_RelayLogicProperty_PropertyWritten);
				device.Alarms[4].TriggerModeProperty.PropertyWritten -= new EventHandler(AL4_TriggerModeProperty_PropertyWritten);
				device.Alarms[4].TriggerOnRuptureProperty.PropertyWritten -= new EventHandler(AL4_TriggerOnRuptureProperty_PropertyWritten);
				device.Alarms[4].MemorizedAlarmStateProperty.PropertyWritten -= new EventHandler(AL4_MemorizedAlarmStateProperty_PropertyWritten);
				device.Alarms[4].AlarmThreshold1Property.PropertyWritten -= new EventHandler(AL4_AlarmThreshold1Property_PropertyWritten);

				device.Alarms[4].AlarmThreshold2Property.PropertyWritten -= new EventHandler(AL4_AlarmThreshold2Property_PropertyWritten);
				device.Alarms[4].OnDelayProperty.PropertyWritten -= new EventHandler(AL4_OnDelayProperty_PropertyWritten);
				device.Alarms[4].OffDelayProperty.PropertyWritten -= new EventHandler(AL4_OffDelayProperty_PropertyWritten);
				device.Alarms[4].HysteresisTypeProperty.PropertyWritten -= new EventHandler(AL4_HysteresisTypeProperty_PropertyWritten);
				device.Alarms[4].HysteresisAmplitudeProperty.PropertyWritten -= new EventHandler(AL4_HysteresisAmplitudeProperty_PropertyWritten);
				device.Alarms[4].InputAssignmentProperty.PropertyWritten -= new EventHandler(AL4_AnalogInputAssignmentProperty_PropertyWritten);
			}
			if (device.MaxAnalogOutputs >= 1)
			{
				device.AnalogOutputs[1].InputAssignmentProperty.PropertyWritten -= new EventHandler(AO1_AnalogInputAssignmentProperty_PropertyWritten);
				device.AnalogOutputs[1].OutputCaliberProperty.PropertyWritten -= new EventHandler(AO1_OutputCaliberProperty_PropertyWritten);
				device.AnalogOutputs[1].OutputLowerCaliberProperty.PropertyWritten -= new EventHandler(AO1_OutputLowerCaliberProperty_PropertyWritten);
				device.AnalogOutputs[1].OutputHigherCaliberProperty.PropertyWritten -= new EventHandler(AO1_OutputHigherCaliberProperty_PropertyWritten);

				device.AnalogOutputs[1].LowerInputProperty.PropertyWritten -= new EventHandler(AO1_LowerInputProperty_PropertyWritten);
				device.AnalogOutputs[1].HigherInputProperty.PropertyWritten -= new EventHandler(AO1_HigherInputProperty_PropertyWritten);
				device.AnalogOutputs[1].OutputLimitationProperty.PropertyWritten -= new EventHandler(AO1_OutputLimitationProperty_PropertyWritten);
				device.AnalogOutputs[1].LowerOutputLimitProperty.PropertyWritten -= new EventHandler(AO1_LowerOutputLimitProperty_PropertyWritten);

				device.AnalogOutputs[1].HigherOutputLimitProperty.PropertyWritten -= new EventHandler(AO1_HigherOutputLimitProperty_PropertyWritten);
				device.AnalogOutputs[1].MemorizeLastValueProperty.PropertyWritten -= new EventHandler(AO1_MemorizeLastValueProperty_PropertyWritten);
				device.AnalogOutputs[1].FallbackValueProperty.PropertyWritten -= new EventHandler(AO1_FallbackValueProperty_PropertyWritten);
			}
			if (device.MaxAnalogOutputs >= 2)
			{
				device.AnalogOutputs[2].InputAssignmentProperty.PropertyWritten -= new EventHandler(AO2_AnalogInputAssignmentProperty_PropertyWritten);
				device.AnalogOutputs[2].OutputCaliberProperty.PropertyWritten -= new EventHandler(AO2_OutputCaliberProperty_PropertyWritten);
				device.AnalogOutputs[2].OutputLowerCaliberProperty.PropertyWritten -= new EventHandler(AO2_OutputLowerCaliberProperty_PropertyWritten);
				device.AnalogOutputs[2].OutputHigherCaliberProperty.PropertyWritten -= new EventHandler(AO2_OutputHigherCaliberProperty_PropertyWritten);

				device.AnalogOutputs[2].LowerInputProperty.PropertyWritten -= new EventHandler(AO2_LowerInputProperty_PropertyWritten);
				device.AnalogOutputs[2].HigherInputProperty.PropertyWritten -= new EventHandler(AO2_HigherInputProperty_PropertyWritten);
				device.AnalogOutputs[2].OutputLimitationProperty.PropertyWritten -= new EventHandler(AO2_OutputLimitationProperty_PropertyWritten);
				device.AnalogOutputs[2].LowerOutputLimitProperty.PropertyWritten -= new EventHandler(AO2_LowerOutputLimitProperty_PropertyWritten);

				device.AnalogOutputs[2].HigherOutputLimitProperty.PropertyWritten -= new EventHandler(AO2_HigherOutputLimitProperty_PropertyWritten);
				device.AnalogOutputs[2].MemorizeLastValueProperty.PropertyWritten -= new EventHandler(AO2_MemorizeLastValueProperty_PropertyWritten);
				device.AnalogOutputs[2].FallbackValueProperty.PropertyWritten -= new EventHandler(AO2_FallbackValueProperty_PropertyWritten);
			}
			// The HMI and comment handlers are removed last and unconditionally, exactly as they
			// were added at the end of the constructor.
			device.Hmi.MaintainDisplayProperty.PropertyWritten -= new EventHandler(MaintainDisplayProperty_PropertyWritten);
			device.Hmi.TagProperty.PropertyWritten -= new EventHandler(TagProperty_PropertyWritten);
			device.Hmi.DisplayContrastProperty.PropertyWritten -= new EventHandler(DisplayContrastProperty_PropertyWritten);
			device.Identity.CommentProperty.PropertyWritten -= new EventHandler(CommentProperty_PropertyWritten);
		}

		/// <summary>
		/// The device stores the input count minus one at coil 432 (register 27 high byte), e.g. 2
		/// inputs are written as 1.
		/// </summary>
		void AnalogInputsCountProperty_PropertyWritten(object sender, EventArgs e)
		{
			// Value is cast to int before subtracting. A count of 0 gives -1, and in the default
			// unchecked context the byte cast turns that into 255.
			int inputCount = (int)device.Identity.AnalogInputsCountProperty.Value;
			byte data = (byte)(inputCount - 1);
			// Byte writes use coil addresses, register*16 for the high byte and +8 for the low
			// byte. 432 is register 27, the first byte of the input block.
			WriteEightBits(data, 432);
		}

		void ConfigurationAccessLevelProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Index is the selected position in the property's list of choices, not a numeric
			// value. It goes to coil 384, register 24 high byte, which ReadProductConfig reads as
			// regs[2].
			byte data = (byte)device.ConfigurationAccessLevelProperty.Index;
			WriteEightBits(data, 384);
		}

		void ConfigurationAccessProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 392 is register 24 low byte. ReadProductConfig reads it back as regs[3], and
			// only when readAll is true.
			byte data = (byte)device.ConfigurationAccessProperty.Index;
			WriteEightBits(data, 392);
		}

		void AutoAbortSimulationProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 424 is register 26 low byte. ReadProductConfig reads it back as true only when
			// the byte equals exactly 1.
			byte data = device.AutoAbortSimulationProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 424);
		}

		void PotentiometerCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Any write to the potentiometer caliber property ends in this exception from its
			// handler. Nothing is sent to the device for it.
			throw new Exception("not supported");
		}

		/// <summary>
		/// The process segments are written to register area 2768 with size 174, the same area
		/// ReadInputConfig reads.
		/// </summary>
		void LinearizationPointsProperty_PropertyWritten(object sender, EventArgs args)
		{
			// The same register area and size are used by WriteInputConfig and ReadInputConfig. A
			// single table change and a full configuration write therefore send the same data to
			// the same place.
			WriteProcessInputSegments(device.AnalogInput.ProcessInputSegmentsProperty, 2768, 174);
		}

		/// <summary>
		/// Resistance segments are written only for release 'B' or later, matching the read side.
		/// </summary>
		void ResLinearizationProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Release is compared as a character, so 'B', 'C' and later releases pass the test,
			// while 'A' skips the resistance table entirely.
			if (device.Identity.Release >= 'B')
			{
				// Register 7021 is byte address 14042. That is the first byte
				// CheckWriteByteAllowed accepts again after the refused range 12336..14041.
				WriteResistanceInputSegments(device.AnalogInput.ResistanceSegmentsProperty, 7021, 7021 + 2);
			}
		}

		void ch1_FormattedValueDecimalsProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 504 is register 31 low byte. It is byte 9 of the channel 1 block in
			// WriteInputConfig and ReadInputConfig.
			byte data = (byte)device.AnalogInput.FormattedValueDecimalsProperty.Value;
			WriteEightBits(data, 504);
		}

		void ch2_FormattedValueDecimalsProperty_PropertyWritten(object sender, EventArgs e)
		{
			// Each channel 2 handler indexes AnalogInputs[2] again on every call rather than
			// caching it. It therefore always works on whatever object that index holds at that
			// moment.
			ZENRETIX_TELIS_9000_AI2 ch2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
			byte data = (byte)ch2.FormattedValueDecimalsProperty.Value;
			// Coil 776 is register 48 low byte. It is config2 byte 1 in WriteInputConfig and byte
			// 43 of the block ReadInputConfig reads.
			WriteEightBits(data, 776);
		}

		void ExternalColdJunctionCompensationProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 520 is register 32 low byte. Register 32 is also in BrokenRegisters, so block
			// writes reach this byte through the same coil address.
			byte data = device.AnalogInput.ExternalColdJunctionCompensationProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 520);
		}

		void TemperatureUnitProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 512 is register 32 high byte, which is byte 10 of the channel 1 block.
			byte data = (byte)device.AnalogInput.TemperatureUnitProperty.Value;
			WriteEightBits(data, 512);
		}

		/// <summary>
		/// The address and baud-rate handlers both resend the pair together, so a change to either
		/// keeps the other value.
		/// </summary>
		void ModbusAddressProperty_PropertyWritten(object sender, EventArgs e)
		{
			// Both values are cast from the properties as they are now. The property that did not
			// change must already hold the wanted setting when this fires, or its old value is
			// sent again.
			ZENRETIX_ModbusBasedDevice.ConfigureModbusSlaveAndSpeed(
				device.Connection,
				(byte)device.ModbusBaudrateProperty.Value,
				(byte)device.ModbusAddressProperty.Value,
				device.SerialNumber
				);
		}

		void ModbusBaudrateProperty_PropertyWritten(object sender, EventArgs e)
		{
			// This is the same call as in the address handler. WriteEntireConfiguration relies on
			// it: it updates the address locally first, then writes the baud rate, so this handler
			// carries the new address along.
			ZENRETIX_ModbusBasedDevice.ConfigureModbusSlaveAndSpeed(
				device.Connection,
				(byte)device.ModbusBaudrateProperty.Value,
				(byte)device.ModbusAddressProperty.Value,
				device.SerialNumber
				);
		}

		/// <summary>
		/// Writes the type to coil 440 and the caliber to coil 448, i.e. register 27 low byte and
		/// register 28 high byte.
		/// </summary>
		public void WriteTypeAndCaliber(byte typ, byte cal)
		{
			// Prints a line to the console on each call. Type and caliber then go out as two
			// separate 8-bit coil writes, not as one register write of register 27 and 28.
			Console.WriteLine("WriteTypeAndCaliber");
			WriteEightBits(typ, 440);
			WriteEightBits(cal, 448);
		}

		void MeasuredValueTypeProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Shares coil 440 with WriteTypeAndCaliber. ReadInputConfig never decodes this byte
			// and resets the property to 0 instead.
			WriteEightBits((byte)device.AnalogInput.MeasuredValueTypeProperty.Value, 440);
		}

		void ch1_CurrentCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 448 is register 28 high byte. Register 28 is not in BrokenRegisters, but this
			// single-byte update still goes as a coil write.
			byte data = (byte)device.AnalogInput.CurrentCaliberProperty.Value;
			WriteEightBits(data, 448);
		}

		void ch2_CurrentCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 768 is register 48 high byte. It is the first byte of the channel 2 block:
			// config2[0] on write and byte 42 of the read block.
			ZENRETIX_TELIS_9000_AI2 ch2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
			byte data = (byte)ch2.CurrentCaliberProperty.Value;
			WriteEightBits(data, 768);
		}

		/// <summary>
		/// After writing the voltage caliber, the same caliber value is also written to output 1's
		/// caliber. This fires output 1's own handler and its write to coil 1584.
		/// </summary>
		void VoltageCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 456 is register 28 low byte, which is byte 3 of the channel 1 block.
			byte data = (byte)device.AnalogInput.VoltageCaliberProperty.Value;
			WriteEightBits(data, 456);

			// Also rewrite analog output #1
			device.AnalogOutputs[1].OutputCaliberProperty.Write(device.AnalogInput.VoltageCaliberProperty.Value);
		}

		void ResistanceCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 464 is register 29 high byte. Register 29 is one of the registers that block
			// writes also send as coils.
			byte data = (byte)device.AnalogInput.ResistanceCaliberProperty.Value;
			WriteEightBits(data, 464);
		}

		void RtdSensorProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 472 is register 29 low byte, which is byte 5 of the channel 1 block.
			byte data = (byte)device.AnalogInput.RtdSensorProperty.Value;
			WriteEightBits(data, 472);
		}

		void ThermocoupleProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 480 is register 30 high byte, which is byte 6 of the channel 1 block.
			byte data = (byte)device.AnalogInput.ThermocoupleProperty.Value;
			WriteEightBits(data, 480);
		}

		void FormattedValueFunctionProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 488 is register 30 low byte, which is byte 7 of the channel 1 block.
			byte data = (byte)device.AnalogInput.FormattedValueFunctionProperty.Value;
			WriteEightBits(data, 488);
		}

		void ch1_FormattedValueHigherLimitProperty_PropertyWritten(object sender, EventArgs args)
		{
			// The raw value is sent as a float to register 40. In WriteInputConfig and
			// ReadInputConfig that register is block byte 26.
			float val = (float)device.AnalogInput.FormattedValueHigherLimitProperty.RawValue;
			WriteOneFloat(val, 40);
		}

		void ch2_FormattedValueHigherLimitProperty_PropertyWritten(object sender, EventArgs args)
		{
			ZENRETIX_TELIS_9000_AI2 ch2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
			// Register 57 is config2 byte 18 on write and byte 60 of the block ReadInputConfig
			// reads.
			float val = (float)ch2.FormattedValueHigherLimitProperty.RawValue;
			WriteOneFloat(val, 57);
		}

		void ch1_FormattedValueLowerLimitProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 38 is channel 1 block byte 22, the first of the two formatted-limit floats.
			float val = (float)device.AnalogInput.FormattedValueLowerLimitProperty.RawValue;
			WriteOneFloat(val, 38);
		}

		void ch2_FormattedValueLowerLimitProperty_PropertyWritten(object sender, EventArgs args)
		{
			ZENRETIX_TELIS_9000_AI2 ch2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
			// Register 55 is config2 byte 14 and read-block byte 56.
			float val = (float)ch2.FormattedValueLowerLimitProperty.RawValue;
			WriteOneFloat(val, 55);
		}

		/// <summary>
		/// For special mV or V calibers, output 1's range is rewritten from both input limits,
		/// divided by 10 for mV and by 100 for V. For example, an input high of 500 mV sets output
		/// high to 50.
		/// </summary>
		void ch1_MeasuredValueHigherCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 36 is channel 1 block byte 18. The input float is sent before any output 1
			// update below.
			float val = (float)device.AnalogInput.MeasuredValueHigherCaliberProperty.RawValue;
			WriteOneFloat(val, 36);

			// Output 1's range is touched only for special calibers. For any other caliber, output
			// 1 keeps the range it already has.
			if (device.AnalogInput.Caliber.IsSpecial)
			{
				// This is an exact, case-sensitive string comparison, so a unit spelled
				// differently from "mV" or "V" falls through without any output update.
				if (device.AnalogInput.Caliber.Unit == "mV")
				{
					device.AnalogOutputs[1].OutputHigherCaliberProperty.Write(
										  (float)device.AnalogInput.MeasuredValueHigherCaliberProperty.RawValue / 10);
					device.AnalogOutputs[1].OutputLowerCaliberProperty.Write((float)device.AnalogInput.MeasuredValueLowerCaliberProperty.RawValue / 10);
				}
				else if (device.AnalogInput.Caliber.Unit == "V")
				{
					// Example with unit "V" and input limits 0 and 200: output 1's range becomes 0
					// and 2. The higher limit is written before the lower one, each through its
					// own output handler.
					device.AnalogOutputs[1].OutputHigherCaliberProperty.Write(
										  (float)device.AnalogInput.MeasuredValueHigherCaliberProperty.RawValue / 100);
					device.AnalogOutputs[1].OutputLowerCaliberProperty.Write(
										  (float)device.AnalogInput.MeasuredValueLowerCaliberProperty.RawValue / 100);
				}
			}
		}

		void ch2_MeasuredValueHigherCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			ZENRETIX_TELIS_9000_AI2 ch2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
			// Register 53 is config2 byte 10. Unlike channel 1, channel 2 has no propagation to an
			// output.
			float val = (float)ch2.MeasuredValueHigherCaliberProperty.RawValue;
			WriteOneFloat(val, 53);
		}

		/// <summary>
		/// The same output 1 propagation as for the higher caliber is done here. Both limits are
		/// rewritten whichever one changed.
		/// </summary>
		void ch1_MeasuredValueLowerCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 34 is block byte 14, the first float of the channel 1 block.
			float val = (float)device.AnalogInput.MeasuredValueLowerCaliberProperty.RawValue;
			WriteOneFloat(val, 34);

			if (device.AnalogInput.Caliber.IsSpecial)
			{
				if (device.AnalogInput.Caliber.Unit == "mV")
				{
					device.AnalogOutputs[1].OutputHigherCaliberProperty.Write(
										  (float)device.AnalogInput.MeasuredValueHigherCaliberProperty.RawValue / 10);
					device.AnalogOutputs[1].OutputLowerCaliberProperty.Write((float)device.AnalogInput.MeasuredValueLowerCaliberProperty.RawValue / 10);
				}
				else if (device.AnalogInput.Caliber.Unit == "V")
				{
					device.AnalogOutputs[1].OutputHigherCaliberProperty.Write(
										  (float)device.AnalogInput.MeasuredValueHigherCaliberProperty.RawValue / 100);
					device.AnalogOutputs[1].OutputLowerCaliberProperty.Write(
										  (float)device.AnalogInput.MeasuredValueLowerCaliberProperty.RawValue / 100);
				}
			}
		}

		void ch2_MeasuredValueLowerCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			ZENRETIX_TELIS_9000_AI2 ch2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
			// Register 51 is config2 byte 6, the first float after the six setting bytes of the
			// channel 2 block.
			float val = (float)ch2.MeasuredValueLowerCaliberProperty.RawValue;
			WriteOneFloat(val, 51);
		}

		void ch1_FormattedValueOffsetProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 44 is block byte 34, the last float of the channel 1 block. That block ends
			// at register 45.
			float val = (float)device.AnalogInput.FormattedValueOffsetProperty.RawValue;
			WriteOneFloat(val, 44);
		}

		void ch2_FormattedValueOffsetProperty_PropertyWritten(object sender, EventArgs args)
		{
			ZENRETIX_TELIS_9000_AI2 ch2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
			// Register 61 is config2 byte 26, the last channel 2 float before the calculation
			// scalars.
			float val = (float)ch2.FormattedValueOffsetProperty.RawValue;
			WriteOneFloat(val, 61);
		}

		void ch1_FormattedValueCutOffProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 42 is channel 1 block byte 30, between the formatted limits and the offset.
			float val = (float)device.AnalogInput.CutOffValueProperty.RawValue;
			WriteOneFloat(val, 42);
		}

		void ch2_FormattedValueCutOffProperty_PropertyWritten(object sender, EventArgs args)
		{
			ZENRETIX_TELIS_9000_AI2 ch2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
			// Register 59 is config2 byte 22 and read-block byte 64.
			float val = (float)ch2.CutOffValueProperty.RawValue;
			WriteOneFloat(val, 59);
		}

		void ch1_CutOffEnabledProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 528 is register 33 high byte, which is block byte 12. The bool is sent as 1 or
			// 0.
			byte data = device.AnalogInput.CutOffEnabledProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 528);
		}

		void ch2_CutOffEnabledProperty_PropertyWritten(object sender, EventArgs args)
		{
			ZENRETIX_TELIS_9000_AI2 ch2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
			// Coil 792 is register 49 low byte, which is config2 byte 3.
			byte data = ch2.CutOffEnabledProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 792);
		}

		void ch1_SimulatedValueProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 97 lies inside the live block 73..98. CheckWriteByteAllowed accepts its
			// bytes 194..197 as one of its exceptions, and ReadAllVariables reads it back at regs2
			// offset 48.
			float val = (float)device.AnalogInputs[1].SimulatedValueProperty.RawValue;
			WriteOneFloat(val, 97);
		}

		void ch2_SimulatedValueProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 93 is written through the exception for bytes 186..189. ReadAllVariables
			// reads it back at regs2 offset 40.
			float val = (float)device.AnalogInputs[2].SimulatedValueProperty.RawValue;
			WriteOneFloat(val, 93);
		}

		/// <summary>
		/// One handler serves both channels. It rebuilds the whole byte from both flags, bit 0 for
		/// input 1 and bit 1 for input 2, so changing one channel never clears the other.
		/// </summary>
		void SimulationEnabledProperty_PropertyWritten(object sender, EventArgs e)
		{
			// Both flags are re-read on each call, so the byte always reflects the current pair.
			// For example, input 1 off and input 2 on gives 2, and both on gives 3.
			byte data = 0;
			if ((device.MaxAnalogInputs >= 1) && device.AnalogInputs[1].SimulationEnabledProperty.Value)
				data |= 1;
            if ((device.MaxAnalogInputs >=2) && device.AnalogInputs[2].SimulationEnabledProperty.Value)
				data |= 2;
			// Coil 416 is register 26 high byte. It is SIMULATION in ReadProductConfig and
			// data_1byte[4] in WriteProductConfig.
			WriteEightBits(data, 416);
		}

		void ch1_FormattedValueFilterProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 536 is register 33 low byte, which is byte 13, the last byte setting of the
			// channel 1 block.
			byte data = (byte)device.AnalogInput.FormattedValueFilterProperty.Value;
			WriteEightBits(data, 536);
		}

		void ch2_FormattedValueFilterProperty_PropertyWritten(object sender, EventArgs args)
		{
			ZENRETIX_TELIS_9000_AI2 ch2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
			// Coil 800 is register 50 high byte. It is config2 byte 4 and read-block byte 46.
			byte data = (byte)ch2.FormattedValueFilterProperty.Value;
			WriteEightBits(data, 800);
		}

		void ch1_FormattedValueResolutionProperty_PropertyWritten(object sender, EventArgs args)
		{
			// The bool resolution is sent as 1 or 0 to coil 496, register 31 high byte, which is
			// block byte 8.
			byte data = device.AnalogInput.FormattedValueResolutionProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 496);
		}

		void ch2_FormattedValueResolutionProperty_PropertyWritten(object sender, EventArgs args)
		{
			ZENRETIX_TELIS_9000_AI2 ch2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
			// Coil 784 is register 49 high byte, which is config2 byte 2.
			byte data = ch2.FormattedValueResolutionProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 784);
		}

		void AL1_HysteresisAmplitudeProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 138 is byte 18 of alarm 1's block, the hysteresis float that
			// WriteAlarmConfig places last.
			float val = (float)device.Alarms[1].HysteresisAmplitudeProperty.RawValue;
			WriteOneFloat(val, 138);
		}

		void AL1_HysteresisTypeProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 2104 is register 131 low byte, which is alarm block byte 5.
			byte data = (byte)device.Alarms[1].HysteresisTypeProperty.Value;
			WriteEightBits(data, 2104);
		}

		void AL1_OnDelayProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 2112 is register 132 high byte, which is alarm block byte 6, the on-delay.
			byte data = (byte)device.Alarms[1].OnDelayProperty.Value;
			WriteEightBits(data, 2112);
		}

		void AL1_OffDelayProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 2120 is register 132 low byte, which is alarm block byte 7, the off-delay.
			byte data = (byte)device.Alarms[1].OffDelayProperty.Value;
			WriteEightBits(data, 2120);
		}

		void AL1_TriggerModeProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 2096 is register 131 high byte, which is alarm block byte 4.
			byte data = (byte)device.Alarms[1].TriggerModeProperty.Value;
			WriteEightBits(data, 2096);
		}

		void AL1_TriggerOnRuptureProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 2128 is register 133 high byte, which is alarm block byte 8. The bool is sent
			// as 1 or 0.
			byte data = device.Alarms[1].TriggerOnRuptureProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2128);
		}

		/// <summary>
		/// The 1-based assignment becomes the device's 0-based byte, e.g. input 2 is written as 1.
		/// </summary>
		void AL1_AnalogInputAssignmentProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Subtracting 1.0M makes the result a decimal. The explicit decimal-to-byte conversion
			// drops any fraction and throws OverflowException for results outside 0..255, so an
			// assignment of 0 fails here.
			byte data = (byte)( device.Alarms[1].InputAssignmentProperty.Value - 1.0M);
			// Coil 2136 is register 133 low byte, which is alarm block byte 9.
			WriteEightBits(data, 2136);
		}

		void AL1_AlarmMemorizingProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 2064 is register 129 high byte, the first byte of alarm 1's block.
			byte data = device.Alarms[1].AlarmMemorizingProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2064);
		}

		void AL1_RelayMemorizingProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 2072 is register 129 low byte, which is alarm block byte 1.
			byte data = device.Alarms[1].RelayMemorizingProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2072);
		}

		void AL1_LedLogicProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 2080 is register 130 high byte, which is alarm block byte 2.
			byte data = device.Alarms[1].LedLogicProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2080);
		}

		void AL1_RelayLogicProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 2088 is register 130 low byte, which is alarm block byte 3.
			byte data = device.Alarms[1].RelayLogicProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2088);
		}

		/// <summary>
		/// The memorized alarm is acknowledged only when the property is set to false. The alarm
		/// number (1..4) is written to the command byte at coil 1312, the same byte used by
		/// ResetInputMinMax with 5..7.
		/// </summary>
		void AL1_MemorizedAlarmStateProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Setting the property to true sends nothing. Only the change to false writes the
			// acknowledge command for this alarm.
			if (device.Alarms[1].MemorizedAlarmStateProperty.Value == false)
			{
				byte data = 1;
                // Coil 1312 is byte address 164, register 82 high byte. It is the single byte
                // CheckWriteByteAllowed admits in the live block besides the simulated and
                // calculation floats.
                WriteEightBits(data, 1312);
			}
		}

		void AL1_AlarmThreshold1Property_PropertyWritten(object sender, EventArgs args)
		{
			// Register 134 is byte 10 of alarm 1's block, i.e. 129 + 5.
			var val = (float)device.Alarms[1].AlarmThreshold1Property.RawValue;
			WriteOneFloat(val, 134);

		}

		void AL1_AlarmThreshold2Property_PropertyWritten(object sender, EventArgs args)
		{
			// Register 136 is byte 14 of alarm 1's block.
			var val = (float)device.Alarms[1].AlarmThreshold2Property.RawValue;
			WriteOneFloat(val, 136);

		}

		void AL2_HysteresisTypeProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 2280 = 2104 + 176, alarm 2's hysteresis-type byte.
			byte data = (byte)device.Alarms[2].HysteresisTypeProperty.Value;
			WriteEightBits(data, 2280);
		}

		void AL2_OnDelayProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 2288 = 2112 + 176, alarm 2's on-delay byte.
			byte data = (byte)device.Alarms[2].OnDelayProperty.Value;
			WriteEightBits(data, 2288);
		}

		void AL2_OffDelayProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 2296 = 2120 + 176, alarm 2's off-delay byte.
			byte data = (byte)device.Alarms[2].OffDelayProperty.Value;
			WriteEightBits(data, 2296);
		}

		void AL2_TriggerModeProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 2272 = 2096 + 176, alarm 2's trigger-mode byte.
			byte data = (byte)device.Alarms[2].TriggerModeProperty.Value;
			WriteEightBits(data, 2272);
		}

		void AL2_TriggerOnRuptureProperty_PropertyWritten(object sender, EventArgs args)
		{
			// 2304 = 2128 + 176, register 144 high byte.
			byte data = device.Alarms[2].TriggerOnRuptureProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2304);
		}

		void AL2_AlarmMemorizingProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[2].AlarmMemorizingProperty.Value ? (byte)1 : (byte)0;
			// 2240 = 140*16, the first byte of alarm 2's block.
			WriteEightBits(data, 2240);
		}

		void AL2_RelayMemorizingProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[2].RelayMemorizingProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2248);
		}

		void AL2_LedLogicProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[2].LedLogicProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2256);
		}

		void AL2_RelayLogicProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[2].RelayLogicProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2264);
		}


		void AL2_MemorizedAlarmStateProperty_PropertyWritten(object sender, EventArgs args)
		{
			if (device.Alarms[2].MemorizedAlarmStateProperty.Value == false)
			{
				// Command value 2 acknowledges alarm 2 only, through the same command byte that
				// alarms 1, 3 and 4 use.
				byte data = 2;
                WriteEightBits(data, 1312);
			}
		}

		void AL2_AlarmThreshold1Property_PropertyWritten(object sender, EventArgs args)
		{
			var val = (float)device.Alarms[2].AlarmThreshold1Property.RawValue;
			// Register 145 = 134 + 11, alarm 2's first threshold.
			WriteOneFloat(val, 145);

		}

		void AL2_AlarmThreshold2Property_PropertyWritten(object sender, EventArgs args)
		{
			var val = (float)device.Alarms[2].AlarmThreshold2Property.RawValue;
			// Register 147 = 136 + 11, alarm 2's second threshold.
			WriteOneFloat(val, 147);

		}

		void AL2_HysteresisAmplitudeProperty_PropertyWritten(object sender, EventArgs args)
		{
			float val = (float)device.Alarms[2].HysteresisAmplitudeProperty.RawValue;
			// Register 149 = 138 + 11, alarm 2's hysteresis float.
			WriteOneFloat(val, 149);
		}

		void AL2_AnalogInputAssignmentProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = (byte)(device.Alarms[2].InputAssignmentProperty.Value - 1.0M);
			// Coil 2312 = 2136 + 176. The same decimal-to-byte conversion applies as for alarm 1.
			WriteEightBits(data, 2312);
		}

		void AL3_HysteresisTypeProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = (byte)device.Alarms[3].HysteresisTypeProperty.Value;
			// 2456 = 2104 + 352, alarm 3's hysteresis-type byte.
			WriteEightBits(data, 2456);
		}

		void AL3_OnDelayProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = (byte)device.Alarms[3].OnDelayProperty.Value;
			WriteEightBits(data, 2464);
		}

		void AL3_OffDelayProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = (byte)device.Alarms[3].OffDelayProperty.Value;
			WriteEightBits(data, 2472);
		}

		void AL3_TriggerModeProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = (byte)device.Alarms[3].TriggerModeProperty.Value;
			// 2448 = 2096 + 352, register 153 high byte.
			WriteEightBits(data, 2448);
		}

		void AL3_TriggerOnRuptureProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[3].TriggerOnRuptureProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2480);
		}

		void AL3_AlarmMemorizingProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[3].AlarmMemorizingProperty.Value ? (byte)1 : (byte)0;
			// 2416 = 151*16, the first byte of alarm 3's block.
			WriteEightBits(data, 2416);
		}

		void AL3_RelayMemorizingProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[3].RelayMemorizingProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2424);
		}

		void AL3_LedLogicProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[3].LedLogicProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2432);
		}

		void AL3_RelayLogicProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[3].RelayLogicProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2440);
		}

		void AL3_MemorizedAlarmStateProperty_PropertyWritten(object sender, EventArgs args)
		{
			if (device.Alarms[3].MemorizedAlarmStateProperty.Value == false)
			{
				// Command value 3 acknowledges alarm 3.
				byte data = 3;
				WriteEightBits(data, 1312);
			}
		}

		void AL3_AlarmThreshold1Property_PropertyWritten(object sender, EventArgs args)
		{
			var val = (float)device.Alarms[3].AlarmThreshold1Property.RawValue;
			// Register 156 = 151 + 5, byte 10 of alarm 3's block.
			WriteOneFloat(val, 156);

		}

		void AL3_AlarmThreshold2Property_PropertyWritten(object sender, EventArgs args)
		{
			var val = (float)device.Alarms[3].AlarmThreshold2Property.RawValue;
			WriteOneFloat(val, 158);

		}

		void AL3_HysteresisAmplitudeProperty_PropertyWritten(object sender, EventArgs args)
		{
			float val = (float)device.Alarms[3].HysteresisAmplitudeProperty.RawValue;
			// Register 160 = 151 + 9, alarm 3's hysteresis float.
			WriteOneFloat(val, 160);
		}

		void AL3_AnalogInputAssignmentProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = (byte)(device.Alarms[3].InputAssignmentProperty.Value - 1.0M);
			// Coil 2488 = 2136 + 352, alarm 3's input assignment.
			WriteEightBits(data, 2488);
		}

		void AL4_HysteresisTypeProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = (byte)device.Alarms[4].HysteresisTypeProperty.Value;
			// 2632 = 2104 + 528, alarm 4's hysteresis-type byte.
			WriteEightBits(data, 2632);
		}

		void AL4_OnDelayProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = (byte)device.Alarms[4].OnDelayProperty.Value;
			WriteEightBits(data, 2640);
		}

		void AL4_OffDelayProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = (byte)device.Alarms[4].OffDelayProperty.Value;
			WriteEightBits(data, 2648);
		}

		void AL4_TriggerModeProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = (byte)device.Alarms[4].TriggerModeProperty.Value;
			// 2624 = 2096 + 528, register 164 high byte.
			WriteEightBits(data, 2624);
		}

		void AL4_TriggerOnRuptureProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[4].TriggerOnRuptureProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2656);
		}

		void AL4_AlarmMemorizingProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[4].AlarmMemorizingProperty.Value ? (byte)1 : (byte)0;
			// 2592 = 162*16, the first byte of alarm 4's block.
			WriteEightBits(data, 2592);
		}

		void AL4_RelayMemorizingProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[4].RelayMemorizingProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2600);
		}

		void AL4_LedLogicProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[4].LedLogicProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2608);
		}

		void AL4_RelayLogicProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.Alarms[4].RelayLogicProperty.Value ? (byte)1 : (byte)0;
			WriteEightBits(data, 2616);
		}

		void AL4_MemorizedAlarmStateProperty_PropertyWritten(object sender, EventArgs args)
		{
			if (device.Alarms[4].MemorizedAlarmStateProperty.Value == false)
			{
				// Command value 4 acknowledges alarm 4, the highest alarm number used on coil
				// 1312.
				byte data = 4;
                WriteEightBits(data, 1312);
			}
		}

		void AL4_AlarmThreshold1Property_PropertyWritten(object sender, EventArgs args)
		{
			var val = (float)device.Alarms[4].AlarmThreshold1Property.RawValue;
			// Register 167 = 162 + 5, byte 10 of alarm 4's block.
			WriteOneFloat(val, 167);

		}

		void AL4_AlarmThreshold2Property_PropertyWritten(object sender, EventArgs args)
		{
			var val = (float)device.Alarms[4].AlarmThreshold2Property.RawValue;
			WriteOneFloat(val, 169);

		}

		void AL4_HysteresisAmplitudeProperty_PropertyWritten(object sender, EventArgs args)
		{
			float val = (float)device.Alarms[4].HysteresisAmplitudeProperty.RawValue;
			// Register 171 = 162 + 9. Alarm 4's block ends at register 172.
			WriteOneFloat(val, 171);
		}

		void AL4_AnalogInputAssignmentProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = (byte)(device.Alarms[4].InputAssignmentProperty.Value - 1.0M);
			// Coil 2664 = 2136 + 528, alarm 4's input assignment.
			WriteEightBits(data, 2664);
		}

		void AO1_AnalogInputAssignmentProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 1592 is register 99 low byte, which is output block byte 1. The 1-based
			// assignment is sent 0-based, as for the alarms.
			byte data = (byte)(device.AnalogOutputs[1].InputAssignmentProperty.Value - 1.0M);
            WriteEightBits(data, 1592);
		}

		void AO1_FallbackValueProperty_PropertyWritten(object sender, EventArgs args)

		{
			// The fallback value is a 16-bit word at register 109, byte offset 20 of the output
			// block. Output 2's copy is 15 registers later, at 124.
			var data = (ushort)device.AnalogOutputs[1].FallbackValueProperty.RawValue;
			// ReadOutputConfig reads this word back from output block byte 20 and stores it
			// through RawUpdate.
			WriteOneWord(data, 109);
		}

		void AO1_MemorizeLastValueProperty_PropertyWritten(object sender, EventArgs args)  // 1736
		{
			byte data = device.AnalogOutputs[1].MemorizeLastValueProperty.Value ? (byte)1 : (byte)0;
			// Coil 1736 is register 108 low byte, which is output block byte 19.
			WriteEightBits(data, 1736);
		}

		void AO1_OutputCaliberProperty_PropertyWritten(object sender, EventArgs args)  // 1584
		{
			// Coil 1584 is register 99 high byte, which is output block byte 0.
			// VoltageCaliberProperty_PropertyWritten also reaches this write through output 1's
			// caliber property.
			WriteEightBits((byte)device.AnalogOutputs[1].OutputCaliberProperty.Value, 1584);
		}

		void AO1_OutputLimitationProperty_PropertyWritten(object sender, EventArgs args) // 1728
		{
			byte data = device.AnalogOutputs[1].OutputLimitationProperty.Value ? (byte)1 : (byte)0;
			// Coil 1728 is register 108 high byte, which is output block byte 18.
			WriteEightBits(data, 1728);
		}

		void AO1_LowerOutputLimitProperty_PropertyWritten(object sender, EventArgs args) // 110
		{
			float val = (float)device.AnalogOutputs[1].LowerOutputLimitProperty.RawValue;
			// Register 110 is output block byte 22, the first of the two limit floats.
			WriteOneFloat(val, 110);
		}

		void AO1_HigherOutputLimitProperty_PropertyWritten(object sender, EventArgs args) // 112
		{
			float val = (float)device.AnalogOutputs[1].HigherOutputLimitProperty.RawValue;
			// Register 112 is output block byte 26, the last float of the output block.
			WriteOneFloat(val, 112);
		}

		void AO1_HigherInputProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 106 is output block byte 14.
			WriteOneFloat((float)device.AnalogOutputs[1].HigherInputProperty.RawValue, 106); // 106
		}

		void AO1_LowerInputProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 104 is output block byte 10.
			WriteOneFloat((float)device.AnalogOutputs[1].LowerInputProperty.RawValue, 104); // 104
		}

		void AO1_OutputLowerCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 100 is output block byte 2. Channel 1's special-caliber propagation lands
			// here and at 102.
			WriteOneFloat((float)device.AnalogOutputs[1].OutputLowerCaliberProperty.RawValue, 100);
		}

		void AO1_OutputHigherCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 102 is output block byte 6.
			WriteOneFloat((float)device.AnalogOutputs[1].OutputHigherCaliberProperty.RawValue, 102);
		}

		void AO2_AnalogInputAssignmentProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = (byte)(device.AnalogOutputs[2].InputAssignmentProperty.Value - 1.0M);
			// Coil 1832 = 1592 + 240, register 114 low byte.
			WriteEightBits(data, 1832);
		}

		void AO2_FallbackValueProperty_PropertyWritten(object sender, EventArgs args)
		{
			// The value is cast to ushort before it is sent as one 16-bit word.
			var data = (ushort)device.AnalogOutputs[2].FallbackValueProperty.RawValue;
			// Output 2's registers are output 1's addresses + 15 (block 114 vs 99). Its coil
			// addresses are output 1's + 240 (15*16), e.g. 1584 becomes 1824.
			WriteOneWord(data, 109 + 15);
		}

		void AO2_MemorizeLastValueProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.AnalogOutputs[2].MemorizeLastValueProperty.Value ? (byte)1 : (byte)0;
			// Coil 1976 = 1736 + 240, register 123 low byte.
			WriteEightBits(data, 1976);
		}

		void AO2_OutputCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Coil 1824 is register 114 high byte, the first byte of output 2's block.
			WriteEightBits((byte)device.AnalogOutputs[2].OutputCaliberProperty.Value, 1824);
		}

		void AO2_OutputLimitationProperty_PropertyWritten(object sender, EventArgs args)
		{
			byte data = device.AnalogOutputs[2].OutputLimitationProperty.Value ? (byte)1 : (byte)0;
			// Coil 1968 = 1728 + 240, register 123 high byte.
			WriteEightBits(data, 1968);
		}

		void AO2_LowerOutputLimitProperty_PropertyWritten(object sender, EventArgs args)
		{
			float val = (float)device.AnalogOutputs[2].LowerOutputLimitProperty.RawValue;
			// Register 125 = 110 + 15, output 2's lower limit.
			WriteOneFloat(val, 110 + 15);
		}

		void AO2_HigherOutputLimitProperty_PropertyWritten(object sender, EventArgs args)
		{
			float val = (float)device.AnalogOutputs[2].HigherOutputLimitProperty.RawValue;
			// Register 127 = 112 + 15. Output 2's block ends at register 128.
			WriteOneFloat(val, 112 + 15);
		}

		void AO2_HigherInputProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 121 = 106 + 15.
			WriteOneFloat((float)device.AnalogOutputs[2].HigherInputProperty.RawValue, 106 + 15);
		}

		void AO2_LowerInputProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 119 = 104 + 15.
			WriteOneFloat((float)device.AnalogOutputs[2].LowerInputProperty.RawValue, 104 + 15);
		}

		void AO2_OutputLowerCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 115 = 100 + 15, output 2's first float.
			WriteOneFloat((float)device.AnalogOutputs[2].OutputLowerCaliberProperty.RawValue, 100 + 15);
		}

		void AO2_OutputHigherCaliberProperty_PropertyWritten(object sender, EventArgs args)
		{
			// Register 117 = 102 + 15.
			WriteOneFloat((float)device.AnalogOutputs[2].OutputHigherCaliberProperty.RawValue, 102 + 15);
		}

		void TagProperty_PropertyWritten(object sender, EventArgs e)
		{
			string text = device.Hmi.TagProperty.Value;
			// The string becomes 20 bytes, sent as 10 two-byte registers. ReadIdentity reads the
			// same bytes back as the first 20 bytes of its text read.
			byte[] data = Toolkit.StringToBytes_ASCII(text, 20, 20);

			// The 20-byte tag occupies 10 registers from 6118. The comment starts right after it,
			// at 6128.
			WriteRegisters(6118, 10, data);
		}

		void CommentProperty_PropertyWritten(object sender, EventArgs e)
		{
			string text = device.Identity.CommentProperty.Value;
			byte[] data = Toolkit.StringToBytes_ASCII(text, 80, 80);

			// 40 registers from 6128 cover 6128..6167. That is bytes 20..99 of the 50-register
			// area WriteIdentity sends in one piece.
			WriteRegisters(6128, 40, data);
		}

		void MaintainDisplayProperty_PropertyWritten(object sender, EventArgs e)
		{
			byte data = device.Hmi.MaintainDisplayProperty.Value ? (byte)1 : (byte)0;
			// Coil 400 is register 25 high byte. ReadProductConfig reads it back as true only for
			// exactly 1.
			WriteEightBits(data, 400);
		}

		void DisplayContrastProperty_PropertyWritten(object sender, EventArgs e)
		{
			byte data = (byte)device.Hmi.DisplayContrastProperty.Value;
			// Coil 408 is register 25 low byte, read back by ReadProductConfig as the contrast.
			WriteEightBits(data, 408);
		}

		/// <summary>
		/// Polls live values. Registers 0..17 hold three inputs, each as value, minimum and maximum
		/// floats (4 bytes apiece). Registers 73..98 hold outputs, relay/LED states, alarm bits,
		/// and measured and simulated values.
		/// </summary>
		public override void ReadAllVariables()
		{
			// All three channels' floats are decoded whether or not the channel exists. Only the
			// property updates further down depend on MaxAnalogInputs.
			byte[] regs1 = ReadRegisters(0, 18);

            var val1_1 = ModbusToolkit.BytesToFloat(regs1, 0);
            var val1_1min = ModbusToolkit.BytesToFloat(regs1, 4);
            var val1_1max = ModbusToolkit.BytesToFloat(regs1, 8);
            var val1_2 = ModbusToolkit.BytesToFloat(regs1, 12);
            var val1_2min = ModbusToolkit.BytesToFloat(regs1, 16);
            var val1_2max = ModbusToolkit.BytesToFloat(regs1, 20);
            var val1_3 = ModbusToolkit.BytesToFloat(regs1, 24);
            var val1_3min = ModbusToolkit.BytesToFloat(regs1, 28);
            var val1_3max = ModbusToolkit.BytesToFloat(regs1, 32);

            // 26 registers from 73 give 52 bytes at offsets 0..51. This is the same register span
            // CheckWriteByteAllowed guards as bytes 146..197.
            byte[] regs2 = ReadRegisters(73, 26);

			// Output floats sit at offsets 0 and 4, which are registers 73 and 75.
			var val2_out1 = ModbusToolkit.BytesToFloat(regs2, 0);
			var val2_out2 = ModbusToolkit.BytesToFloat(regs2, 4);

			// Bytes 20..23 of the second block hold one relay state per alarm. Any nonzero value
			// counts as on.
			byte val2_lights_al1 = regs2[20];
			// Each alarm has its own relay byte, while alarm and memorized states share one byte
			// each for all four alarms.
			byte val2_lights_al2 = regs2[21];
			byte val2_lights_al3 = regs2[22];
			byte val2_lights_al4 = regs2[23];

			// The alarm and memorized-alarm bytes carry one bit per alarm: bit 0 for alarm 1 up to
			// bit 3 for alarm 4.
			byte alarm_status = regs2[24];
			// Offsets 20..25 are registers 83..85. Offsets 26..27, register 86, are not decoded.
			byte memorized_alarm_state = regs2[25];

			// The measured and simulated floats are stored in reverse channel order, channel 3
			// first. The naming valX_n keeps channel n aligned with the right offsets.
			var val4_3 = ModbusToolkit.BytesToFloat(regs2, 28);
			// Offset 32 is register 89. Its bytes 178..181 are among the live bytes that
			// CheckWriteByteAllowed accepts.
			var val3_3 = ModbusToolkit.BytesToFloat(regs2, 32);
			var val4_2 = ModbusToolkit.BytesToFloat(regs2, 36);
			var val3_2 = ModbusToolkit.BytesToFloat(regs2, 40);
			var val4_1 = ModbusToolkit.BytesToFloat(regs2, 44);
			var val3_1 = ModbusToolkit.BytesToFloat(regs2, 48);

			// The device reports output 1 in volts. The value is scaled to mV when the output's
			// caliber is in mV, e.g. 0.25 becomes 250.
			if (device.AnalogOutputs[1].CaliberUnit == "mV") val2_out1 *= 1000;

			// Channels are updated under MaxAnalogInputs, the possible count, not under the input
			// count the device reported.
			if (device.MaxAnalogInputs >= 1)
			{
				// Formatted and measured values are passed through AlignInputConditions before
				// display. Both are passed by ref, so either can be changed.
				ZENRETIX_Mapping.AlignInputConditions(device.AnalogInput, ref val1_1, ref val4_1);

				// Only the current and measured values pass through AlignInputConditions. The
				// minimum and maximum are stored exactly as read.
				device.AnalogInputs[1].FormattedValueProperty.RawUpdate(val1_1);
				device.AnalogInputs[1].FormattedValueMinimumProperty.RawUpdate(val1_1min);
				device.AnalogInputs[1].FormattedValueMaximumProperty.RawUpdate(val1_1max);
				device.AnalogInputs[1].MeasuredValueProperty.RawUpdate(val4_1);

				// The simulated value shown is the float at register 97, the same register
				// ch1_SimulatedValueProperty_PropertyWritten writes.
				device.AnalogInputs[1].SimulatedValueProperty.RawUpdate(val3_1);
			}

			if (device.MaxAnalogInputs >= 2)
			{
				// Channel 2 is aligned through device.AnalogInput2 but updated through
				// AnalogInputs[2].
				ZENRETIX_Mapping.AlignInputConditions(device.AnalogInput2, ref val1_2, ref val4_2);

				device.AnalogInputs[2].FormattedValueProperty.RawUpdate(val1_2);
				device.AnalogInputs[2].FormattedValueMinimumProperty.RawUpdate(val1_2min);
				device.AnalogInputs[2].FormattedValueMaximumProperty.RawUpdate(val1_2max);
				device.AnalogInputs[2].MeasuredValueProperty.RawUpdate(val4_2);

				device.AnalogInputs[2].SimulatedValueProperty.RawUpdate(val3_2);
			}

			if (device.MaxAnalogInputs >= 3)
			{
				// Channel 3 is aligned through device.AnalogInput3, and its values come from
				// register 1 block offsets 24..32 and live offsets 28 and 32.
				ZENRETIX_Mapping.AlignInputConditions(device.AnalogInput3, ref val1_3, ref val4_3);

				device.AnalogInputs[3].FormattedValueProperty.RawUpdate(val1_3);
				device.AnalogInputs[3].FormattedValueMinimumProperty.RawUpdate(val1_3min);
				device.AnalogInputs[3].FormattedValueMaximumProperty.RawUpdate(val1_3max);
				device.AnalogInputs[3].MeasuredValueProperty.RawUpdate(val4_3);

				device.AnalogInputs[3].SimulatedValueProperty.RawUpdate(val3_3);
			}

			// Alarm updates test MaxAlarms, the possible count, rather than the AlarmsCount read
			// from the identity block. Every possible alarm is therefore refreshed from its byte
			// and bit.
			if (device.MaxAlarms >= 1)
			{
				device.Alarms[1].RelayStateProperty.Update(val2_lights_al1 != 0);
				device.Alarms[1].AlarmStateProperty.Update((alarm_status & 1) != 0);
				device.Alarms[1].MemorizedAlarmStateProperty.Update((memorized_alarm_state & 1) != 0);
			}

			if (device.MaxAlarms >= 2)
			{
				device.Alarms[2].RelayStateProperty.Update(val2_lights_al2 != 0);
				device.Alarms[2].AlarmStateProperty.Update((alarm_status & 2) != 0);
				device.Alarms[2].MemorizedAlarmStateProperty.Update((memorized_alarm_state & 2) != 0);
			}

			if (device.MaxAlarms >= 3)
			{
				device.Alarms[3].RelayStateProperty.Update(val2_lights_al3 != 0);
				device.Alarms[3].AlarmStateProperty.Update((alarm_status & 4) != 0);
				device.Alarms[3].MemorizedAlarmStateProperty.Update((memorized_alarm_state & 4) != 0);
			}

			if (device.MaxAlarms >= 4)
			{
				device.Alarms[4].RelayStateProperty.Update(val2_lights_al4 != 0);
				device.Alarms[4].AlarmStateProperty.Update((alarm_status & 8) != 0);
				device.Alarms[4].MemorizedAlarmStateProperty.Update((memorized_alarm_state & 8) != 0);
			}

			// The mV scaling above runs before this check. NaN and infinity stay NaN and infinity
			// when multiplied by 1000, so they are still caught here.
			if (device.MaxAnalogOutputs >= 1)
			{
				// A NaN or infinite output marks the property invalid and leaves its last value in
				// place, instead of pushing a non-number into it.
				if (float.IsNaN(val2_out1) || float.IsInfinity(val2_out1))
				{
					device.AnalogOutputs[1].OutputValueProperty.Valid = false;
				}
				else
				{
					device.AnalogOutputs[1].OutputValueProperty.Valid = true;
					device.AnalogOutputs[1].OutputValueProperty.RawUpdate(val2_out1);
				}
			}

			if (device.MaxAnalogOutputs >= 2)
			{
				// Output 2 gets no unit scaling. Only output 1's value is converted to mV.
				if (float.IsNaN(val2_out2) || float.IsInfinity(val2_out2))
				{
					device.AnalogOutputs[2].OutputValueProperty.Valid = false;
				}
				else
				{
					device.AnalogOutputs[2].OutputValueProperty.Valid = true;
					device.AnalogOutputs[2].OutputValueProperty.RawUpdate(val2_out2);
				}
			}
		}

		/// <summary>
		/// Decodes the 5-register identity block read from register 18. Bytes 0..1 are two ASCII
		/// serial characters and bytes 2..3 are the serial number. Bytes 4..5 are the product
		/// family. Byte 6 holds the option bits, byte 7 the firmware version, and byte 9 the flags.
		/// </summary>
		protected virtual void ProcessIdentityRegion(byte[] regs)
		{
            // regs is the 10-byte block ReadIdentity reads from register 18.
            ushort serialnumber = ModbusToolkit.BytesToUShort(regs, 2);
			ushort productFamily = ModbusToolkit.BytesToUShort(regs, 4);

            // Byte 8 is never read. Byte 9 is read twice, as flags and again for select_display.
            byte options = regs[6];
            byte FirmwareVersion = regs[7];

			byte flags = regs[9];

			// Bit 0 of the flag byte must be clear. A device with it set is refused with
			// UnsupportedFeatureException before any property is updated.
			bool include_telis = (flags & 1) == 0;
			// Throwing here also stops ReadIdentity before the tag and comment are read, and stops
			// WriteEntireConfiguration before CheckCompatibility and before any write.
			if (!include_telis) {
                throw new UnsupportedFeatureException(TRANSLATIONS.Trad.GetString("IXL_NOT_SUPPORTED"));
			}

			// Option byte layout: bits 7..6 model_ef, bit 5 model_tp, bits 4..2 alarm count, bits
			// 1..0 analog output count. For example, 0x2D gives model_ef 0, model_tp 1, 3 alarms
			// and 1 output.
			int model_ef = options >> 6 & 3;
			// The shift operator binds tighter than &, so each field is shifted down first and
			// then masked to its width.
			int model_tp = options >> 5 & 1;
			int analog_alarms = options >> 2 & 7;
			// The output count is two bits, 0..3. The same number becomes the digit after U or T
			// in the model string.
			int analog_outs = options & 3;
			// Bit 1 of the flag byte selects the "-PHO" suffix. It is used only when model_tp is
			// 1.
			byte select_display = (byte)((regs[9] & 2) >> 1);


			string productModelString = null;
            // Only model_ef 0 and 1 produce a model string. For 2 and 3 the string stays null, and
            // null is what gets stored.
            switch (model_ef)
			{
                case 0:
                case 1:
                    // Example: family 9000, model_tp 1, select_display 1 and one output give
                    // "9000T1-PHO". With model_tp 0 the same values give "9000U1".
                    if (model_tp == 0) productModelString = string.Format("{0:0000}U{1}", productFamily, analog_outs);
                    else if (select_display == 1) productModelString = string.Format("{0:0000}T{1}-PHO", productFamily, analog_outs);
                    else productModelString = string.Format("{0:0000}T{1}", productFamily, analog_outs);
					break;
			}

			StringBuilder sb_serial = new StringBuilder();
			// Encoding.ASCII turns any byte above 127 into '?', so the prefix is always exactly
			// two characters.
			sb_serial.Append(Encoding.ASCII.GetChars(regs, 0, 2));
			// The serial number is the two ASCII characters followed by the number padded to four
			// digits, e.g. "AB" and 42 give "AB0042".
			sb_serial.Append(serialnumber.ToString("0000"));
			// The serial number string is built before the other identity properties are updated.
			device.Identity.SerialNumberProperty.Update(sb_serial.ToString());

			device.Identity.ProductModelProperty.Update(productModelString);
			device.Identity.ProductFamilyProperty.Update((int)productFamily);
			device.Identity.AlarmsCountProperty.Update(analog_alarms);
			device.Identity.AnalogOutputsCountProperty.Update(analog_outs);

			// The raw firmware byte is kept as it is; only the displayed version string is split
			// into parts.
			device.Identity.FirmwareIndexProperty.Update(FirmwareVersion);
			// The firmware byte encodes major*100 + minor. For example, 123 is shown as "1.23" and
			// 5 as "0.05".
			int major = FirmwareVersion / 100;
			int minor = FirmwareVersion % 100;
			// major is not padded, and minor is padded to two digits, so the largest byte value
			// 255 shows as "2.55".
			device.Identity.FirmwareVersionProperty.Update(string.Format("{0}.{1}", major.ToString("0"), minor.ToString("00")));
		}

		/// <summary>
		/// The identity block is always read. The tag and comment (registers 6118..6167) are read
		/// only when readAll is true. retry applies to the identity read only.
		/// </summary>
		void ReadIdentity(bool readAll, bool retry)
		{
			// Registers 18..22 give 10 bytes. If ProcessIdentityRegion throws, the tag and comment
			// are not read.
			byte[] data = ReadRegisters(18, 5, retry);
			ProcessIdentityRegion(data);

            if (readAll)
            {
				// 50 registers cover 6118..6167, so tag and comment come back in one request.
				byte[] textdata = ReadRegisters(6118, 50);
				// The first 20 bytes are the tag and the next 80 are the comment. Both are trimmed
				// of padding before storing.
				string text = ModbusToolkit.BytesToString(textdata, 0, 20);
				device.Hmi.TagProperty.Update(text.Trim());
				string comment = ModbusToolkit.BytesToString(textdata, 20, 80);
                device.Identity.CommentProperty.Update(comment.Trim());
            }
		}

		/// <summary>
		/// The tag and comment are padded or cut to exactly 20 and 80 bytes. This keeps the comment
		/// at byte 20, i.e. register 6128, which is where CommentProperty_PropertyWritten writes it
		/// alone.
		/// </summary>
		void WriteIdentity()
		{
			// Tag and comment are always sent together as one 50-register write from 6118, the
			// same span ReadIdentity reads.
			string s1 = device.Hmi.TagProperty.Value;
			byte[] tag = Toolkit.StringToBytes_ASCII(s1, 20, 20);

			string s2 = device.Identity.CommentProperty.Value;
			byte[] comment = Toolkit.StringToBytes_ASCII(s2, 80, 80);

			byte[] data = new byte[100];
			// Array.Copy throws if either converted array is shorter than the number of bytes
			// copied from it.
			Array.Copy(tag, 0, data, 0, 20);
			Array.Copy(comment, 0, data, 20, 80);

			WriteRegisters(6118, 50, data);
		}

        /// <summary>
        /// Reads registers 27..72 in one request (92 bytes). It covers channel 1 settings, channel
        /// 2 settings and the calculation channel. It does nothing unless readAll is true.
        /// </summary>
        void ReadInputConfig(bool readAll)
        {
            if (readAll)
            {
                // 46 registers from 27 end at register 72, the last register config2 covers. Only
                // bytes 0..83 of the 92 are decoded.
                byte[] config1 = ReadRegisters(27, 46);

                // Byte 0 is the input count minus one, so 0 means one input and 1 means two. It is
                // stored back as ADDR_NB + 1.
                byte ADDR_NB = config1[0];
                byte ADDR_ML_SEL = config1[2];
                byte ADDR_MU_SEL = config1[3];
                byte ADDR_RP_SEL = config1[4];
                byte ADDR_RTD_SEL = config1[5];
                byte ADDR_TM_SEL =  config1[6];
                byte ADDR_LIN_SEL = config1[7];
                byte ADDR_NO_RES = config1[8];
                byte ADDR_NO_DEC = config1[9];
                byte ADDR_C_OEM = config1[10];
                byte ADDR_ETJ_CTRL = config1[11];
                byte ADDR_SEUIL_MIN = config1[12];
                byte ADDR_FILTER = config1[13];
                // Channel 1's floats start at byte 14, register 34. Each float offset matches the
                // register used by the corresponding single-float handler.
                var ADDR_VMIN = ModbusToolkit.BytesToFloat(config1, 14);
                var ADDR_VMAX = ModbusToolkit.BytesToFloat(config1, 18);
                var ADDR_LIN_LOW = ModbusToolkit.BytesToFloat(config1, 22);
                var ADDR_LIN_HIGH = ModbusToolkit.BytesToFloat(config1, 26);
                var ADDR_CUTOFF_VALUE = ModbusToolkit.BytesToFloat(config1, 30);
                var ADDR_OFFSET_VALUE = ModbusToolkit.BytesToFloat(config1, 34);

                // Channel 2 settings start at byte 42, which is register 48, matching the config2
                // block written by WriteInputConfig.
                byte ADDR_ML_SEL1 = config1[42];
                byte ADDR_NO_DEC1 = config1[43 ];
                byte ADDR_NO_RES1 = config1[44];
                byte ADDR_SEUIL1_MIN = config1[45];
                byte ADDR_FILTER1 = config1[46];
                // Byte 47 is register 50 low byte, coil 808, the calculation operator.
                byte ADDR_CH3 = config1[47];
                var ADDR_VMIN2 = ModbusToolkit.BytesToFloat(config1, 48);
                var ADDR_VMAX2 = ModbusToolkit.BytesToFloat(config1, 52);
                var ADDR_LIN_LOW2 = ModbusToolkit.BytesToFloat(config1, 56);
                var ADDR_LIN_HIGH2 = ModbusToolkit.BytesToFloat(config1, 60);
                var ADDR_CUTOFF_VALUE2 = ModbusToolkit.BytesToFloat(config1, 64);
                var ADDR_OFFSET_VALUE2 = ModbusToolkit.BytesToFloat(config1, 68);

                // The calculation scalars sit at bytes 76 and 80, which are registers 65 and 67.
                // These are the same addresses written by CalculationScalar1/2_PropertyWritten.
                var ADDR_ALL1VAL1 = ModbusToolkit.BytesToFloat(config1, 76);
                var ADDR_ALL1VAL2 = ModbusToolkit.BytesToFloat(config1, 80);

                // Channel 1 is decoded under MaxAnalogInputs, not under the count byte read at
                // byte 0.
                if (this.device.MaxAnalogInputs >= 1)
                {
  
                    device.AnalogInput.CurrentCaliberProperty.Update(ADDR_ML_SEL);
                    device.AnalogInput.VoltageCaliberProperty.Update(ADDR_MU_SEL);
                    device.AnalogInput.ResistanceCaliberProperty.Update(ADDR_RP_SEL);
                    device.AnalogInput.RtdSensorProperty.Update(ADDR_RTD_SEL);
                    device.AnalogInput.ThermocoupleProperty.Update(ADDR_TM_SEL);
                    device.AnalogInput.FormattedValueFunctionProperty.Update(ADDR_LIN_SEL);

                    // The count is stored from the same byte that gates channel 2 below, e.g. byte
                    // 1 becomes a count of 2.
                    device.Identity.AnalogInputsCountProperty.Update(ADDR_NB + 1);
                    // The measured-value type is always reset to 0 here, whatever byte 1 holds.
                    device.AnalogInput.MeasuredValueTypeProperty.Update(0);
                    // Bool settings here are true for any nonzero byte. ReadProductConfig, by
                    // contrast, needs exactly 1 for its display and auto-abort flags.
                    device.AnalogInput.FormattedValueResolutionProperty.Update(ADDR_NO_RES != 0);
                    device.AnalogInput.FormattedValueDecimalsProperty.Update(ADDR_NO_DEC);
                    device.AnalogInput.TemperatureUnitProperty.Update(ADDR_C_OEM);
                    device.AnalogInput.ExternalColdJunctionCompensationProperty.Update(ADDR_ETJ_CTRL != 0);
                    device.AnalogInput.CutOffEnabledProperty.Update(ADDR_SEUIL_MIN != 0);
                    (device.AnalogInput.FormattedValueFilterProperty).Update(ADDR_FILTER);

                    (device.AnalogInput.MeasuredValueLowerCaliberProperty).RawUpdate(ADDR_VMIN);
                    (device.AnalogInput.MeasuredValueHigherCaliberProperty).RawUpdate(ADDR_VMAX);
                    // The measured-value range is derived from the caliber. It is set after the
                    // caliber floats have been updated so it reflects the new values.
                    device.AnalogInput.MeasuredValueProperty.Minimum = device.AnalogInput.LowerCaliber;
                    device.AnalogInput.MeasuredValueProperty.Maximum = device.AnalogInput.HigherCaliber;

                    // Limits, cut-off and offset are updated through AnalogInputs[1], while the
                    // settings above go through device.AnalogInput.
                    device.AnalogInputs[1].FormattedValueLowerLimitProperty.RawUpdate(ADDR_LIN_LOW);
                    device.AnalogInputs[1].FormattedValueHigherLimitProperty.RawUpdate(ADDR_LIN_HIGH);

                    device.AnalogInputs[1].CutOffValueProperty.RawUpdate(ADDR_CUTOFF_VALUE);
                    device.AnalogInputs[1].FormattedValueOffsetProperty.RawUpdate(ADDR_OFFSET_VALUE);

                }

                if (this.device.MaxAnalogInputs >= 2)
                {
                    // Channel 2 properties are updated only when the device reports two inputs
                    // (ADDR_NB == 1). Otherwise they keep their previous values.
                    if (ADDR_NB == 1)
                    {
                        // Only a count byte of exactly 1 enters here. A byte of 0 or 2, i.e. one
                        // or three inputs, leaves channel 2's properties as they were.
                        var localchannel2 = (ZENRETIX_TELIS_9000_PHO_AI2) device.AnalogInputs[2];
                        localchannel2.CurrentCaliberProperty.Update(ADDR_ML_SEL1);
                        localchannel2.FormattedValueDecimalsProperty.Update(ADDR_NO_DEC1);
                        localchannel2.FormattedValueResolutionProperty.Update(ADDR_NO_RES1 != 0);

                        localchannel2.CutOffEnabledProperty.Update(ADDR_SEUIL1_MIN != 0);
                        localchannel2.FormattedValueFilterProperty.Update(ADDR_FILTER1);

                        localchannel2.MeasuredValueLowerCaliberProperty.RawUpdate(ADDR_VMIN2);
                        localchannel2.MeasuredValueHigherCaliberProperty.RawUpdate(ADDR_VMAX2);
                        localchannel2.MeasuredValueProperty.Minimum = localchannel2.LowerCaliber;
                        localchannel2.MeasuredValueProperty.Maximum = localchannel2.HigherCaliber;
                        localchannel2.FormattedValueLowerLimitProperty.RawUpdate(ADDR_LIN_LOW2);
                        localchannel2.FormattedValueHigherLimitProperty.RawUpdate(ADDR_LIN_HIGH2);

                        localchannel2.CutOffValueProperty.RawUpdate(ADDR_CUTOFF_VALUE2);
                        localchannel2.FormattedValueOffsetProperty.RawUpdate(ADDR_OFFSET_VALUE2);
					}
                    
                }

				if (this.device.MaxAnalogInputs >= 3)
				{
					var localchannel2 = (ZENRETIX_TELIS_9000_PHO_AI2) device.AnalogInputs[2];

					var calc_channel = ((ZENRETIX_TELIS_9000_PHO_CALC) device.AnalogInputs[3]);

					// The calculation settings are updated whenever three inputs are possible,
					// whatever the count byte says.
					calc_channel.CalculationOperatorProperty.Update(ADDR_CH3);
					calc_channel.CalculationScalar1Property.RawUpdate(ADDR_ALL1VAL1);
					calc_channel.CalculationScalar2Property.RawUpdate(ADDR_ALL1VAL2);
				}

                // The segment tables follow the register block and, like everything in this
                // method, are read only when readAll is true.
                ReadProcessInputSegments(device.AnalogInput.ProcessInputSegmentsProperty, 2768, 174);

                // Resistance segments exist only from release 'B' onward. Earlier releases skip
                // this area when reading and when writing.
                if (device.Identity.Release >= 'B')
                {
                    ReadResistanceInputSegments(device.AnalogInput.ResistanceSegmentsProperty, 7021, 7021 + 2);
                }
            }
        }


		/// <summary>
		/// Writes channel 1 as 19 registers from 27, then channel 2 and the calculation channel as
		/// 25 registers from 48. Registers 46 and 47 are left out; the byte filter blocks them
		/// anyway.
		/// </summary>
		void WriteInputConfig()
		{

            byte[] config1 = new byte[38];


			// The count is stored as count minus one, e.g. 2 inputs are written as 1.
			byte data = (byte)(device.Identity.AnalogInputsCountProperty.Value - 1.0M);
			// Byte 0 is coil 432, the same byte AnalogInputsCountProperty_PropertyWritten sends on
			// its own.
			config1[0] = data;
            // Byte 1 sends the property's current measured-value type, which ReadInputConfig
            // resets to 0 rather than reading back.
            config1[1] = (byte)device.AnalogInput.MeasuredValueTypeProperty.Value;
            config1[2] = (byte)device.AnalogInput.CurrentCaliberProperty.Value;
            config1[3] = (byte)device.AnalogInput.VoltageCaliberProperty.Value;
            config1[4] = (byte)device.AnalogInput.ResistanceCaliberProperty.Value;
            config1[5] = (byte)device.AnalogInput.RtdSensorProperty.Value;
            config1[6] = (byte)device.AnalogInput.ThermocoupleProperty.Value;
            config1[7] = (byte)device.AnalogInput.FormattedValueFunctionProperty.Value;
            // Each bool becomes 1 or 0, which ReadInputConfig decodes with a nonzero test.
            config1[8] = device.AnalogInput.FormattedValueResolutionProperty.Value ? (byte)1 : (byte)0;
            config1[9] = (byte)device.AnalogInput.FormattedValueDecimalsProperty.Value;
            config1[10] = (byte)device.AnalogInput.TemperatureUnitProperty.Value;
            config1[11] = device.AnalogInput.ExternalColdJunctionCompensationProperty.Value ? (byte)1 : (byte)0;
            config1[12] = device.AnalogInput.CutOffEnabledProperty.Value ? (byte)1 : (byte)0;
            config1[13] = (byte)device.AnalogInput.FormattedValueFilterProperty.Value;

            // Float offsets 14..34 are registers 34..44, the same registers the single-float
            // handlers write.
            ModbusToolkit.FloatToBytes((float)device.AnalogInput.MeasuredValueLowerCaliberProperty.RawValue, config1, 14);
            ModbusToolkit.FloatToBytes((float)device.AnalogInput.MeasuredValueHigherCaliberProperty.RawValue, config1, 18);

            ModbusToolkit.FloatToBytes((float)device.AnalogInput.FormattedValueLowerLimitProperty.RawValue, config1, 22);
            ModbusToolkit.FloatToBytes((float)device.AnalogInput.FormattedValueHigherLimitProperty.RawValue, config1, 26);

            ModbusToolkit.FloatToBytes((float)device.AnalogInput.CutOffValueProperty.RawValue, config1, 30);
            ModbusToolkit.FloatToBytes((float)device.AnalogInput.FormattedValueOffsetProperty.RawValue, config1, 34);
            
            WriteRegisters(27, 19, config1);

            // The block stays zero-filled for the parts whose channel does not exist, so absent
            // channels are written as zeros.
            var config2 = new byte[50];

            if (device.MaxAnalogInputs >= 2)
            {
                // Channel 2 is filled whenever two inputs are possible, even if config1[0] says
                // one input. The zero-filled block is used otherwise.
                var localchannel2 = (ZENRETIX_TELIS_9000_PHO_AI2)device.AnalogInputs[2];
                config2[0] = (byte)localchannel2.CurrentCaliberProperty.Value;
                config2[1] = (byte)localchannel2.FormattedValueDecimalsProperty.Value;
                config2[2] = localchannel2.FormattedValueResolutionProperty.Value ? (byte)1 : (byte)0;
                config2[3] = localchannel2.CutOffEnabledProperty.Value ? (byte)1 : (byte)0;
                config2[4] = (byte)localchannel2.FormattedValueFilterProperty.Value;
                // Byte 5 is reserved for the operator, so channel 2's floats start at byte 6,
                // register 51.
                ModbusToolkit.FloatToBytes((float)localchannel2.MeasuredValueLowerCaliberProperty.RawValue, config2, 6);
                ModbusToolkit.FloatToBytes((float)localchannel2.MeasuredValueHigherCaliberProperty.RawValue,config2, 10);
                ModbusToolkit.FloatToBytes((float)localchannel2.FormattedValueLowerLimitProperty.RawValue, config2, 14);
                ModbusToolkit.FloatToBytes((float)localchannel2.FormattedValueHigherLimitProperty.RawValue, config2, 18);
                ModbusToolkit.FloatToBytes((float)localchannel2.CutOffValueProperty.RawValue, config2, 22);
                ModbusToolkit.FloatToBytes((float)localchannel2.FormattedValueOffsetProperty.RawValue, config2, 26);
            }
            
            if (device.MaxAnalogInputs >= 3)
            {
				var calc_channel = ((ZENRETIX_TELIS_9000_PHO_CALC) device.AnalogInputs[3]);

				// Byte 5 of this block is the calculation operator, register 50 low byte, i.e.
				// coil 808 as in CalculationOperator_PropertyWritten.
				config2[5] = (byte)calc_channel.CalculationOperatorProperty.Index;
				// Bytes 30..33, registers 63 and 64, stay zero. The scalars go to bytes 34 and 38,
				// which are registers 65 and 67.
				ModbusToolkit.FloatToBytes((float)calc_channel.CalculationScalar1Property.RawValue, config2, 34);
				ModbusToolkit.FloatToBytes((float)calc_channel.CalculationScalar2Property.RawValue, config2, 38);
            }
            // Registers 48..72 are not in BrokenRegisters, so config2 goes to the base write
            // without any coil rerouting.
            WriteRegisters(48, 25, config2);

            // The segment tables are written after both register blocks. Only the resistance table
            // depends on the release.
            WriteProcessInputSegments(device.AnalogInput.ProcessInputSegmentsProperty, 2768, 174);
            if (device.Identity.Release >= 'B')
            {
                WriteResistanceInputSegments(device.AnalogInput.ResistanceSegmentsProperty, 7021, 7021 + 2);
            }
        }

		/// <summary>
		/// Each alarm occupies 11 registers from 129. Alarm n starts at 129 + (n-1)*11, e.g. alarm
		/// 3 at 151. It does nothing unless readAll is true.
		/// </summary>
		private void ReadAlarmConfig(int alarmId, bool readAll)
		{
			// The alarm is looked up before the readAll test. With false, as in
			// WriteEntireConfiguration, the method only indexes Alarms and reads nothing.
			var alarm = device.Alarms[alarmId];
			if (readAll)
			{
				// 11 registers give 22 bytes. The three floats at bytes 10, 14 and 18 end at byte
				// 21.
				byte[] regs2 = ReadRegisters(129 + (alarmId - 1) * 11, 11);

				byte FSMEMALARME = regs2[0]; // FSMEMALARME
				byte FSMEMRELAI = regs2[1]; // FSMEMRELAI
				byte FSLEDFONC = regs2[2];
				byte FSRELAIFONC = regs2[3];
				byte FSTYPESEUIL = regs2[4];
				byte FSHYSTERE = regs2[5];
				byte FSRETARD1 = regs2[6];
				byte FSRETARD2 = regs2[7];
				byte MRMODECON2P = regs2[8];
				byte AFFINPUT = regs2[9];
				float FSVALUE1 = ModbusToolkit.BytesToFloat(regs2, 10);
				float FSVALUE2 = ModbusToolkit.BytesToFloat(regs2, 14);
				alarm.AlarmThreshold1Property.RawUpdate(FSVALUE1);
				alarm.AlarmThreshold2Property.RawUpdate(FSVALUE2);
				float FSHYSTEREVALUE = ModbusToolkit.BytesToFloat(regs2, 18);

				// The device stores a 0-based input index; the property is 1-based.
				device.Alarms[alarmId].InputAssignmentProperty.Update(AFFINPUT + 1);
				alarm.AlarmMemorizingProperty.Update(FSMEMALARME != 0);
				alarm.RelayMemorizingProperty.Update(FSMEMRELAI != 0);
				alarm.LedLogicProperty.Update(FSLEDFONC != 0);
				alarm.RelayLogicProperty.Update(FSRELAIFONC != 0);
				alarm.TriggerModeProperty.Update(FSTYPESEUIL);
				alarm.TriggerOnRuptureProperty.Update(MRMODECON2P != 0);
				alarm.OnDelayProperty.Update(FSRETARD1);
				alarm.OffDelayProperty.Update(FSRETARD2);
				alarm.HysteresisTypeProperty.Update(FSHYSTERE);
				alarm.HysteresisAmplitudeProperty.RawUpdate(FSHYSTEREVALUE);
			}
		}

        /// <summary>
        /// The byte layout matches ReadAlarmConfig: ten flag/setting bytes, then threshold 1,
        /// threshold 2 and the hysteresis float.
        /// </summary>
        private void WriteAlarmConfig(int alarmId)
        {
            // 22 bytes fill the same 11 registers ReadAlarmConfig reads. No alarm register is in
            // BrokenRegisters, so no coil rerouting applies.
            var regs = new byte[22];

            ZENRETIX_AlarmRelay alarm = device.Alarms[alarmId];
            regs[0] = alarm.AlarmMemorizingProperty.Value ? (byte)1 : (byte)0; // FSMEMALARME
            regs[1] = alarm.RelayMemorizingProperty.Value ? (byte)1 : (byte)0; // FSMEMRELAI
            regs[2] = alarm.LedLogicProperty.Value ? (byte)1 : (byte)0;
            regs[3] = alarm.RelayLogicProperty.Value ? (byte)1 : (byte)0;
            regs[4] = (byte)alarm.TriggerModeProperty.Value;
            regs[5] = (byte)alarm.HysteresisTypeProperty.Value;
            regs[6] = (byte)alarm.OnDelayProperty.Value;
            regs[7] = (byte)alarm.OffDelayProperty.Value;
            regs[8] = alarm.TriggerOnRuptureProperty.Value ? (byte)1 : (byte)0;
            // The 1-based input assignment is converted to the device's 0-based byte. A value of 0
            // would wrap to 255.
            regs[9] = (byte)(device.Alarms[alarmId].InputAssignmentProperty.Value - 1.0M);
            ModbusToolkit.FloatToBytes((float)alarm.AlarmThreshold1Property.RawValue, regs, 10);
            ModbusToolkit.FloatToBytes((float)alarm.AlarmThreshold2Property.RawValue, regs, 10 + 4);
            ModbusToolkit.FloatToBytes((float)alarm.HysteresisAmplitudeProperty.RawValue, regs, 10 + 4 + 4);

            // For alarm 4 this is registers 162..172, whose bytes 324..345 CheckWriteByteAllowed
            // accepts.
            WriteRegisters(129 + (alarmId - 1) * 11, 11, regs);
        }

        /// <summary>
        /// Output 1 is 15 registers from 99 and output 2 is 15 registers from 114. Ids other than 1
        /// and 2 throw.
        /// </summary>
        void ReadOutputConfig(int analogOutputId, bool readAll)
		{
			// The lookup runs even when readAll is false, so an index the collection lacks fails
			// here before the readAll test.
			ZENRETIX_AnalogOutput analogOutput = device.AnalogOutputs[analogOutputId];

			if (readAll)
			{
				byte[] regs;
				// The switch is inside the readAll test, so an id other than 1 or 2 throws only
				// when readAll is true.
				switch (analogOutputId)
				{
					case 1:
						regs = ReadRegisters(99, 15);
						break;
					case 2:
						regs = ReadRegisters(114, 15);
						break;
					default:
						throw new Exception("Invalid analogOutputId");
				}

				// Byte 0 is the caliber and byte 1 the 0-based input, matching the coils 1584 and
				// 1592 the single handlers use.
				byte ADDR_SEL_CA = regs[0];
				byte ADDR_AFFECT_AO1 = regs[1];
				float ADDR_OA1_VMIN = ModbusToolkit.BytesToFloat(regs, 2);
				float ADDR_OA1_VMAX = ModbusToolkit.BytesToFloat(regs, 6);

				float ADDR_OA1_VALMIN = ModbusToolkit.BytesToFloat(regs, 10);
				float ADDR_OA1_VALMAX = ModbusToolkit.BytesToFloat(regs, 14);

				byte ADDR_AO1_LIM = regs[18];
				byte ADDR_AO1_SI = regs[19];
				// Byte 20 holds a 16-bit word at register 109 (or 124 for output 2), not a float.
				ushort ADDR_AO1_SH = ModbusToolkit.BytesToUShort(regs, 20);
				float ADDR_AO1_LIM_LOW = ModbusToolkit.BytesToFloat(regs, 22);
				float ADDR_AO1_LIM_HIGH = ModbusToolkit.BytesToFloat(regs, 26);

				// The 0-based input index from the device becomes the 1-based property value.
				analogOutput.InputAssignmentProperty.Update(ADDR_AFFECT_AO1 + 1);
				analogOutput.OutputCaliberProperty.Update(ADDR_SEL_CA);
				analogOutput.OutputLowerCaliberProperty.RawUpdate(ADDR_OA1_VMIN);
				analogOutput.OutputHigherCaliberProperty.RawUpdate(ADDR_OA1_VMAX);
				analogOutput.LowerInputProperty.RawUpdate(ADDR_OA1_VALMIN);
				analogOutput.HigherInputProperty.RawUpdate(ADDR_OA1_VALMAX);
				analogOutput.OutputLimitationProperty.Update(ADDR_AO1_LIM != 0);
				analogOutput.MemorizeLastValueProperty.Update(ADDR_AO1_SI != 0);
				analogOutput.FallbackValueProperty.RawUpdate((int)ADDR_AO1_SH);
				analogOutput.LowerOutputLimitProperty.RawUpdate(ADDR_AO1_LIM_LOW);
				analogOutput.HigherOutputLimitProperty.RawUpdate(ADDR_AO1_LIM_HIGH);
			}
		}
        /// <summary>
        /// The buffer layout mirrors ReadOutputConfig: caliber, input, four range floats, two
        /// flags, the fallback word and two limit floats.
        /// </summary>
        void WriteOutputConfig(int analogOutputId)
        {
            // The buffer is filled from the properties before the id is checked, so a bad id
            // throws only after all property reads.
            var regs = new byte[30];
            ZENRETIX_AnalogOutput analogOutput = device.AnalogOutputs[analogOutputId];

            regs[0] = (byte)analogOutput.OutputCaliberProperty.Value;
            // This is the same 1-based to 0-based conversion the single handler uses for coil 1592
            // or 1832.
            regs[1] = (byte)(analogOutput.InputAssignmentProperty.Value - 1.0M);
            ModbusToolkit.FloatToBytes((float)analogOutput.OutputLowerCaliberProperty.RawValue, regs, 2);
            ModbusToolkit.FloatToBytes((float)analogOutput.OutputHigherCaliberProperty.RawValue, regs, 2 + 4);
            ModbusToolkit.FloatToBytes((float)analogOutput.LowerInputProperty.RawValue, regs, 2 + 4 + 4);
            ModbusToolkit.FloatToBytes((float)analogOutput.HigherInputProperty.RawValue, regs, 2 + 4 + 4 + 4);
            regs[18] = analogOutput.OutputLimitationProperty.Value ? (byte)1 : (byte)0;
            regs[19] = analogOutput.MemorizeLastValueProperty.Value ? (byte)1 : (byte)0;
            // The fallback word goes to byte 20, the register that the fallback handlers write
            // with WriteOneWord.
            ModbusToolkit.UShortToBytes((ushort)analogOutput.FallbackValueProperty.RawValue, regs, 20);
            ModbusToolkit.FloatToBytes((float)analogOutput.LowerOutputLimitProperty.RawValue, regs, 22);

            ModbusToolkit.FloatToBytes((float)analogOutput.HigherOutputLimitProperty.RawValue, regs, 26);

            switch (analogOutputId)
            {
                case 1:
                    WriteRegisters(99, 15, regs);
                    break;
                case 2:
                    WriteRegisters(114, 15, regs);
                    break;
                default:
                    throw new Exception("Invalid analogOutputId");
            }
        }

		/// <summary>
		/// Reads nothing, although ReadEntireConfiguration step 8 and WriteEntireConfiguration
		/// still call it.
		/// </summary>
		void ReadHmiConfig(bool readAll)
		{
		}
		void WriteHmiConfig()
		{
			// N/A
		}

		/// <summary>
		/// Registers 23..26 are read every time, and the address, baud rate and access level are
		/// always refreshed. The remaining settings are copied only when readAll is true.
		/// </summary>
		void ReadProductConfig(bool readAll)
		{
			// 4 registers give 8 bytes, regs[0]..regs[7], covering registers 23..26.
			byte[] regs = ReadRegisters(23, 4);

			// Bytes 0 and 1 are register 23. WriteProductConfig never writes it as a register;
			// address and baud rate change only through ConfigureModbusSlaveAndSpeed.
			byte ADDR_ADRESSE_MODBUS = regs[0];
			byte ADDR_BAUDRATE = regs[1];
			byte AccessLevelByte = regs[2];
			byte ConfigurationAccessByte = regs[3];
			byte MAINTENANCEECRAN = regs[4];
			byte CONTRASTEECRAN = regs[5];
			// Bit 0 enables simulation on input 1 and bit 1 on input 2, matching
			// SimulationEnabledProperty_PropertyWritten.
			byte SIMULATION = regs[6];
			byte AUTOARRET = regs[7];
			// Address, baud rate and access level are overwritten on every call. In
			// WriteEntireConfiguration's readAll=false call, only address and baud rate are saved
			// beforehand.
			device.ModbusAddressProperty.Update(ADDR_ADRESSE_MODBUS);
			device.ModbusBaudrateProperty.Update(ADDR_BAUDRATE);
			device.ConfigurationAccessLevelProperty.Update((int)AccessLevelByte);
			if (readAll)
			{
				device.ConfigurationAccessProperty.Update((int)ConfigurationAccessByte);
				// Display and auto-abort flags are true only for exactly 1. Any other nonzero byte
				// reads as false.
				device.Hmi.MaintainDisplayProperty.Update(MAINTENANCEECRAN == 1);
				device.Hmi.DisplayContrastProperty.Update((int)CONTRASTEECRAN);

				device.AutoAbortSimulationProperty.Update(AUTOARRET == 1);
				if (device.MaxAnalogInputs >= 1)
				{
					device.AnalogInputs[1].SimulationEnabledProperty.Update((SIMULATION & 1) == 1);
				}
				if (device.MaxAnalogInputs >= 2)
				{
					device.AnalogInputs[2].SimulationEnabledProperty.Update((SIMULATION & 2) == 2);
				}
			}
		}
		/// <summary>
		/// The slave address and speed go through the dedicated serial-number-based call, not the
		/// register write. Registers 24..26 then carry the 6 remaining setting bytes.
		/// </summary>
		void WriteProductConfig()
		{
			// The address and baud rate are sent first, before the register write at 24 below.
			ZENRETIX_ModbusBasedDevice.ConfigureModbusSlaveAndSpeed(
				device.Connection,
				(byte)device.ModbusBaudrateProperty.Value,
				(byte)device.ModbusAddressProperty.Value,
				device.SerialNumber
				);

			byte simulation_enabled = 0;
			// Reads SimulationEnabled rather than SimulationEnabledProperty.Value, which the
			// single simulation handler uses.
			if (device.MaxAnalogInputs >= 1 && device.AnalogInputs[1].SimulationEnabled)
				simulation_enabled |= 1;
			if (device.MaxAnalogInputs >= 2 && device.AnalogInputs[2].SimulationEnabled)
				simulation_enabled |= 2;

			// The six bytes fill registers 24, 25 and 26 in the same order as coils 384, 392, 400,
			// 408, 416 and 424.
			byte[] data_1byte = new byte[6];
			data_1byte[0] = (byte)device.ConfigurationAccessLevelProperty.Index;
			data_1byte[1] = (byte)device.ConfigurationAccessProperty.Index;
			data_1byte[2] = device.Hmi.MaintainDisplayProperty.Value ? (byte)1 : (byte)0;
			data_1byte[3] = (byte)device.Hmi.DisplayContrastProperty.Value;
			data_1byte[4] = simulation_enabled;
			data_1byte[5] = device.AutoAbortSimulationProperty.Value ? (byte)1 : (byte)0;

			// None of registers 24..26 is in BrokenRegisters, and their bytes 48..53 pass
			// CheckWriteByteAllowed.
			WriteRegisters(24, 3, data_1byte);
		}

		/// <summary>
		/// Reads the configuration one step per call. It returns the next step number, 0 after the
		/// last step (remapping), and -1 for an unknown step. Alarm, output and HMI steps do
		/// nothing when the device lacks that part.
		/// </summary>
		public override int ReadEntireConfiguration(int step)
		{
			// Example: step 5 reads alarm 4 only if AlarmsCount is at least 4 and returns 6. Step
			// 10 reads the remapping and returns 0.
			switch (step)
			{
				case 0:
					// Step 0 updates the identity properties, including the alarm and output
					// counts, before the steps that test AlarmsCount and AnalogOutputsCount.
					ReadIdentity(true, true);
					return step + 1;
				case 1:
					ReadInputConfig(true);
					return step + 1;
				case 2:
					if (device.AlarmsCount >= 1)
						ReadAlarmConfig(1, true);
					return step + 1;
				case 3:
					if (device.AlarmsCount >= 2)
						ReadAlarmConfig(2, true);
					return step + 1;
				case 4:
					if (device.AlarmsCount >= 3)
						ReadAlarmConfig(3, true);
					return step + 1;
				case 5:
					if (device.AlarmsCount >= 4)
						ReadAlarmConfig(4, true);
					return step + 1;
				case 6:
					if (device.AnalogOutputsCount >= 1)
						ReadOutputConfig(1, true);
					return step + 1;
				case 7:
					if (device.AnalogOutputsCount >= 2)
						ReadOutputConfig(2, true);
					return step + 1;
				case 8:
					if (device.HasHmi)
						ReadHmiConfig(true);
					return step + 1;
				case 9:
					ReadProductConfig(true);
					return step + 1;
				case 10:
					ReadModbusRemapping();
					return 0;
				default:
					return -1;
			}
		}

		/// <summary>
		/// With a single input, the selected voltage, resistance and RTD choices must be in the
		/// device's available lists. Otherwise the write is refused before anything is sent.
		/// </summary>
		void CheckCompatibility()
		{
			// Each check runs only for a single-input device. With two or more inputs the method
			// returns without checking anything.
			if (device.AnalogInputsCount == 1)
			{
				// A -1 from IndexOf means the selected voltage caliber is not in the device's
				// list.
				if (ZENRETIX_Input.IndexOf(device.AnalogInput.VoltageCaliber, device.AnalogInput.AvailableVoltageCalibers) == -1)
				{
					throw new UnsupportedFeatureException("Selected caliber not supported on this device.");
				}
			}

			if (device.AnalogInputsCount == 1)
			{
				if (ZENRETIX_Input.IndexOf(device.AnalogInput.ResistanceCaliber, device.AnalogInput.AvailableResistanceCalibers) == -1)
				{
					throw new UnsupportedFeatureException("Selected caliber not supported on this device.");
				}
			}

			if (device.AnalogInputsCount == 1)
			{
				if (ZENRETIX_Input.IndexOf(device.AnalogInput.RtdSensor, device.AnalogInput.AvailableRtdSensors) == -1)
				{
					throw new UnsupportedFeatureException("Selected sensor not supported on this device.");
				}
			}

		    // For the function, an unsupported choice is detected by IndexOutOfRangeException
		    // rather than a -1 result. The exception is mapped to the same unsupported-feature
		    // error.
		    try
		    {
                if (device.AnalogInputsCount == 1)
                {
                    // The result is discarded. Only an IndexOutOfRangeException from IndexOf
                    // counts as unsupported here, so a -1 result passes this check.
                    ZENRETIX_Input.IndexOf(device.AnalogInput.Function, device.AnalogInput.AvailableFunctions);
                }
		    }
		    catch (IndexOutOfRangeException)
		    {
				throw new UnsupportedFeatureException("Selected function not supported on this device.");
			}
   
		}

		/// <summary>
		/// The identity is read first so the alarm and output counts and the release reflect the
		/// connected device. CheckCompatibility then runs before any register is written.
		/// </summary>
		public override void WriteEntireConfiguration()
		{
			// readAll false skips the tag and comment read, so the locally edited tag and comment
			// survive until WriteIdentity.
			ReadIdentity(false, true);
			CheckCompatibility();

			// The wanted address and baud rate are captured before ReadProductConfig. That call
			// overwrites both properties with the device's current values.
			byte desiredBaudrate = (byte)device.ModbusBaudrateProperty.Value;
			byte desiredAddress = (byte)device.ModbusAddressProperty.Value;

			// This call also refreshes the configuration access level from the device, so
			// WriteProductConfig sends the device's own level back.
			ReadProductConfig(false);

			// If the destination product does not support changing modbus address (etc), 
			// do not write the modbus address.

            if (!device.ModbusAddressProperty.IsReadOnly)
            {
                // The address is only updated locally, so that WriteProductConfig sends it along
                // with the baud rate. The baud rate is written at once through its handler.
                device.ModbusAddressProperty.Update(desiredAddress);
            }
            // If the address is read-only, the baud-rate handler sends the device's current
            // address, which ReadProductConfig just stored.
            if (!device.ModbusBaudrateProperty.IsReadOnly)
            {
                device.ModbusBaudrateProperty.Write(desiredBaudrate);
            }

			// ConfigureModbusSlaveAndSpeed runs again here with the same address and baud rate,
			// followed by the register write at 24.
			WriteProductConfig();
			WriteIdentity();

			// ReadInputConfig(false) reads nothing, so the local input settings are exactly what
			// WriteInputConfig sends.
			ReadInputConfig(false);
			WriteInputConfig();

			if (device.AnalogOutputsCount >= 1)
			{
				// With false, ReadOutputConfig only indexes the output, so the local output values
				// are written as they stand.
				ReadOutputConfig(1, false);
				WriteOutputConfig(1);
			}

			if (device.AnalogOutputsCount >= 2)
			{
				ReadOutputConfig(2, false);
				WriteOutputConfig(2);
			}

			if (device.AlarmsCount >= 1)
			{
				// As with the outputs, the read with false only indexes the alarm before its local
				// values are written.
				ReadAlarmConfig(1, false);
				WriteAlarmConfig(1);
			}
			if (device.AlarmsCount >= 2)
			{
				ReadAlarmConfig(2, false);
				WriteAlarmConfig(2);
			}
			if (device.AlarmsCount >= 3)
			{
				ReadAlarmConfig(3, false);
				WriteAlarmConfig(3);
			}
			if (device.AlarmsCount >= 4)
			{
				ReadAlarmConfig(4, false);
				WriteAlarmConfig(4);
			}
          
			ReadHmiConfig(false);
			WriteHmiConfig();

			// The remapping table is written last, from the property's current entries.
			WriteModbusRemapping();
		}
		#endregion

		/// <summary>
		/// Writes a register range, but registers listed in BrokenRegisters are never sent as
		/// register writes. Each one is sent as two 8-bit coil writes at coil address register*16
		/// and register*16+8. For example, WriteInputConfig writes 27..45. Register 27 becomes
		/// coils 432 and 440. Register 28 goes as a plain register write. Registers 29 and 30
		/// become coils 464/472 and 480/488. The rest continues the same way.
		/// </summary>
		public override bool WriteRegisters(int address, int quantity, byte[] data, int dataOffset)
		{
			// The loop advances address, quantity and dataOffset past each broken register it
			// handles. This is correct only because BrokenRegisters is in ascending order. An
			// unsorted entry would be checked against an address that has already moved past it.
			foreach (int broken in BrokenRegisters)
				if (broken >= address && broken < address + quantity)
				{
					// This can be zero when the range starts on a broken register, as with 27 in
					// WriteInputConfig. The base write is then asked for zero registers.
					int quantity_before_break = broken - address;

					base.WriteRegisters(address, quantity_before_break, data, dataOffset);
					address += quantity_before_break;
					quantity -= quantity_before_break;
					// Each register is 2 bytes in the data buffer, so the offset advances by twice
					// the register count.
					dataOffset += 2 * quantity_before_break;
					// The broken register is written as two 8-bit coil groups
					WriteCoils(address * 16, 8, data, dataOffset);
					// The low byte follows at +8 coils and one byte further in data, so each coil
					// group takes exactly one buffer byte.
					WriteCoils(address * 16 + 8, 8, data, dataOffset + 1);
					// address, quantity and dataOffset now point past the broken register. The
					// next BrokenRegisters entry is tested against this shifted range.
					address += 1;
					quantity -= 1;
					dataOffset += 2;
					// Continue normally with next registers
				}
			// The rest after the last broken register, or the whole range if none falls inside it,
			// goes to the base write. Only this final result is returned.
			return base.WriteRegisters(address, quantity, data, dataOffset);
		}

		/// <summary>
		/// The argument is a byte address, which is register*2 (coil address / 8). Unless an
		/// exception below applies, the following are refused: bytes below 36 (registers 0..17, the
		/// live values read in ReadAllVariables), bytes 92..95 (registers 46..47), the block
		/// 146..197 (registers 73..98, the live status block) and the high ranges.
		/// </summary>
		protected override bool CheckWriteByteAllowed(int byteAddress)
		{
			if (byteAddress < 0)
				return false;

			// Byte 36 is register 18, so the identity block 18..22 is not covered by this rule.
			if (byteAddress < 36)
				return false;

			// Bytes 92..95 are registers 46 and 47, which WriteInputConfig leaves out between its
			// two blocks.
			if (byteAddress == 92 || byteAddress == 92 + 1 || byteAddress == 92 + 2 || byteAddress == 92 + 3)
				return false;

			// These exceptions must be tested before the 146..197 rule, or they would be refused
			// with the rest of that block. Byte 164 is register 82's high byte, which is coil
			// 1312. It takes the alarm-reset and min/max-reset commands.
			if (byteAddress == 164 || // TOR
			    (byteAddress >= 178 && byteAddress <= 181) || // AL_CFG_INDEX:
			    (byteAddress >= 186 && byteAddress <= 189) || // AL_MA_MT_CFG_INDEX
			    (byteAddress >= 194 && byteAddress <= 197) // AL_REBOU_CFG_INDEX
				)
				return true;

			if (byteAddress >= 146 && byteAddress < 198)
				return false;

			// Bytes 1140..11999 are registers 570..5999. Byte 12000 starts register 6000, the
			// remapping area, and 12336 is register 6168, just past the comment.
			if (byteAddress >= 1140 && byteAddress < 12000)
				return false;
			// This range ends at byte 14041, so byte 14042 (register 7021) is allowed again up to
			// 14849, i.e. register 7424.
			if (byteAddress >= 12336 && byteAddress < 14042)
				return false;
            if (byteAddress >= 14850)
				return false;

			// Everything else is writable, including the output blocks at registers 99..128 and
			// the alarm blocks at 129..172.
			return true;
		}

		#region Utils

		/// <summary>
		/// Before a retry, the identity block is re-read without readAll and without its own retry.
		/// This re-syncs with the device before the failed request is repeated.
		/// </summary>
		protected override void PrepareToRetryRequest(int currentTrial)
		{
			// The base preparation runs first, then the identity read. If ProcessIdentityRegion
			// throws there, that exception ends the retry.
			base.PrepareToRetryRequest(currentTrial);
			ReadIdentity(false, false);
		}

		public override int MaxRegistersToReadAtOnce
		{
			get
			{
				int packetSize = device.Connection.PreferredPacketSize;
				// A response carries 3 header bytes (slave address, function code, byte count) and
				// a 2-byte CRC around 2 bytes per register. For example, a 64-byte packet gives
				// (64 - 5) / 2 = 29 registers.
				int potentiallyMax = (packetSize - 3 - 2) / 2;
				// The base limit still caps the result when the packet would allow more registers.
				return Math.Min(potentiallyMax, base.MaxRegistersToReadAtOnce);
			}
		}

		public override int MaxRegistersToWriteAtOnce
		{
			get
			{
				// This is a fixed cap on registers per write request, independent of the packet
				// size used for reads.
				return 8;
			}
	    }

		#endregion

		/// <summary>
		/// Resetting an input's min/max writes the command value 5, 6 or 7 to the byte at coil
		/// 1312. Input ids other than 1..3 throw.
		/// </summary>
		public override void ResetInputMinMax(int inputId)
		{
			switch (inputId)
			{
				case 1:
					WriteEightBits(5, 1312);
					break;
				case 2:
					WriteEightBits(6, 1312);
					break;
				case 3:
					WriteEightBits(7, 1312);
					break;
				default:
					throw new IndexOutOfRangeException();
			}
		}

	    void CalculationScalar2_PropertyWritten(object sender, EventArgs e)
	    {
	        // Register 67 is read-block byte 80 and config2 byte 38.
	        var calc_channel = (ZENRETIX_TELIS_9000_PHO_CALC) device.AnalogInputs[3];
	        float val = (float)calc_channel.CalculationScalar2Property.RawValue;
	        WriteOneFloat(val, 67);
	    }

	    void CalculationScalar1_PropertyWritten(object sender, EventArgs e)
	    {
	        // Register 65 is read-block byte 76 and config2 byte 34.
	        var calc_channel = (ZENRETIX_TELIS_9000_PHO_CALC) device.AnalogInputs[3];
	        float val = (float)calc_channel.CalculationScalar1Property.RawValue;
	        WriteOneFloat(val, 65);
	    }

        void CalculationOperator_PropertyWritten(object sender, EventArgs e)
        {
            var calc_channel = (ZENRETIX_TELIS_9000_PHO_CALC)this.device.AnalogInputs[3];
            // Index, the position in the operator list, is sent. WriteInputConfig puts the same
            // value in config2[5], and ReadInputConfig reads it from block byte 47.
            var data = (byte)calc_channel.CalculationOperatorProperty.Index;
            WriteEightBits(data   , 808);
        }

		/// <summary>
		/// Fills the defaults array from the device's 87-register remapping area at 6000, then
		/// updates the property with the current values and those defaults.
		/// </summary>
		void ReadModbusRemapping()
		{
			// values is passed through unchanged; only defaults is filled from the device.
			decimal[] values = device.RemappingArea;
			decimal[] defaults = device.DefaultRemappingValues;

			byte[] regs = ReadRemappingRegisters(6000, 87);
			// defaults must hold at least regs.Length entries, or the indexing throws
			// IndexOutOfRangeException. Each byte becomes one decimal entry.
			for (int i = 0; i < regs.Length; i++)
			{
				defaults[i] = regs[i];
			}
			device.ModbusRemappingProperty.Update(values, defaults);
		}

		/// <summary>
		/// The byte array is sized from the property. Only the first 87 registers' worth is sent,
		/// starting at 6000.
		/// </summary>
		void WriteModbusRemapping()
		{
			// Each table entry becomes one byte taken from GetY, so the buffer length follows the
			// property's size.
			byte[] regs = new byte[device.ModbusRemappingProperty.Size];
			for (int i = 0; i < regs.Length; i++)
			{
				regs[i] = (byte)device.ModbusRemappingProperty.GetY(i);
			}
			WriteRemappingRegisters(6000, 87, regs);
		}

		void ModbusRemappingProperty_PropertyWritten(object sender, EventArgs e)
		{
			// Any change to the remapping table resends the whole table, not only the changed
			// entry.
			WriteModbusRemapping();
		}
	}
}
