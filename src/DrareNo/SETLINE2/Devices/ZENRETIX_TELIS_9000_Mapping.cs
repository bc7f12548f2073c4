/*
 * Maps a device model onto Modbus registers and coils in both directions. Property-write events on
 * the model's inputs, calculation input, alarms, analog outputs, display, identity and remapping
 * settings are turned into single-byte, float, word or block writes at fixed addresses. Read
 * routines fill the same model back from register blocks laid out the same way. The constructor
 * attaches one handler per setting, gated by the device's maximum counts, and Dispose detaches the
 * same set, so after Dispose model edits no longer reach the device. A full configuration is read
 * step by step through ReadEntireConfiguration and written in one pass by
 * WriteEntireConfiguration, while ReadAllVariables polls live values and the WriteRegisters
 * override splits block writes around registers that have to go out as coils.
 */
using System;
using System.Text;
using DrareNo.SETLINE2;

namespace DrareNo.SETLINE2.Devices
{
	/// <summary>
	/// Every single-byte handler below passes a bit address to WriteEightBits. Register * 16
	/// selects a register's high byte and register * 16 + 8 its low byte, so 440 is the low byte of
	/// register 27. Float handlers pass a register number to WriteOneFloat. With this rule, each
	/// handler address can be checked against the byte offsets used by ReadInputConfig,
	/// ReadAlarmConfig, ReadOutputConfig and ReadProductConfig. Those block routines and the
	/// single-setting handlers must stay aligned when an address changes.
	/// </summary>
	public class ZENRETIX_TELIS_9000_Mapping : ZENRETIX_ModbusMapping
	{
		/// <summary>
		/// Holds the device with its concrete type, the same object handed to the base constructor,
		/// so handlers can reach typed members such as AnalogInputs, Alarms, Hmi and Identity.
		/// Being readonly, it stays the same instance for the life of the mapping, which is what
		/// lets Dispose find the events the constructor subscribed to.
		/// </summary>
		private readonly ZENRETIX_TELIS_9000_A device;

		/// <summary>
		/// The handlers below are attached only for inputs, alarms and outputs the device can have.
		/// Dispose detaches them under the same conditions.
		/// </summary>
		public ZENRETIX_TELIS_9000_Mapping(ZENRETIX_TELIS_9000_A dev):base(dev)
		{
			// Set before any subscription, because every line below reaches the device's
			// properties through this field rather than through the constructor argument.
			device = dev;

            // remapping
            device.ModbusAddressProperty.PropertyWritten += new EventHandler(ModbusAddressProperty_PropertyWritten);
            // Address and baud rate get separate handlers, but both handlers send the same pair of
            // values. These top-level subscriptions, like the display and comment ones at the end,
            // are made whatever the device's maximum counts are.
            device.ModbusBaudrateProperty.PropertyWritten += new EventHandler(ModbusBaudrateProperty_PropertyWritten);

            device.AutoAbortSimulationProperty.PropertyWritten += new EventHandler(AutoAbortSimulationProperty_PropertyWritten);
			device.ConfigurationAccessProperty.PropertyWritten += new EventHandler(ConfigurationAccessProperty_PropertyWritten);
			device.ConfigurationAccessLevelProperty.PropertyWritten += new EventHandler(ConfigurationAccessLevelProperty_PropertyWritten);
            device.ModbusRemappingProperty.PropertyWritten += new EventHandler(ModbusRemappingProperty_PropertyWritten);
            // The input count handler is attached even when MaxAnalogInputs is 0. It writes the
            // high byte of register 27, which ReadInputConfig reads back as its first byte.
            device.Identity.AnalogInputsCountProperty.PropertyWritten += new EventHandler(AnalogInputsCountProperty_PropertyWritten);
            // Input 1 is reached through device.AnalogInput here and in most of its handlers. When
            // MaxAnalogInputs is 0, none of the input handlers is attached, so edits to input
            // settings stay in the model.
            if (device.MaxAnalogInputs >= 1)
            {
                device.AnalogInput.SimulatedValueProperty.PropertyWritten += new EventHandler(ch1_SimulatedValueProperty_PropertyWritten);
                // The same simulation handler is attached again for input 2 below. It ignores its
                // sender and rebuilds the whole bitmask, so the byte sent does not depend on which
                // input fired.
                device.AnalogInput.SimulationEnabledProperty.PropertyWritten += new EventHandler(SimulationEnabledProperty_PropertyWritten);
                device.AnalogInput.MeasuredValueLowerCaliberProperty.PropertyWritten += new EventHandler(ch1_MeasuredValueLowerCaliberProperty_PropertyWritten);
                device.AnalogInput.MeasuredValueHigherCaliberProperty.PropertyWritten += new EventHandler(ch1_MeasuredValueHigherCaliberProperty_PropertyWritten);
                device.AnalogInput.FormattedValueLowerLimitProperty.PropertyWritten += new EventHandler(ch1_FormattedValueLowerLimitProperty_PropertyWritten);
                device.AnalogInput.FormattedValueHigherLimitProperty.PropertyWritten += new EventHandler(ch1_FormattedValueHigherLimitProperty_PropertyWritten);
                device.AnalogInput.CutOffEnabledProperty.PropertyWritten += new EventHandler(ch1_CutOffEnabledProperty_PropertyWritten);
                device.AnalogInput.CutOffValueProperty.PropertyWritten += new EventHandler(ch1_FormattedValueCutOffProperty_PropertyWritten);
                device.AnalogInput.FormattedValueOffsetProperty.PropertyWritten += new EventHandler(ch1_FormattedValueOffsetProperty_PropertyWritten);
                device.AnalogInput.FormattedValueFilterProperty.PropertyWritten += new EventHandler(ch1_FormattedValueFilterProperty_PropertyWritten);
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
                // A change to either segment table sends the whole table again through a base
                // class helper, not one entry. The addresses match the ones ReadInputConfig and
                // WriteInputConfig use for the same tables.
                device.AnalogInput.ProcessInputSegmentsProperty.PropertyWritten += new EventHandler(LinearizationPointsProperty_PropertyWritten);
                device.AnalogInput.ResistanceSegmentsProperty.PropertyWritten += new EventHandler(ResLinearizationProperty_PropertyWritten);
            }
            //input 2
            if (device.MaxAnalogInputs >= 2)
            {
                // Input 2 is expected to be of the AI2 type and input 3 of the CALC type. The
                // casts throw if it is otherwise.
                ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
                // Each input 2 handler casts AnalogInputs[2] again when it runs rather than
                // keeping this local, so the handlers work from whatever object AnalogInputs[2]
                // returns at that time.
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
                // The calculation input contributes only three settings. The operator goes to bit
                // 808, the low byte of register 50, and the two scalars go to registers 65 and 67,
                // all inside the block that WriteInputConfig sends at 48.
                ZENRETIX_TELIS_9000_CALC ai = (ZENRETIX_TELIS_9000_CALC)device.AnalogInputs[3];
                ai.CalculationOperatorProperty.PropertyWritten += new EventHandler(CalculationOperator_PropertyWritten);
                ai.CalculationScalar1Property.PropertyWritten += new EventHandler(CalculationScalar1_PropertyWritten);
                ai.CalculationScalar2Property.PropertyWritten += new EventHandler(CalculationScalar2_PropertyWritten);
            }
            // alarms
            if (device.MaxAlarms >= 1)
            {
                // Alarm handlers are separate methods per alarm because each one hard-codes its
                // alarm index and addresses. Alarm n's byte settings start at bit (129 + 11 * (n -
                // 1)) * 16, so alarm 1 starts at 2064 and alarm 2 at 2240.
                device.Alarms[1].RelayMemorizingProperty.PropertyWritten += new EventHandler(AL1_RelayMemorizingProperty_PropertyWritten);
                device.Alarms[1].AlarmMemorizingProperty.PropertyWritten += new EventHandler(AL1_AlarmMemorizingProperty_PropertyWritten);
                device.Alarms[1].LedLogicProperty.PropertyWritten += new EventHandler(AL1_LedLogicProperty_PropertyWritten);
                device.Alarms[1].RelayLogicProperty.PropertyWritten += new EventHandler(AL1_RelayLogicProperty_PropertyWritten);
                device.Alarms[1].TriggerModeProperty.PropertyWritten += new EventHandler(AL1_TriggerModeProperty_PropertyWritten);
                device.Alarms[1].TriggerOnRuptureProperty.PropertyWritten += new EventHandler(AL1_TriggerOnRuptureProperty_PropertyWritten);
                // The same property is refreshed from the live memorized bitmask in
                // ReadAllVariables. When it is written as false, this handler sends the alarm's
                // number as a command to bit 1312.
                device.Alarms[1].MemorizedAlarmStateProperty.PropertyWritten += new EventHandler(AL1_MemorizedAlarmStateProperty_PropertyWritten);
                device.Alarms[1].AlarmThreshold1Property.PropertyWritten += new EventHandler(AL1_AlarmThreshold1Property_PropertyWritten);
                device.Alarms[1].AlarmThreshold2Property.PropertyWritten += new EventHandler(AL1_AlarmThreshold2Property_PropertyWritten);
                device.Alarms[1].OnDelayProperty.PropertyWritten += new EventHandler(AL1_OnDelayProperty_PropertyWritten);
                device.Alarms[1].OffDelayProperty.PropertyWritten += new EventHandler(AL1_OffDelayProperty_PropertyWritten);
                device.Alarms[1].HysteresisTypeProperty.PropertyWritten += new EventHandler(AL1_HysteresisTypeProperty_PropertyWritten);
                device.Alarms[1].HysteresisAmplitudeProperty.PropertyWritten += new EventHandler(AL1_HysteresisAmplitudeProperty_PropertyWritten);
                device.Alarms[1].InputAssignmentProperty.PropertyWritten += new EventHandler(AL1_AnalogInputAssignmentProperty_PropertyWritten);
            }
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
            
			// analog outputs
            if (device.MaxAnalogOutputs >= 1)
            {
                // Output 1's block starts at register 99 and output 2's at 114. The caliber byte
                // is each block's first high byte, at bit 99 * 16 = 1584 or 114 * 16 = 1824.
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
			

			// The display and comment handlers are attached whatever the device's counts are, like
			// the address, baud rate and access settings at the top.
			device.Hmi.MaintainDisplayProperty.PropertyWritten += new EventHandler(MaintainDisplayProperty_PropertyWritten);
			device.Hmi.TagProperty.PropertyWritten += new EventHandler(TagProperty_PropertyWritten);
			device.Hmi.DisplayContrastProperty.PropertyWritten += new EventHandler(DisplayContrastProperty_PropertyWritten);
			device.Identity.CommentProperty.PropertyWritten += new EventHandler(CommentProperty_PropertyWritten);
		}

		/// <summary>
		/// Removal with new delegates works because delegates to the same method on the same
		/// instance compare equal.
		/// </summary>
		public override void Dispose()
		{
            // remapping
            device.ModbusAddressProperty.PropertyWritten -= new EventHandler(ModbusAddressProperty_PropertyWritten);
            // The removals mirror the constructor line for line. A handler added there without a
            // matching removal here would stay attached and keep writing to the device after
            // Dispose.
            device.ModbusBaudrateProperty.PropertyWritten -= new EventHandler(ModbusBaudrateProperty_PropertyWritten);

            device.AutoAbortSimulationProperty.PropertyWritten -= new EventHandler(AutoAbortSimulationProperty_PropertyWritten);
			device.ConfigurationAccessProperty.PropertyWritten -= new EventHandler(ConfigurationAccessProperty_PropertyWritten);
			device.ConfigurationAccessLevelProperty.PropertyWritten -= new EventHandler(ConfigurationAccessLevelProperty_PropertyWritten);
            device.ModbusRemappingProperty.PropertyWritten -= new EventHandler(ModbusRemappingProperty_PropertyWritten);
            device.Identity.AnalogInputsCountProperty.PropertyWritten -= new EventHandler(AnalogInputsCountProperty_PropertyWritten);
            // The Max* conditions are evaluated again at dispose time. They must give the same
            // results as at construction for the set removed to match the set added.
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
            //input 2            
            if (device.MaxAnalogInputs >= 2)
            {
                // This repeats the constructor's cast. If input 2 is not of the AI2 type it throws
                // here as well, and the removals after this point do not run.
                ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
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
                ZENRETIX_TELIS_9000_CALC ai = (ZENRETIX_TELIS_9000_CALC)device.AnalogInputs[3];
                ai.CalculationOperatorProperty.PropertyWritten -= new EventHandler(CalculationOperator_PropertyWritten);
                ai.CalculationScalar1Property.PropertyWritten -= new EventHandler(CalculationScalar1_PropertyWritten);
                ai.CalculationScalar2Property.PropertyWritten -= new EventHandler(CalculationScalar2_PropertyWritten);
            }
            // alarms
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

            // analog outputs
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


            // The HMI and identity handlers come off last, after all the conditional blocks,
            // matching the order in the constructor.
            device.Hmi.MaintainDisplayProperty.PropertyWritten -= new EventHandler(MaintainDisplayProperty_PropertyWritten);
            device.Hmi.TagProperty.PropertyWritten -= new EventHandler(TagProperty_PropertyWritten);
            device.Hmi.DisplayContrastProperty.PropertyWritten -= new EventHandler(DisplayContrastProperty_PropertyWritten);
            device.Identity.CommentProperty.PropertyWritten -= new EventHandler(CommentProperty_PropertyWritten);
		}

        #region Event handlers

        /// <summary>
        /// Sends the count to bit 432, the high byte of register 27. ReadInputConfig reads that
        /// byte as regs[0], and WriteInputConfig fills regs[0] with the same conversion. A model
        /// count of 2 goes out as 1. A count of 0 would become 255 in an unchecked context.
        /// </summary>
        private void AnalogInputsCountProperty_PropertyWritten(object sender, EventArgs e)
        {
            int val = (int)this.device.Identity.AnalogInputsCountProperty.Value;
            // The device stores the count minus one, so a model value of 1 is written as 0.
            byte b = (byte)(val - 1);
            base.WriteEightBits(b, 432);
        }

        /// <summary>
        /// Bit 384 is the high byte of register 24. That is byte 2 of the ReadProductConfig buffer
        /// and the first byte that WriteProductConfig sends.
        /// </summary>
        private void ConfigurationAccessLevelProperty_PropertyWritten(object sender, EventArgs args)
        {
            // The access settings are written as their list index, not their value.
            byte value = (byte)device.ConfigurationAccessLevelProperty.Index;
            base.WriteEightBits(value, 384);
        }

        /// <summary>
        /// Bit 392 is the low byte of register 24, which ReadProductConfig reads as uscm and
        /// WriteProductConfig fills from the same Index.
        /// </summary>
        private void ConfigurationAccessProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.ConfigurationAccessProperty.Index;
            base.WriteEightBits(value, 392);
        }

        /// <summary>
        /// Bit 424 is the low byte of register 26, the last byte of the product block. True goes
        /// out as 1 and false as 0. ReadProductConfig takes only a byte of exactly 1 as true.
        /// </summary>
        private void AutoAbortSimulationProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.AutoAbortSimulationProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 424);
        }

        private void PotentiometerCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            throw new Exception("not supported");
        }

        /// <summary>
        /// Runs on any change to the process segment table. The start register and register count
        /// are the same ones ReadInputConfig and WriteInputConfig use, so a change to either value
        /// has to be made in all three places.
        /// </summary>
        private void LinearizationPointsProperty_PropertyWritten(object sender, EventArgs args)
        {
            // Process segments start at register 2768 and span 174 registers.
            base.WriteProcessInputSegments(device.AnalogInput.ProcessInputSegmentsProperty, 2768, 174);
        }

        /// <summary>
        /// Uses the same release guard as ReadInputConfig and WriteInputConfig. On an earlier
        /// release the edited table stays only in the model and nothing is sent.
        /// </summary>
        private void ResLinearizationProperty_PropertyWritten(object sender, EventArgs args)
        {
            // Resistance segments only exist on release 'B' and later. Older devices skip the
            // write.
            if (this.device.Identity.Release >= 'B')
            {
                base.WriteResistanceInputSegments(device.AnalogInput.ResistanceSegmentsProperty, 7021, 7023);
            }
        }

        /// <summary>
        /// Bit 504 is the low byte of register 31, byte 9 of the input 1 block. The value is cast
        /// to byte, so only its low 8 bits are sent.
        /// </summary>
        private void ch1_FormattedValueDecimalsProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)this.device.AnalogInput.FormattedValueDecimalsProperty.Value;
            base.WriteEightBits(value, 504);
        }

        /// <summary>
        /// Input 2's decimals go to bit 776, the low byte of register 48. That is byte 43 of the
        /// ReadInputConfig buffer and offset 1 of the second block WriteInputConfig sends.
        /// </summary>
        private void ch2_FormattedValueDecimalsProperty_PropertyWritten(object sender, EventArgs e)
        {
            ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
            byte value = (byte)ai2.FormattedValueDecimalsProperty.Value;
            base.WriteEightBits(value, 776);
        }

        /// <summary>
        /// Bit 520 is the low byte of register 32, byte 11 of the input 1 block. Register 32 is
        /// also one of the registers WriteRegisters splits out of block writes.
        /// </summary>
        private void ExternalColdJunctionCompensationProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = this.device.AnalogInput.ExternalColdJunctionCompensationProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 520);
        }

        /// <summary>
        /// Bit 512 is the high byte of register 32, byte 10 of the input 1 block, read back as tu.
        /// </summary>
        private void TemperatureUnitProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)this.device.AnalogInput.TemperatureUnitProperty.Value;
            base.WriteEightBits(value, 512);
        }

        #region Modbus remapping
        /// <summary>
        /// Sends both values as they currently stand in the model, so the order in which address
        /// and baud rate are edited does not matter. Each edit sends the pair again. Both values
        /// are cast to byte.
        /// </summary>
        private void ModbusAddressProperty_PropertyWritten(object sender, EventArgs e)
        {
            // Both address and baud rate are sent together, so a change to either one reapplies
            // both, keyed by serial number.
            ZENRETIX_ModbusBasedDevice.ConfigureModbusSlaveAndSpeed(device.Connection, (byte)device.ModbusBaudrateProperty.Value,
                (byte)device.ModbusAddressProperty.Value, device.SerialNumber);
        }

        /// <summary>
        /// Identical to the address handler, so an edit to either one sends the current pair.
        /// </summary>
        private void ModbusBaudrateProperty_PropertyWritten(object sender, EventArgs e)
        {
            ZENRETIX_ModbusBasedDevice.ConfigureModbusSlaveAndSpeed(device.Connection, (byte)device.ModbusBaudrateProperty.Value,
                (byte)device.ModbusAddressProperty.Value, device.SerialNumber);
        }
        #endregion

        /// <summary>
        /// Public entry point that sends the type and then the caliber, to the same addresses the
        /// MeasuredValueType and CurrentCaliber handlers use. It only writes to the device and does
        /// not update either model property, so the model keeps whatever values it already had.
        /// </summary>
        public void WriteTypeAndCaliber(byte typ, byte cal)
        {
            // The type and caliber are written as two separate bytes, type at 440 and caliber at
            // 448. Together they form register 27 and the high byte of register 28.
            System.Console.WriteLine("WriteTypeAndCaliber");
            base.WriteEightBits(typ, 440);
            base.WriteEightBits(cal, 448);

        }

        

        /// <summary>
        /// Sends input 1's measured type to bit 440, the low byte of register 27, byte 1 of the
        /// input block and unit_type in ReadInputConfig.
        /// </summary>
        private void MeasuredValueTypeProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte val = (byte)device.AnalogInput.MeasuredValueTypeProperty.Value;
            base.WriteEightBits(val, 440);
        }

        /// <summary>
        /// Input 1's current caliber goes to bit 448, the high byte of register 28, byte 2 of the
        /// input block and mcal in ReadInputConfig.
        /// </summary>
        private void ch1_CurrentCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)this.device.AnalogInput.CurrentCaliberProperty.Value;
            base.WriteEightBits(value, 448);
        }

        /// <summary>
        /// Input 2 has only a current caliber. It goes to bit 768, the high byte of register 48,
        /// which is the first byte of input 2's block and ch2_range in ReadInputConfig.
        /// </summary>
        private void ch2_CurrentCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
            byte value = (byte)ai2.CurrentCaliberProperty.Value;
            base.WriteEightBits(value, 768);
        }

        /// <summary>
        /// Bit 456 is the low byte of register 28, byte 3 of the input block, read back as vcal.
        /// </summary>
        private void VoltageCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)this.device.AnalogInput.VoltageCaliberProperty.Value;
            base.WriteEightBits(value, 456);
        }

        /// <summary>
        /// Bit 464 is the high byte of register 29, byte 4 of the input block. Register 29 is also
        /// one of the registers WriteRegisters splits out of block writes.
        /// </summary>
        private void ResistanceCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)this.device.AnalogInput.ResistanceCaliberProperty.Value;
            base.WriteEightBits(value, 464);
        }

        /// <summary>
        /// Bit 472 is the low byte of register 29, byte 5 of the input block, read back as rtd.
        /// </summary>
        private void RtdSensorProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)this.device.AnalogInput.RtdSensorProperty.Value;
            base.WriteEightBits(value, 472);
        }

        /// <summary>
        /// Bit 480 is the high byte of register 30, byte 6 of the input block. Register 30 is
        /// another register that WriteRegisters splits out.
        /// </summary>
        private void ThermocoupleProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)this.device.AnalogInput.ThermocoupleProperty.Value;
            base.WriteEightBits(value, 480);
        }

        /// <summary>
        /// Bit 488 is the low byte of register 30, byte 7 of the input block, read back as fmode.
        /// </summary>
        private void FormattedValueFunctionProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.AnalogInput.FormattedValueFunctionProperty.Value;
            base.WriteEightBits(value, 488);
        }

        /// <summary>
        /// Register 40 is byte 26 of the ReadInputConfig buffer and the same offset
        /// WriteInputConfig fills, so the handler and the block transfer stay aligned.
        /// </summary>
        private void ch1_FormattedValueHigherLimitProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)this.device.AnalogInput.FormattedValueHigherLimitProperty.RawValue;
            // A float spans two registers, so input 1 limits use registers 38/39 and 40/41, and
            // input 2 limits use 55-58.
            base.WriteOneFloat(f, 40);
        }

        /// <summary>
        /// Register 57 is byte 60 of the ReadInputConfig buffer and offset 18 of the second block
        /// WriteInputConfig sends at register 48.
        /// </summary>
        private void ch2_FormattedValueHigherLimitProperty_PropertyWritten(object sender, EventArgs args)
        {
            ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
            float f = (float)ai2.FormattedValueHigherLimitProperty.RawValue;
            base.WriteOneFloat(f, 57);
        }

        /// <summary>
        /// Register 38 is byte 22 of the input 1 block, the first of the two limit floats.
        /// </summary>
        private void ch1_FormattedValueLowerLimitProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)this.device.AnalogInput.FormattedValueLowerLimitProperty.RawValue;
            base.WriteOneFloat(f, 38);
        }

        /// <summary>
        /// Register 55 is offset 14 of the block WriteInputConfig sends at 48, and byte 56 of the
        /// ReadInputConfig buffer.
        /// </summary>
        private void ch2_FormattedValueLowerLimitProperty_PropertyWritten(object sender, EventArgs args)
        {
            ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
            float f = (float)ai2.FormattedValueLowerLimitProperty.RawValue;
            base.WriteOneFloat(f, 55);
        }

        /// <summary>
        /// Register 36 is byte 18 of the input 1 block, the second float after the fourteen
        /// single-byte settings.
        /// </summary>
        private void ch1_MeasuredValueHigherCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)this.device.AnalogInput.MeasuredValueHigherCaliberProperty.RawValue;
            base.WriteOneFloat(f, 36);
        }

        /// <summary>
        /// Register 53 is offset 10 of input 2's write block and byte 52 of the ReadInputConfig
        /// buffer.
        /// </summary>
        private void ch2_MeasuredValueHigherCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
            float f = (float)ai2.MeasuredValueHigherCaliberProperty.RawValue;
            base.WriteOneFloat(f, 53);
        }

        /// <summary>
        /// Register 34 is byte 14 of the input 1 block, the first float after the fourteen
        /// single-byte settings at registers 27 to 33.
        /// </summary>
        private void ch1_MeasuredValueLowerCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)this.device.AnalogInput.MeasuredValueLowerCaliberProperty.RawValue;
            base.WriteOneFloat(f, 34);
        }

        /// <summary>
        /// Register 51 is offset 6 of input 2's write block. Offset 5, just before it, holds the
        /// calculation operator.
        /// </summary>
        private void ch2_MeasuredValueLowerCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
            float f = (float)ai2.MeasuredValueLowerCaliberProperty.RawValue;
            base.WriteOneFloat(f, 51);
        }

        /// <summary>
        /// Register 44 holds the last float of input 1's 19-register block, which runs from 27 to
        /// 45.
        /// </summary>
        private void ch1_FormattedValueOffsetProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)this.device.AnalogInput.FormattedValueOffsetProperty.RawValue;
            base.WriteOneFloat(f, 44);
        }

        /// <summary>
        /// Register 61 is offset 26 of input 2's write block, the last float of input 2's settings.
        /// </summary>
        private void ch2_FormattedValueOffsetProperty_PropertyWritten(object sender, EventArgs args)
        {
            ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
            float f = (float)ai2.FormattedValueOffsetProperty.RawValue;
            base.WriteOneFloat(f, 61);
        }

        /// <summary>
        /// Input 1's cut-off value goes to register 42, byte 30 of the input block. The enable flag
        /// for it is a separate byte at bit 528.
        /// </summary>
        private void ch1_FormattedValueCutOffProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)this.device.AnalogInput.CutOffValueProperty.RawValue;
            base.WriteOneFloat(f, 42);
        }

        /// <summary>
        /// Register 59 is offset 22 of input 2's write block and byte 64 of the ReadInputConfig
        /// buffer.
        /// </summary>
        private void ch2_FormattedValueCutOffProperty_PropertyWritten(object sender, EventArgs args)
        {
            ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
            float f = (float)ai2.CutOffValueProperty.RawValue;
            base.WriteOneFloat(f, 59);
        }

        /// <summary>
        /// Bit 528 is the high byte of register 33, byte 12 of the input 1 block, read back as
        /// lcen.
        /// </summary>
        private void ch1_CutOffEnabledProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.AnalogInput.CutOffEnabledProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 528);
        }

        /// <summary>
        /// Bit 792 is the low byte of register 49, byte 45 of the ReadInputConfig buffer and offset
        /// 3 of input 2's write block.
        /// </summary>
        private void ch2_CutOffEnabledProperty_PropertyWritten(object sender, EventArgs args)
        {
            ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
            byte value = ai2.CutOffEnabledProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 792);
        }

        /// <summary>
        /// Reads the value through AnalogInputs[1] rather than device.AnalogInput. Register 97
        /// covers byte addresses 194 to 197, one of the exceptions that CheckWriteByteAllowed
        /// returns true for inside its 146 to 197 range.
        /// </summary>
        private void ch1_SimulatedValueProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.AnalogInputs[1].SimulatedValueProperty.RawValue;
            // The simulated value for input 1 is at 97 and for input 2 at 93, the same place where
            // ReadAllVariables reads them back.
            base.WriteOneFloat(f, 97);
        }

        /// <summary>
        /// Register 93 covers byte addresses 186 to 189, another exception in
        /// CheckWriteByteAllowed. It is also byte 40 of the second ReadAllVariables buffer.
        /// </summary>
        private void ch2_SimulatedValueProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.AnalogInputs[2].SimulatedValueProperty.RawValue;
            base.WriteOneFloat(f, 93);
        }

        /// <summary>
        /// With input 1 simulated and input 2 not, b is 1. With only input 2 it is 2, and with both
        /// it is 3. The byte goes to bit 416, the high byte of register 26, which ReadProductConfig
        /// reads as vtype.
        /// </summary>
        private void SimulationEnabledProperty_PropertyWritten(object sender, EventArgs e)
        {
            // Both inputs share this handler, so the whole bitmask is rebuilt from both inputs on
            // every change.
            byte b = 0;
            if (device.MaxAnalogInputs >= 1 && device.AnalogInputs[1].SimulationEnabledProperty.Value)
                b |= 1;
            if (device.MaxAnalogInputs >= 2 && device.AnalogInputs[2].SimulationEnabledProperty.Value)
                b |= 2;
            base.WriteEightBits(b, 416);
        }

        /// <summary>
        /// Bit 536 is the low byte of register 33, byte 13 of the input 1 block, and the last
        /// single-byte setting before the floats.
        /// </summary>
        private void ch1_FormattedValueFilterProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)this.device.AnalogInput.FormattedValueFilterProperty.Value;
            base.WriteEightBits(value, 536);
        }

        /// <summary>
        /// Bit 800 is the high byte of register 50. It is byte 46 of the ReadInputConfig buffer and
        /// offset 4 of input 2's write block.
        /// </summary>
        private void ch2_FormattedValueFilterProperty_PropertyWritten(object sender, EventArgs args)
        {
            ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
            byte value = (byte)ai2.FormattedValueFilterProperty.Value;
            base.WriteEightBits(value, 800);
        }

        /// <summary>
        /// The resolution setting is a boolean sent as 1 or 0 to bit 496, the high byte of register
        /// 31, byte 8 of the input block.
        /// </summary>
        private void ch1_FormattedValueResolutionProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = this.device.AnalogInput.FormattedValueResolutionProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 496);
        }

        /// <summary>
        /// Bit 784 is the high byte of register 49 and offset 2 of input 2's write block.
        /// </summary>
        private void ch2_FormattedValueResolutionProperty_PropertyWritten(object sender, EventArgs args)
        {
            ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
            byte value = ai2.FormattedValueResolutionProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 784);
        }

        /// <summary>
        /// Register 138 is byte 18 of alarm 1's 11-register block at 129, the last float in that
        /// block.
        /// </summary>
        private void AL1_HysteresisAmplitudeProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.Alarms[1].HysteresisAmplitudeProperty.RawValue;
            base.WriteOneFloat(f, 138);
        }

        /// <summary>
        /// Bit 2104 is the low byte of register 131, byte 5 of alarm 1's block, read back as hstm.
        /// </summary>
        private void AL1_HysteresisTypeProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[1].HysteresisTypeProperty.Value;
            base.WriteEightBits(value, 2104);
        }

        /// <summary>
        /// Bit 2112 is the high byte of register 132, byte 6 of the block. The value is cast to
        /// byte, so a delay above 255 keeps only its low 8 bits in an unchecked context.
        /// </summary>
        private void AL1_OnDelayProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[1].OnDelayProperty.Value;
            base.WriteEightBits(value, 2112);
        }

        /// <summary>
        /// Bit 2120 is the low byte of register 132, byte 7 of alarm 1's block.
        /// </summary>
        private void AL1_OffDelayProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[1].OffDelayProperty.Value;
            base.WriteEightBits(value, 2120);
        }

        /// <summary>
        /// Bit 2096 is the high byte of register 131, byte 4 of alarm 1's block, read back as rstm.
        /// </summary>
        private void AL1_TriggerModeProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[1].TriggerModeProperty.Value;
            base.WriteEightBits(value, 2096);
        }

        /// <summary>
        /// Bit 2128 is the high byte of register 133, byte 8 of the block.
        /// </summary>
        private void AL1_TriggerOnRuptureProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[1].TriggerOnRuptureProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2128);
        }

        /// <summary>
        /// Bit 2136 is the low byte of register 133, byte 9 of the block, where ReadAlarmConfig
        /// reads alti. An assignment of 0 would become 255 in an unchecked context.
        /// </summary>
        private void AL1_AnalogInputAssignmentProperty_PropertyWritten(object sender, EventArgs args)
        {
            // The model counts from 1 and the device from 0, so assignment 1 is written as 0.
            byte value = (byte)(device.Alarms[1].InputAssignmentProperty.Value - 1);

            base.WriteEightBits(value, 2136);
        }

        /// <summary>
        /// Bit 2064 is the high byte of register 129, the very first byte of alarm 1's block.
        /// </summary>
        private void AL1_AlarmMemorizingProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[1].AlarmMemorizingProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2064);
        }

        /// <summary>
        /// Bit 2072 is the low byte of register 129, byte 1 of the block, read back as storel.
        /// </summary>
        private void AL1_RelayMemorizingProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[1].RelayMemorizingProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2072);
        }

        /// <summary>
        /// Bit 2080 is the high byte of register 130, byte 2 of alarm 1's block.
        /// </summary>
        private void AL1_LedLogicProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[1].LedLogicProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2080);
        }

        /// <summary>
        /// Bit 2088 is the low byte of register 130, byte 3 of alarm 1's block.
        /// </summary>
        private void AL1_RelayLogicProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[1].RelayLogicProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2088);
        }

        /// <summary>
        /// Bit 1312 is the high byte of register 82, byte address 164, which CheckWriteByteAllowed
        /// lets through inside its 146 to 197 range.
        /// </summary>
        private void AL1_MemorizedAlarmStateProperty_PropertyWritten(object sender, EventArgs args)
        {
            // The clear command is only sent when the memorized state is set to false. Setting it
            // to true writes nothing.
            if (device.Alarms[1].MemorizedAlarmStateProperty.Value == false)
            {
                // The value 1 selects alarm 1. The other alarm handlers send 2, 3 and 4 to the
                // same byte.
                base.WriteEightBits(1, 1312);
            }
        }

        /// <summary>
        /// Register 134 is byte 10 of alarm 1's block, that is, 129 + 5.
        /// </summary>
        private void AL1_AlarmThreshold1Property_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.Alarms[1].AlarmThreshold1Property.RawValue;
            base.WriteOneFloat(f, 134);
        }

        /// <summary>
        /// Register 136 is byte 14 of alarm 1's block.
        /// </summary>
        private void AL1_AlarmThreshold2Property_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.Alarms[1].AlarmThreshold2Property.RawValue;
            base.WriteOneFloat(f, 136);
        }

        /// <summary>
        /// Alarm 2's block starts at register 140, 11 registers after alarm 1's, so each of its bit
        /// addresses is alarm 1's plus 11 * 16 = 176. For example, 2104 + 176 = 2280.
        /// </summary>
        private void AL2_HysteresisTypeProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[2].HysteresisTypeProperty.Value;
            base.WriteEightBits(value, 2280);
        }

        /// <summary>
        /// 2112 + 176 = 2288, the high byte of register 143.
        /// </summary>
        private void AL2_OnDelayProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[2].OnDelayProperty.Value;
            base.WriteEightBits(value, 2288);
        }

        /// <summary>
        /// 2120 + 176 = 2296, byte 7 of alarm 2's block.
        /// </summary>
        private void AL2_OffDelayProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[2].OffDelayProperty.Value;
            base.WriteEightBits(value, 2296);
        }

        /// <summary>
        /// 2096 + 176 = 2272, byte 4 of alarm 2's block.
        /// </summary>
        private void AL2_TriggerModeProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[2].TriggerModeProperty.Value;
            base.WriteEightBits(value, 2272);
        }

        /// <summary>
        /// 2128 + 176 = 2304, byte 8 of alarm 2's block.
        /// </summary>
        private void AL2_TriggerOnRuptureProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[2].TriggerOnRuptureProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2304);
        }

        /// <summary>
        /// 2064 + 176 = 2240, the first byte of alarm 2's block.
        /// </summary>
        private void AL2_AlarmMemorizingProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[2].AlarmMemorizingProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2240);
        }

        private void AL2_RelayMemorizingProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[2].RelayMemorizingProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2248);
        }

        private void AL2_LedLogicProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[2].LedLogicProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2256);
        }

        private void AL2_RelayLogicProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[2].RelayLogicProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2264);
        }

        /// <summary>
        /// A false value sends 2, naming alarm 2 in the shared command byte.
        /// </summary>
        private void AL2_MemorizedAlarmStateProperty_PropertyWritten(object sender, EventArgs args)
        {
            if (device.Alarms[2].MemorizedAlarmStateProperty.Value == false)
            {
                base.WriteEightBits(2, 1312);
            }
        }

        /// <summary>
        /// Register 145 is 140 + 5, byte 10 of alarm 2's block.
        /// </summary>
        private void AL2_AlarmThreshold1Property_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.Alarms[2].AlarmThreshold1Property.RawValue;
            base.WriteOneFloat(f, 145);
        }

        /// <summary>
        /// Register 147 is byte 14 of alarm 2's block.
        /// </summary>
        private void AL2_AlarmThreshold2Property_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.Alarms[2].AlarmThreshold2Property.RawValue;
            base.WriteOneFloat(f, 147);
        }

        /// <summary>
        /// Register 149 is byte 18 of alarm 2's block, the last float.
        /// </summary>
        private void AL2_HysteresisAmplitudeProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.Alarms[2].HysteresisAmplitudeProperty.RawValue;
            base.WriteOneFloat(f, 149);
        }

        /// <summary>
        /// 2136 + 176 = 2312, byte 9 of alarm 2's block.
        /// </summary>
        private void AL2_AnalogInputAssignmentProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)(device.Alarms[2].InputAssignmentProperty.Value - 1);

            base.WriteEightBits(value, 2312);
        }

        /// <summary>
        /// Alarm 3's block starts at register 151, 2 * 176 bits after alarm 1's: 2104 + 352 = 2456.
        /// </summary>
        private void AL3_HysteresisTypeProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[3].HysteresisTypeProperty.Value;
            base.WriteEightBits(value, 2456);
        }

        private void AL3_OnDelayProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[3].OnDelayProperty.Value;
            base.WriteEightBits(value, 2464);
        }

        private void AL3_OffDelayProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[3].OffDelayProperty.Value;
            base.WriteEightBits(value, 2472);
        }

        private void AL3_TriggerModeProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[3].TriggerModeProperty.Value;
            base.WriteEightBits(value, 2448);
        }

        private void AL3_TriggerOnRuptureProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[3].TriggerOnRuptureProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2480);
        }

        /// <summary>
        /// 2064 + 352 = 2416, the first byte of alarm 3's block.
        /// </summary>
        private void AL3_AlarmMemorizingProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[3].AlarmMemorizingProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2416);
        }

        private void AL3_RelayMemorizingProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[3].RelayMemorizingProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2424);
        }

        private void AL3_LedLogicProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[3].LedLogicProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2432);
        }

        private void AL3_RelayLogicProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[3].RelayLogicProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2440);
        }

        /// <summary>
        /// A false value sends 3 to the command byte at bit 1312.
        /// </summary>
        private void AL3_MemorizedAlarmStateProperty_PropertyWritten(object sender, EventArgs args)
        {
            if (device.Alarms[3].MemorizedAlarmStateProperty.Value == false)
            {
                base.WriteEightBits(3, 1312);
            }
        }

        /// <summary>
        /// Register 156 is 151 + 5, byte 10 of alarm 3's block.
        /// </summary>
        private void AL3_AlarmThreshold1Property_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.Alarms[3].AlarmThreshold1Property.RawValue;
            base.WriteOneFloat(f, 156);
        }

        private void AL3_AlarmThreshold2Property_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.Alarms[3].AlarmThreshold2Property.RawValue;
            base.WriteOneFloat(f, 158);
        }

        private void AL3_HysteresisAmplitudeProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.Alarms[3].HysteresisAmplitudeProperty.RawValue;
            base.WriteOneFloat(f, 160);
        }

        /// <summary>
        /// 2136 + 352 = 2488, byte 9 of alarm 3's block.
        /// </summary>
        private void AL3_AnalogInputAssignmentProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)(device.Alarms[3].InputAssignmentProperty.Value - 1);

            base.WriteEightBits(value, 2488);
        }

        /// <summary>
        /// Alarm 4's block starts at register 162: 2104 + 3 * 176 = 2632.
        /// </summary>
        private void AL4_HysteresisTypeProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[4].HysteresisTypeProperty.Value;
            base.WriteEightBits(value, 2632);
        }


        private void AL4_OnDelayProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[4].OnDelayProperty.Value;
            base.WriteEightBits(value, 2640);
        }

        private void AL4_OffDelayProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[4].OffDelayProperty.Value;
            base.WriteEightBits(value, 2648);
        }

        private void AL4_TriggerModeProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)device.Alarms[4].TriggerModeProperty.Value;
            base.WriteEightBits(value, 2624);
        }

        private void AL4_TriggerOnRuptureProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[4].TriggerOnRuptureProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2656);
        }

        /// <summary>
        /// 2064 + 528 = 2592, the first byte of alarm 4's block.
        /// </summary>
        private void AL4_AlarmMemorizingProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[4].AlarmMemorizingProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2592);
        }

        private void AL4_RelayMemorizingProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[4].RelayMemorizingProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2600);
        }

        private void AL4_LedLogicProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[4].LedLogicProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2608);
        }

        private void AL4_RelayLogicProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.Alarms[4].RelayLogicProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 2616);
        }

        /// <summary>
        /// A false value sends 4, the last alarm code before the input reset codes used by
        /// ResetInputMinMax.
        /// </summary>
        private void AL4_MemorizedAlarmStateProperty_PropertyWritten(object sender, EventArgs args)
        {
            if (device.Alarms[4].MemorizedAlarmStateProperty.Value == false)
            {
                base.WriteEightBits(4, 1312);
            }
        }

        /// <summary>
        /// Register 167 is 162 + 5, byte 10 of alarm 4's block.
        /// </summary>
        private void AL4_AlarmThreshold1Property_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.Alarms[4].AlarmThreshold1Property.RawValue;
            base.WriteOneFloat(f, 167);
        }

        private void AL4_AlarmThreshold2Property_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.Alarms[4].AlarmThreshold2Property.RawValue;
            base.WriteOneFloat(f, 169);
        }

        /// <summary>
        /// Register 171 is byte 18 of alarm 4's block, which ends at register 172.
        /// </summary>
        private void AL4_HysteresisAmplitudeProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.Alarms[4].HysteresisAmplitudeProperty.RawValue;
            base.WriteOneFloat(f, 171);
        }

        private void AL4_AnalogInputAssignmentProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)(device.Alarms[4].InputAssignmentProperty.Value - 1);

            base.WriteEightBits(value, 2664);
        }

        /// <summary>
        /// Bit 1592 is the low byte of register 99, byte 1 of output 1's block. A model value of 1
        /// goes out as 0, the inverse of the + 1 in ReadOutputConfig.
        /// </summary>
        private void AO1_AnalogInputAssignmentProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)(device.AnalogOutputs[1].InputAssignmentProperty.Value - 1);
            base.WriteEightBits(value, 1592);
        }

        /// <summary>
        /// Register 109 is byte 20 of output 1's 15-register block. It sits between the two flag
        /// bytes and the output limits.
        /// </summary>
        private void AO1_FallbackValueProperty_PropertyWritten(object sender, EventArgs args)
        {
            // The fallback value is a single 16-bit register, not a float.
            ushort u = (ushort)device.AnalogOutputs[1].FallbackValueProperty.RawValue;
            base.WriteOneWord(u, 109);
        }

        /// <summary>
        /// Bit 1736 is the low byte of register 108, byte 19 of output 1's block, read back as
        /// usml.
        /// </summary>
        private void AO1_MemorizeLastValueProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.AnalogOutputs[1].MemorizeLastValueProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 1736);
        }

        /// <summary>
        /// Bit 1584 is the high byte of register 99, the first byte of output 1's block.
        /// </summary>
        private void AO1_OutputCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            base.WriteEightBits((byte)device.AnalogOutputs[1].OutputCaliberProperty.Value, 1584);
        }

        /// <summary>
        /// Bit 1728 is the high byte of register 108, byte 18 of output 1's block.
        /// </summary>
        private void AO1_OutputLimitationProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.AnalogOutputs[1].OutputLimitationProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 1728);
        }

        /// <summary>
        /// Register 110 is byte 22 of output 1's block, the first of the two output limit floats.
        /// </summary>
        private void AO1_LowerOutputLimitProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.AnalogOutputs[1].LowerOutputLimitProperty.RawValue;
            base.WriteOneFloat(f, 110);
        }

        /// <summary>
        /// Register 112 is byte 26, the last float in output 1's block, which ends at register 113.
        /// </summary>
        private void AO1_HigherOutputLimitProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.AnalogOutputs[1].HigherOutputLimitProperty.RawValue;
            base.WriteOneFloat(f, 112);
        }

        /// <summary>
        /// Register 106 is byte 14 of output 1's block.
        /// </summary>
        private void AO1_HigherInputProperty_PropertyWritten(object sender, EventArgs args)
        {
            base.WriteOneFloat((float)device.AnalogOutputs[1].HigherInputProperty.RawValue, 106);
        }

        /// <summary>
        /// Register 104 is byte 10 of output 1's block.
        /// </summary>
        private void AO1_LowerInputProperty_PropertyWritten(object sender, EventArgs args)
        {
            base.WriteOneFloat((float)device.AnalogOutputs[1].LowerInputProperty.RawValue, 104);
        }

        /// <summary>
        /// Register 100 is byte 2, the first float of output 1's block.
        /// </summary>
        private void AO1_OutputLowerCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            base.WriteOneFloat((float)device.AnalogOutputs[1].OutputLowerCaliberProperty.RawValue, 100);
        }

        /// <summary>
        /// Register 102 is byte 6 of output 1's block.
        /// </summary>
        private void AO1_OutputHigherCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            base.WriteOneFloat((float)device.AnalogOutputs[1].OutputHigherCaliberProperty.RawValue, 102);
        }

        /// <summary>
        /// Output 2's block starts at register 114, 15 registers after output 1's, so each bit
        /// address is 240 higher: 1592 + 240 = 1832.
        /// </summary>
        private void AO2_AnalogInputAssignmentProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = (byte)(device.AnalogOutputs[2].InputAssignmentProperty.Value - 1);

            base.WriteEightBits(value, 1832);
        }

        /// <summary>
        /// Register 124 is 109 + 15, byte 20 of output 2's block.
        /// </summary>
        private void AO2_FallbackValueProperty_PropertyWritten(object sender, EventArgs args)
        {
            ushort u = (ushort)device.AnalogOutputs[2].FallbackValueProperty.RawValue;
            base.WriteOneWord(u, 124);
        }

        /// <summary>
        /// 1736 + 240 = 1976, byte 19 of output 2's block.
        /// </summary>
        private void AO2_MemorizeLastValueProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.AnalogOutputs[2].MemorizeLastValueProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 1976);
        }

        /// <summary>
        /// Bit 1824 is 114 * 16, the first byte of output 2's block.
        /// </summary>
        private void AO2_OutputCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            base.WriteEightBits((byte)device.AnalogOutputs[2].OutputCaliberProperty.Value, 1824);
        }

        /// <summary>
        /// 1728 + 240 = 1968, byte 18 of output 2's block.
        /// </summary>
        private void AO2_OutputLimitationProperty_PropertyWritten(object sender, EventArgs args)
        {
            byte value = device.AnalogOutputs[2].OutputLimitationProperty.Value ? (byte)1 : (byte)0;
            base.WriteEightBits(value, 1968);
        }

        /// <summary>
        /// Register 125 is 110 + 15.
        /// </summary>
        private void AO2_LowerOutputLimitProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.AnalogOutputs[2].LowerOutputLimitProperty.RawValue;
            base.WriteOneFloat(f, 125);
        }

        /// <summary>
        /// Register 127 is 112 + 15, the last float of output 2's block.
        /// </summary>
        private void AO2_HigherOutputLimitProperty_PropertyWritten(object sender, EventArgs args)
        {
            float f = (float)device.AnalogOutputs[2].HigherOutputLimitProperty.RawValue;
            base.WriteOneFloat(f, 127);
        }

        /// <summary>
        /// Register 121 is 106 + 15.
        /// </summary>
        private void AO2_HigherInputProperty_PropertyWritten(object sender, EventArgs args)
        {
            base.WriteOneFloat((float)device.AnalogOutputs[2].HigherInputProperty.RawValue, 121);
        }

        /// <summary>
        /// Register 119 is 104 + 15.
        /// </summary>
        private void AO2_LowerInputProperty_PropertyWritten(object sender, EventArgs args)
        {
            base.WriteOneFloat((float)device.AnalogOutputs[2].LowerInputProperty.RawValue, 119);
        }

        /// <summary>
        /// Register 115 is 100 + 15, the first float of output 2's block.
        /// </summary>
        private void AO2_OutputLowerCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            base.WriteOneFloat((float)device.AnalogOutputs[2].OutputLowerCaliberProperty.RawValue, 115);
        }

        /// <summary>
        /// Register 117 is 102 + 15.
        /// </summary>
        private void AO2_OutputHigherCaliberProperty_PropertyWritten(object sender, EventArgs args)
        {
            base.WriteOneFloat((float)device.AnalogOutputs[2].OutputHigherCaliberProperty.RawValue, 117);
        }

        /// <summary>
        /// Writes only the tag's 10 registers, 6118 to 6127. The comment stored after it at 6128 is
        /// left as it was.
        /// </summary>
        private void TagProperty_PropertyWritten(object sender, EventArgs e)
        {
            string value = device.Hmi.TagProperty.Value;
            // The tag is padded or cut to exactly 20 bytes, which is 10 registers.
            byte[] data = Toolkit.StringToBytes_ASCII(value, 20, 20);
            base.WriteRegisters(6118, 10, data);
        }

        /// <summary>
        /// Register 6128 is 6118 + 10, so the comment block covers 6128 to 6167. It ends where
        /// CheckWriteByteAllowed's next false range starts, at byte address 12336, register 6168.
        /// </summary>
        private void CommentProperty_PropertyWritten(object sender, EventArgs e)
        {
            string value = device.Identity.CommentProperty.Value;
            // The comment is padded or cut to 80 bytes, which is 40 registers, written right after
            // the tag.
            byte[] data = Toolkit.StringToBytes_ASCII(value, 80, 80);
            base.WriteRegisters(6128, 40, data);
        }

        /// <summary>
        /// Bit 400 is the high byte of register 25, byte 4 of the ReadProductConfig buffer, read
        /// back as disp.
        /// </summary>
        private void MaintainDisplayProperty_PropertyWritten(object sender, EventArgs e)
        {
            byte b = device.Hmi.MaintainDisplayProperty.Value ? (byte)1 : (byte)0;
            WriteEightBits(b, 400);
        }

        /// <summary>
        /// Bit 408 is the low byte of register 25, read back as mcsel.
        /// </summary>
        private void DisplayContrastProperty_PropertyWritten(object sender, EventArgs e)
        {
            byte b = (byte)device.Hmi.DisplayContrastProperty.Value;
            WriteEightBits(b, 408);
        }
        #endregion

        /// <summary>
        /// Polls live values in two reads and pushes them into the model. The first read holds the
        /// formatted values with min and max. The second holds output values, relay and alarm
        /// states, and measured and simulated values. Inputs, alarms and outputs are updated only
        /// up to the device's maximum counts, and values read for the rest are dropped.
        /// </summary>
        public override void ReadAllVariables()
        {
			byte[] regs;
			
			// 0-17 : formatted values with their minimum and maximum
			regs = base.ReadRegisters(0,18);

            float val, fmin, fmax, val2, min2, max2, val3, min3, max3;
            // Registers 0-17 hold nine floats in the order value, min, max for inputs 1, 2 and 3.
            // Each float spans 4 bytes, or two registers.
            val = ModbusToolkit.BytesToFloat(regs, 0);
			// The offsets step by 4 because each float takes two registers. Input 2's triple
			// starts at register 6 and input 3's at register 12.
			fmin = ModbusToolkit.BytesToFloat(regs, 4);
			fmax = ModbusToolkit.BytesToFloat(regs, 8);
			val2 = ModbusToolkit.BytesToFloat(regs, 12);
			min2 = ModbusToolkit.BytesToFloat(regs, 16);
			max2 = ModbusToolkit.BytesToFloat(regs, 20);
			val3 = ModbusToolkit.BytesToFloat(regs, 24);
			min3 = ModbusToolkit.BytesToFloat(regs, 28);
			max3 = ModbusToolkit.BytesToFloat(regs, 32);
			
			// Registers 73-98 give 52 bytes. Bytes 0-7 are the output values, bytes 20-23 are one
			// relay byte per alarm, byte 24 is the live alarm bitmask and byte 25 is the memorized
			// bitmask. The measured and simulated values start at byte 28, with input 3 first.
			regs = base.ReadRegisters(73,26);
			// Output 1's value is registers 73 to 74 and output 2's is registers 75 to 76.
			float A1Value = ModbusToolkit.BytesToFloat(regs, 0);
			float A2Value = ModbusToolkit.BytesToFloat(regs, 4);
			// The relay bytes are registers 83 and 84, one byte per alarm. Any nonzero byte is
			// taken as true.
			byte relay1 = regs[20];
			byte relay2 = regs[21];
			byte relay3 = regs[22];
			byte relay4 = regs[23];
			byte alarmVal = regs[24];
			byte alarmMemorizedVal = regs[25];
			// Input 3's measured value is at register 87 and its simulated value at 89. Input 2
			// uses 91 and 93, and input 1 uses 95 and 97, matching the simulated value handlers.
			float measured3 = ModbusToolkit.BytesToFloat(regs, 28);
			float sval3 = ModbusToolkit.BytesToFloat(regs, 32);
			float measured2 = ModbusToolkit.BytesToFloat(regs, 36);
			float sval2 = ModbusToolkit.BytesToFloat(regs, 40);
			float measured = ModbusToolkit.BytesToFloat(regs, 44);
            float sval1 = ModbusToolkit.BytesToFloat(regs, 48);
			
            // Alignment runs before any RawUpdate, so the stored formatted and measured values are
            // the adjusted ones, not the raw ones just decoded.
            if( device.MaxAnalogInputs >= 1 )
			{
                // The formatted and measured values are passed by reference so that they can be
                // adjusted before they are stored.
                ZENRETIX_Mapping.AlignInputConditions( device.AnalogInput, ref val, ref measured );
			
                device.AnalogInputs[1].FormattedValueProperty.RawUpdate(val);
                device.AnalogInputs[1].FormattedValueMinimumProperty.RawUpdate(fmin);
                device.AnalogInputs[1].FormattedValueMaximumProperty.RawUpdate(fmax);
  
                device.AnalogInputs[1].MeasuredValueProperty.RawUpdate(measured);
                device.AnalogInputs[1].SimulatedValueProperty.RawUpdate(sval1);           
			}
			
            if( device.MaxAnalogInputs >= 2 )
			{
				// Inputs 2 and 3 are aligned through AnalogInput2 and AnalogInput3 but stored
				// through AnalogInputs[2] and AnalogInputs[3].
				ZENRETIX_Mapping.AlignInputConditions( device.AnalogInput2, ref val2, ref measured2 );
			
				device.AnalogInputs[2].FormattedValueProperty.RawUpdate(val2);
				device.AnalogInputs[2].FormattedValueMinimumProperty.RawUpdate(min2);
				device.AnalogInputs[2].FormattedValueMaximumProperty.RawUpdate(max2);
				device.AnalogInputs[2].MeasuredValueProperty.RawUpdate(measured2);
				device.AnalogInputs[2].SimulatedValueProperty.RawUpdate(sval2);
			}
			
            if( device.MaxAnalogInputs >= 3 )
			{
				ZENRETIX_Mapping.AlignInputConditions( device.AnalogInput3, ref val3, ref measured3 );
			
				device.AnalogInputs[3].FormattedValueProperty.RawUpdate(val3);
				device.AnalogInputs[3].FormattedValueMinimumProperty.RawUpdate(min3);
				device.AnalogInputs[3].FormattedValueMaximumProperty.RawUpdate(max3);

				device.AnalogInputs[3].MeasuredValueProperty.RawUpdate(measured3);
				device.AnalogInputs[3].SimulatedValueProperty.RawUpdate(sval3);
			}
			

            if (device.MaxAlarms >= 1)
            {
                // Relay state comes from a whole byte per alarm, while alarm and memorized states
                // come from single bits of shared bytes.
                device.Alarms[1].RelayStateProperty.Update(relay1 == 0 ? false : true);
                // Alarm n maps to bit 2^(n-1) of the state byte, so the masks are 1, 2, 4 and 8.
                device.Alarms[1].AlarmStateProperty.Update((alarmVal & 1) == 0 ? false : true);
                device.Alarms[1].MemorizedAlarmStateProperty.Update((alarmMemorizedVal & 1) == 0 ? false : true);
            }
            if (device.MaxAlarms >= 2)
            {
                device.Alarms[2].RelayStateProperty.Update(relay2 == 0 ? false : true);
                device.Alarms[2].AlarmStateProperty.Update((alarmVal & 2) == 0 ? false : true);
                device.Alarms[2].MemorizedAlarmStateProperty.Update((alarmMemorizedVal & 2) == 0 ? false : true);
            }
            if (device.MaxAlarms >= 3)
            {
                device.Alarms[3].RelayStateProperty.Update(relay3 == 0 ? false : true);
                device.Alarms[3].AlarmStateProperty.Update((alarmVal & 4) == 0 ? false : true);
                device.Alarms[3].MemorizedAlarmStateProperty.Update((alarmMemorizedVal & 4) == 0 ? false : true);
            }
            if (device.MaxAlarms >= 4)
            {
                device.Alarms[4].RelayStateProperty.Update(relay4 == 0 ? false : true);
                device.Alarms[4].AlarmStateProperty.Update((alarmVal & 8) == 0 ? false : true);
                device.Alarms[4].MemorizedAlarmStateProperty.Update((alarmMemorizedVal & 8) == 0 ? false : true);
            }



            // An output's value is only stored when it is finite.
            if (device.MaxAnalogOutputs >= 1)
            {
                // NaN or infinity from the device marks the output value invalid. The previous raw
                // value is left untouched.
                if (float.IsNaN(A1Value) || float.IsInfinity(A1Value))
                {
                    // A later finite reading sets Valid back to true before the new value is
                    // stored.
                    device.AnalogOutputs[1].OutputValueProperty.Valid = false;
                }
                else
                {
                    device.AnalogOutputs[1].OutputValueProperty.Valid = true;
                    device.AnalogOutputs[1].OutputValueProperty.RawUpdate(A1Value);
                }
            }
            if (device.MaxAnalogOutputs >= 2)
            {
                if (float.IsNaN(A2Value) || float.IsInfinity(A2Value))
                {
                    device.AnalogOutputs[2].OutputValueProperty.Valid = false;
                }
                else
                {
                    device.AnalogOutputs[2].OutputValueProperty.Valid = true;
                    device.AnalogOutputs[2].OutputValueProperty.RawUpdate(A2Value);
                }
            }
        }

		/// <summary>
		/// Decodes the ten bytes of registers 18 to 22. Bytes 0 to 3 form the serial number, 4 to 5
		/// the family, 6 the packed counts, 7 the firmware and 9 the flags, and byte 8 is not read.
		/// Because it is virtual, a derived mapping can decode the region differently. When the
		/// flags reject the device, it throws before any identity property is updated.
		/// </summary>
		protected virtual void ProcessIdentityRegion(byte[] regs)
		{
            // identity
            byte pg1 = regs[0];
            // Bytes 0-1 are two ASCII characters. They become the serial number prefix below.
            byte pg2 = regs[1];
            // Bytes 2 to 3, register 19, are read as an unsigned 16-bit number that is printed
            // later with at least four digits.
            ushort sn = ModbusToolkit.BytesToUShort(regs, 2);

            // Register 20 holds the family, which is printed with at least four digits in the
            // model name and stored as is.
            ushort family = ModbusToolkit.BytesToUShort(regs, 4);
            byte nb_ai = regs[6];
            byte firmware = regs[7];
            // regs[9] is the low byte of register 22, the last byte of the identity region.
            byte flags = regs[9];
            bool standard_config_mode = (flags & 0x01) == 0;
            // The device is rejected unless bit 0 of the flags byte is clear.
            if (standard_config_mode == false)
            {
                throw new UnsupportedFeatureException(TRANSLATIONS.Trad.GetString("IXL_NOT_SUPPORTED"));
            }
            // Packed byte layout: bits 7-6 input count, bit 5 display type, bits 4-2 alarm count,
            // bits 1-0 output count. For example 0x4E gives input count 1, display 0, 3 alarms and
            // 2 outputs.
            int AnalogInputCount = (nb_ai >> 6) & 0x03;
            int display_type = (nb_ai >> 5) & 0x01;
            int nb_AL = (nb_ai >> 2) & 0x07;
            int nb_AO = nb_ai & 0x03;


            byte fam2 = (byte)((regs[9] & 0x02) >> 1);

            string modelName = null;

            // The model name is only built for counts 0 and 1. Any other count leaves modelName
            // null, and null is what gets stored.
            switch (AnalogInputCount)
            {
                // Display type 0 puts a 'U' and type 1 a 'T' between family and output count. For
                // example, family 12 with 2 outputs and display type 1 gives "0012T2".
                case 0:
                    if (display_type == 0)
                    {
                        modelName = String.Format("{0:0000}U{1}", family, nb_AO);
                    }
                    else
                    {
                        modelName = String.Format("{0:0000}T{1}", family, nb_AO);
                    }
                    break;
                case 1:
                    if (display_type == 0)
                    {
                        modelName = String.Format("{0:0000}U{1}", family, nb_AO);
                    }
                    else
                    {
                        modelName = String.Format("{0:0000}T{1}", family, nb_AO);
                    }
                    break;
            }

            StringBuilder sb = new StringBuilder();
            // The serial number is the two ASCII bytes followed by sn as four digits, for example
            // "AB" and 42 give "AB0042".
            sb.Append(System.Text.Encoding.ASCII.GetChars(regs, 0, 2));
            sb.Append(sn.ToString("0000"));
            device.Identity.SerialNumberProperty.Update(sb.ToString());

            device.Identity.ProductModelProperty.Update(modelName);

            device.Identity.ProductFamilyProperty.Update(family);

            // The alarm and output counts come from the packed byte. The input count bits only
            // choose the model name branch, and the stored input count comes from register 27 in
            // ReadInputConfig.
            device.Identity.AlarmsCountProperty.Update(nb_AL);
            device.Identity.AnalogOutputsCountProperty.Update(nb_AO);
            device.Identity.FirmwareIndexProperty.Update(firmware);

            // The firmware byte encodes major * 100 + minor, for example 123 gives "1.23".
            int iMajor = firmware / 100;
            int iMinor = firmware % 100;
            device.Identity.FirmwareVersionProperty.Update(iMajor.ToString("0") + "." + iMinor.ToString("00"));

		}

		/// <summary>
		/// readAll adds the tag and comment read. retry is passed only to the identity register
		/// read, and the string read uses the overload without it.
		/// </summary>
		private void ReadIdentity(bool readAll, bool retry)
		{
			// identity & state
			byte[] regs = base.ReadRegisters(18,5,retry);
			// ProcessIdentityRegion can throw UnsupportedFeatureException, and in that case the
			// strings are not read.
			ProcessIdentityRegion(regs);
			

			// reading string variables is done only at startup of the application
			// because it's not necessary to always refresh them and also to
			// not clutter the bus

			if (readAll)
			{
				// Registers 6118-6167 are laid out as a 20-byte tag followed by an 80-byte
				// comment. The same layout is used by WriteIdentity and by the Tag and Comment
				// handlers.
				byte[] strings = base.ReadRegisters(6118,50);

				// The tag is bytes 0 to 19 of the 100-byte buffer, and the comment follows at byte
				// 20.
				string tag = ModbusToolkit.BytesToString(strings, 0, 20);
				// The strings are padded to a fixed length on the device, so they are trimmed
				// before being stored in the model.
				device.Hmi.TagProperty.Update(tag.Trim());

				string comment = ModbusToolkit.BytesToString(strings, 20, 80);
				device.Identity.CommentProperty.Update(comment.Trim());
            }
        }

		/// <summary>
		/// Builds the same 100-byte layout that ReadIdentity decodes and sends it as one block,
		/// whereas the Tag and Comment handlers write the halves separately.
		/// </summary>
		private void WriteIdentity()
		{
			string tag = device.Hmi.TagProperty.Value;
			// The tag is padded or cut to 20 bytes, as in the Tag handler, so it fills exactly ten
			// registers.
			byte[] tagData = Toolkit.StringToBytes_ASCII(tag, 20, 20);

			string comment = device.Identity.CommentProperty.Value;
			byte[] commentData = Toolkit.StringToBytes_ASCII(comment, 80, 80);

            // The copies below take exactly 20 and 80 bytes, which relies on the fixed lengths
            // produced by the two conversions above.
            Byte[] bytes = new byte[100];
            Array.Copy(tagData, 0, bytes, 0, 20);
            Array.Copy(commentData, 0, bytes, 20, 80);

            // The tag and comment are written in a single 50-register block, 100 bytes in total.
            base.WriteRegisters(6118, 50, bytes);
		}


        /// <summary>
        /// Reads registers 27 to 72 in one request and decodes input 1, input 2 and the calculation
        /// input from it, then the segment tables. Each input is loaded only up to MaxAnalogInputs.
        /// With readAll false nothing is read at all.
        /// </summary>
        private void ReadInputConfig(bool readAll)
		{
			if( readAll )
			{
				// Registers 27-72 are read as 92 bytes. Bytes 0-37 hold input 1 (registers 27-45)
				// and bytes 42-71 hold input 2 (registers 48-62). The calculation scalars sit at
				// bytes 76 and 80, which are registers 65 and 67, matching the scalar handlers.
				byte[] regs = base.ReadRegisters( 27, 46);

				// Bytes 0 to 13 are one setting per byte in register order, high byte first.
				// regs[0] is bit 432, regs[1] is bit 440, and so on in steps of 8, which are the
				// addresses the single-setting handlers use.
				byte nb_input = regs[0];
				byte unit_type = regs[1];
				byte mcal = regs[2];
				byte vcal = regs[3];
				byte rcal = regs[4];
				byte rtd = regs[5];
				byte tcouple = regs[6];
				byte fmode = regs[7];
				byte fres = regs[8];
				byte fdec = regs[9];
				byte tu = regs[10];
				byte ejc = regs[11];
				byte lcen = regs[12];
				byte filter = regs[13];
				// Six floats follow at bytes 14 to 37, which are registers 34 to 45.
				float lcal = ModbusToolkit.BytesToFloat(regs, 14);
				float hcal = ModbusToolkit.BytesToFloat(regs, 18);
				float llim = ModbusToolkit.BytesToFloat(regs, 22);
				float hlim = ModbusToolkit.BytesToFloat(regs, 26);
				float lcut = ModbusToolkit.BytesToFloat(regs, 30);
				float ofs  = ModbusToolkit.BytesToFloat(regs, 34);
                // Bytes 38 to 41, registers 46 and 47, are skipped. They are byte addresses 92 to
                // 95, which CheckWriteByteAllowed returns false for.
                byte ch2_range = regs[42];
                byte ch2_dec = regs[43];
                byte ch2_res = regs[44];
                byte ch2_lcen = regs[45];
                byte ch2_filter = regs[46];
                // Byte 47 is the low byte of register 50, which is bit address 808. That is where
                // CalculationOperator_PropertyWritten writes.
                byte calc_operator = regs[47]; 
                float ch2_lcal = ModbusToolkit.BytesToFloat(regs, 48);
                float ch2_hcal = ModbusToolkit.BytesToFloat(regs, 52);
                float ch2_llim = ModbusToolkit.BytesToFloat(regs, 56);
                float ch2_hlim = ModbusToolkit.BytesToFloat(regs, 60);
                float ch2_cut = ModbusToolkit.BytesToFloat(regs, 64);
                float ch2_ofs = ModbusToolkit.BytesToFloat(regs, 68);
				float mth1 = ModbusToolkit.BytesToFloat(regs, 76);
				float mth2 = ModbusToolkit.BytesToFloat(regs, 80);
				float lmbd1 = ModbusToolkit.BytesToFloat(regs, 84);
				float lmbd2 = ModbusToolkit.BytesToFloat(regs, 88);

				if( device.MaxAnalogInputs >= 1 )
				{
					// Each byte setting is updated from its raw byte. Boolean settings below take
					// any nonzero byte as true.
					device.AnalogInput.CurrentCaliberProperty.Update( mcal );
					device.AnalogInput.VoltageCaliberProperty.Update( vcal );
					device.AnalogInput.ResistanceCaliberProperty.Update( rcal );
					device.AnalogInput.RtdSensorProperty.Update( rtd );
					device.AnalogInput.ThermocoupleProperty.Update( tcouple );
					device.AnalogInput.FormattedValueFunctionProperty.Update( fmode );
					// The device stores the input count minus one, so 0 means one input.
					device.Identity.AnalogInputsCountProperty.Update(nb_input+1);
					device.AnalogInput.MeasuredValueTypeProperty.Update( unit_type );
					device.AnalogInput.FormattedValueResolutionProperty.Update( fres == 0 ? false : true );
					device.AnalogInput.FormattedValueDecimalsProperty.Update( fdec );
					device.AnalogInput.TemperatureUnitProperty.Update( tu );
					device.AnalogInput.ExternalColdJunctionCompensationProperty.Update( ejc == 0 ? false : true );
					device.AnalogInput.CutOffEnabledProperty.Update( lcen == 0 ? false : true );
					device.AnalogInput.FormattedValueFilterProperty.Update( filter );

					device.AnalogInput.MeasuredValueLowerCaliberProperty.RawUpdate(lcal);
					device.AnalogInput.MeasuredValueHigherCaliberProperty.RawUpdate(hcal);
					// The measured value range follows the caliber just read, so the caliber has
					// to be updated before this.
					device.AnalogInput.MeasuredValueProperty.Minimum = device.AnalogInput.LowerCaliber;
					device.AnalogInput.MeasuredValueProperty.Maximum = device.AnalogInput.HigherCaliber;

					device.AnalogInputs[1].FormattedValueLowerLimitProperty.RawUpdate(llim);
					device.AnalogInputs[1].FormattedValueHigherLimitProperty.RawUpdate(hlim);
					device.AnalogInputs[1].CutOffValueProperty.RawUpdate(lcut);
					device.AnalogInputs[1].FormattedValueOffsetProperty.RawUpdate(ofs);
				}

                if (device.MaxAnalogInputs >= 2)
                {
                    // Input 2 settings are only taken when the device reports two inputs, that is,
                    // when the stored count is 1.
                    if (nb_input == 1)
                    {
                        // The cast throws if input 2 is not of the AI2 type, the same requirement
                        // the constructor has.
                        ZENRETIX_TELIS_9000_AI2 inp2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
                        inp2.CurrentCaliberProperty.Update(ch2_range);
                        inp2.FormattedValueDecimalsProperty.Update(ch2_dec);
                        inp2.FormattedValueResolutionProperty.Update(ch2_res == 0 ? false : true);
                        inp2.CutOffEnabledProperty.Update(ch2_lcen == 0 ? false : true);
                        inp2.FormattedValueFilterProperty.Update(ch2_filter);
                        inp2.MeasuredValueLowerCaliberProperty.RawUpdate(ch2_lcal);
                        inp2.MeasuredValueHigherCaliberProperty.RawUpdate(ch2_hcal);
                        inp2.MeasuredValueProperty.Minimum = inp2.LowerCaliber;
                        inp2.MeasuredValueProperty.Maximum = inp2.HigherCaliber; 
                        inp2.FormattedValueLowerLimitProperty.RawUpdate(ch2_llim);
                        inp2.FormattedValueHigherLimitProperty.RawUpdate(ch2_hlim);
                        inp2.CutOffValueProperty.RawUpdate(ch2_cut);
                        inp2.FormattedValueOffsetProperty.RawUpdate(ch2_ofs);

                    }
                }
                if (device.MaxAnalogInputs >= 3)
                {
                    ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
                    ZENRETIX_TELIS_9000_CALC calcInput = (ZENRETIX_TELIS_9000_CALC)device.AnalogInputs[3];
                    calcInput.CalculationOperatorProperty.Update(calc_operator);
                    calcInput.CalculationScalar1Property.RawUpdate(mth1);
                    calcInput.CalculationScalar2Property.RawUpdate(mth2);
                }
                // Process segments are read whenever readAll is true, whatever MaxAnalogInputs is,
                // and always through device.AnalogInput.
                base.ReadProcessInputSegments(device.AnalogInput.ProcessInputSegmentsProperty, 2768, 174);
                // Resistance linearization segments are only read on release 'B' and later. The
                // write paths use the same guard.
                if (this.device.Identity.Release >= 'B')
                {
                    base.ReadResistanceInputSegments(device.AnalogInput.ResistanceSegmentsProperty, 7021, 7023);
                }
            }
		}

		/// <summary>
		/// Writes the input settings back in two blocks, registers 27 to 45 for input 1 and 48 to
		/// 72 for input 2 and the calculation input, then the segment tables. Registers 46 and 47
		/// are not written by this method.
		/// </summary>
		private void WriteInputConfig()
		{
			
			// 38 bytes = 19 registers starting at 27. The layout is the same as bytes 0-37 of
			// ReadInputConfig.
			byte[] regs = new byte[38];

			// A count of 1 is sent as 0, the inverse of the + 1 in ReadInputConfig.
			byte nb_input = (byte)(device.Identity.AnalogInputsCountProperty.Value - 1);
			regs[0] = nb_input;
			regs[1] = (byte)device.AnalogInput.MeasuredValueTypeProperty.Value;
			regs[2] = (byte)device.AnalogInput.CurrentCaliberProperty.Value;
			regs[3] = (byte)device.AnalogInput.VoltageCaliberProperty.Value;
			regs[4] = (byte)device.AnalogInput.ResistanceCaliberProperty.Value;
			regs[5] = (byte)device.AnalogInput.RtdSensorProperty.Value;
			regs[6] = (byte)device.AnalogInput.ThermocoupleProperty.Value;
			regs[7] = (byte)device.AnalogInput.FormattedValueFunctionProperty.Value;
			regs[8] = device.AnalogInput.FormattedValueResolutionProperty.Value ? (byte)1 : (byte)0;
			regs[9] = (byte)device.AnalogInput.FormattedValueDecimalsProperty.Value;
			regs[10] = (byte)device.AnalogInput.TemperatureUnitProperty.Value;
			regs[11] = device.AnalogInput.ExternalColdJunctionCompensationProperty.Value ? (byte)1 : (byte)0;
			regs[12] = device.AnalogInput.CutOffEnabledProperty.Value ? (byte)1 : (byte)0;
			regs[13] = (byte)device.AnalogInput.FormattedValueFilterProperty.Value;

			// FloatToBytes fills four bytes per float at the same offsets BytesToFloat reads, so
			// byte 14 lands in register 34.
			ModbusToolkit.FloatToBytes((float)device.AnalogInput.MeasuredValueLowerCaliberProperty.RawValue, regs, 14);
			ModbusToolkit.FloatToBytes((float)device.AnalogInput.MeasuredValueHigherCaliberProperty.RawValue, regs, 18);
			ModbusToolkit.FloatToBytes((float)device.AnalogInput.FormattedValueLowerLimitProperty.RawValue, regs, 22);
			ModbusToolkit.FloatToBytes((float)device.AnalogInput.FormattedValueHigherLimitProperty.RawValue, regs, 26);
			ModbusToolkit.FloatToBytes((float)device.AnalogInput.CutOffValueProperty.RawValue, regs, 30);
			ModbusToolkit.FloatToBytes((float)device.AnalogInput.FormattedValueOffsetProperty.RawValue, regs, 34);

			// This block is the one traced in the worked example inside WriteRegisters, with
			// address 27 and quantity 19.
			base.WriteRegisters(27, 19, regs);
            // 50 bytes = 25 registers starting at 48. Offset 0 here corresponds to byte 42 of the
            // read buffer, so the operator at offset 5 lands on register 50 and the scalars at 34
            // and 38 land on registers 65 and 67. Bytes that are not filled are sent as zero.
            byte[] regs2 = new byte[50];
            // When MaxAnalogInputs is 1, input 2's bytes and floats stay zero, but the block is
            // still written, so registers 48 to 72 receive zeros on the device.
            if (device.MaxAnalogInputs >= 2)
            {
                ZENRETIX_TELIS_9000_AI2 ai2 = (ZENRETIX_TELIS_9000_AI2)device.AnalogInputs[2];
                regs2[0] = (byte)ai2.CurrentCaliberProperty.Value;
                regs2[1] = (byte)ai2.FormattedValueDecimalsProperty.Value;
                regs2[2] = ai2.FormattedValueResolutionProperty.Value ? (byte)1 : (byte)0;
                regs2[3] = ai2.CutOffEnabledProperty.Value ? (byte)1 : (byte)0;
                regs2[4] = (byte)ai2.FormattedValueFilterProperty.Value;
                ModbusToolkit.FloatToBytes((float)ai2.MeasuredValueLowerCaliberProperty.RawValue, regs2, 6);
                ModbusToolkit.FloatToBytes((float)ai2.MeasuredValueHigherCaliberProperty.RawValue, regs2, 10);
                ModbusToolkit.FloatToBytes((float)ai2.FormattedValueLowerLimitProperty.RawValue, regs2, 14);
                ModbusToolkit.FloatToBytes((float)ai2.FormattedValueHigherLimitProperty.RawValue, regs2, 18);
                ModbusToolkit.FloatToBytes((float)ai2.CutOffValueProperty.RawValue, regs2, 22);
                ModbusToolkit.FloatToBytes((float)ai2.FormattedValueOffsetProperty.RawValue, regs2, 26);
            }
            if (device.MaxAnalogInputs >= 3)
            {
                ZENRETIX_TELIS_9000_CALC calcInput = (ZENRETIX_TELIS_9000_CALC)device.AnalogInputs[3];
                // The operator is written as its Index. On read it is loaded with Update from the
                // raw byte.
                regs2[5] = (byte)calcInput.CalculationOperatorProperty.Index;
                ModbusToolkit.FloatToBytes((float)calcInput.CalculationScalar1Property.RawValue, regs2, 34);
                ModbusToolkit.FloatToBytes((float)calcInput.CalculationScalar2Property.RawValue, regs2, 38);
            }
            base.WriteRegisters(48, 25, regs2);

            // The process table is written every time this method runs, whatever the input count.
            base.WriteProcessInputSegments(device.AnalogInput.ProcessInputSegmentsProperty, 2768, 174);  
            if (this.device.Identity.Release >= 'B')
            {
                base.WriteResistanceInputSegments(device.AnalogInput.ResistanceSegmentsProperty, 7021, 7023);
            }
		}

		/// <summary>
		/// Loads one alarm from its 11-register block. With readAll false, nothing is read or
		/// updated, and the device.Alarms lookup is its only effect.
		/// </summary>
		private void ReadAlarmConfig( int alarmId, bool readAll )
		{
			ZENRETIX_AlarmRelay AL = device.Alarms[alarmId];
			if( readAll )
			{
				// Each alarm owns 11 registers, 22 bytes, starting at 129. Alarm 2 therefore
				// starts at 140, and its threshold 1 at byte 10 is register 145, matching the AL2
				// handler.
				byte[] regs = base.ReadRegisters( 129 + ((alarmId-1)*11), 11);

				// The ten setting bytes are ordered like the alarm handlers' bit addresses. Byte k
				// of alarm 1 is bit 2064 + 8 * k, so k = 9 gives 2136, the input assignment.
				byte memal = regs[0];
				byte storel = regs[1];
				byte ledl = regs[2];
				byte reped = regs[3];
				byte rstm = regs[4];
				byte hstm = regs[5];
				byte udt = regs[6];
				byte dft = regs[7];
				byte rop = regs[8];
				byte alti = regs[9];
				
				// The floats at bytes 10, 14 and 18 are the block's registers base + 5, base + 7
				// and base + 9.
				float th1 = ModbusToolkit.BytesToFloat(regs, 10);
				float th2 = ModbusToolkit.BytesToFloat(regs, 14);
				
				AL.AlarmThreshold1Property.RawUpdate(th1);
				AL.AlarmThreshold2Property.RawUpdate(th2);

				float amp = ModbusToolkit.BytesToFloat(regs, 18);
				
				// The device counts input assignments from 0 and the model counts them from 1.
				// Every write path subtracts 1.
				device.Alarms[alarmId].InputAssignmentProperty.Update(alti+1);
				AL.AlarmMemorizingProperty.Update(memal==0?false:true);
				AL.RelayMemorizingProperty.Update(storel==0?false:true);
				AL.LedLogicProperty.Update(ledl==0?false:true);
				AL.RelayLogicProperty.Update(reped==0?false:true);
				AL.TriggerModeProperty.Update(rstm);
				AL.TriggerOnRuptureProperty.Update(rop==0?false:true);
				AL.OnDelayProperty.Update(udt);
				AL.OffDelayProperty.Update(dft);
				AL.HysteresisTypeProperty.Update(hstm);
				AL.HysteresisAmplitudeProperty.RawUpdate(amp);
			}
		}

		/// <summary>
		/// Fills the 22 bytes at the offsets ReadAlarmConfig decodes and sends them in one write.
		/// Every setting of the alarm is sent again, not only the ones that changed.
		/// </summary>
		private void WriteAlarmConfig(int alarmId)
		{
			byte[] regs = new byte[22];

			ZENRETIX_AlarmRelay AL = device.Alarms[alarmId];

			regs[0] = AL.AlarmMemorizingProperty.Value ? (byte)1:(byte)0;
			regs[1] = AL.RelayMemorizingProperty.Value ? (byte)1:(byte)0;
			regs[2] = AL.LedLogicProperty.Value ? (byte)1:(byte)0;
			regs[3] = AL.RelayLogicProperty.Value ? (byte)1:(byte)0;
			regs[4] = (byte)AL.TriggerModeProperty.Value;
			regs[5] = (byte)AL.HysteresisTypeProperty.Value;
			regs[6] = (byte)AL.OnDelayProperty.Value;
			regs[7] = (byte)AL.OffDelayProperty.Value;
			regs[8] = AL.TriggerOnRuptureProperty.Value ? (byte)1:(byte)0;
			// A model assignment of 2 becomes 1 on the device, the same conversion the alarm
			// handlers apply.
			regs[9] = (byte)(device.Alarms[alarmId].InputAssignmentProperty.Value-1);

            ModbusToolkit.FloatToBytes((float)AL.AlarmThreshold1Property.RawValue, regs, 10);
            ModbusToolkit.FloatToBytes((float)AL.AlarmThreshold2Property.RawValue, regs, 14);
            ModbusToolkit.FloatToBytes((float)AL.HysteresisAmplitudeProperty.RawValue, regs, 18);

			// The block address here must match the one used by ReadAlarmConfig.
			base.WriteRegisters(129 + ((alarmId-1)*11), 11, regs);
		}

		/// <summary>
		/// Unlike alarms, output blocks are chosen by a switch, so only ids 1 and 2 are accepted.
		/// The id check runs only when readAll is true, and any other id then throws before
		/// anything is read.
		/// </summary>
		private void ReadOutputConfig(int analogOutputId, bool readAll )
		{
			ZENRETIX_AnalogOutput AO = device.AnalogOutputs[analogOutputId];
			if( readAll )
			{
				byte[] regs;
				switch(analogOutputId)
				{
					case 1:
                        // Output blocks are 15 registers, 30 bytes, at 99 and 114. The fallback
                        // ushort at byte 20 is register 109 or 124, which the fallback handlers
                        // write.
                        regs = base.ReadRegisters(99, 15);
						break;
					case 2:
                        regs = base.ReadRegisters(114, 15);
						break;
					default:
						throw new Exception("Invalid analogOutputId");
				}

				// Byte layout: 0 is the caliber, 1 the input assignment, 2 to 17 four floats, 18
				// to 19 two flags, 20 to 21 the fallback word, and 22 to 29 the two output limits.
				byte outdcal = regs[0];
				byte nb_input = regs[1];
				float olcal = ModbusToolkit.BytesToFloat(regs, 2);
				float ohcal = ModbusToolkit.BytesToFloat(regs, 6);
				float llim = ModbusToolkit.BytesToFloat(regs, 10);
				float hlim = ModbusToolkit.BytesToFloat(regs, 14);
				byte outm = regs[18];
				byte usml = regs[19];
				UInt16 fallback = ModbusToolkit.BytesToUShort(regs, 20);
				float olim = ModbusToolkit.BytesToFloat(regs, 22);
				float hlim2 = ModbusToolkit.BytesToFloat(regs, 26);
				
				// Device value 0 becomes model value 1, the inverse of the - 1 in the output
				// handlers and WriteOutputConfig.
				AO.InputAssignmentProperty.Update(nb_input+1);
				AO.OutputCaliberProperty.Update(outdcal);
				AO.OutputLowerCaliberProperty.RawUpdate(olcal);
				AO.OutputHigherCaliberProperty.RawUpdate(ohcal);
				AO.LowerInputProperty.RawUpdate(llim);
				AO.HigherInputProperty.RawUpdate(hlim);
				AO.OutputLimitationProperty.Update(outm==0?false:true);
				AO.MemorizeLastValueProperty.Update(usml==0?false:true);
				// The unsigned word is widened to int before it is stored.
				AO.FallbackValueProperty.RawUpdate((int)fallback);
				AO.LowerOutputLimitProperty.RawUpdate(olim);
				AO.HigherOutputLimitProperty.RawUpdate(hlim2);
			}
		}

		/// <summary>
		/// Builds the whole 30-byte block from the model first and then picks the start register.
		/// An invalid id throws only after the buffer has been filled, and nothing is sent.
		/// </summary>
		private void WriteOutputConfig(int analogOutputId)
		{
			byte[] regs = new byte[30];

			ZENRETIX_AnalogOutput AO = device.AnalogOutputs[analogOutputId];

			regs[0] = (byte)AO.OutputCaliberProperty.Value;
			regs[1] = (byte)(AO.InputAssignmentProperty.Value - 1);
			ModbusToolkit.FloatToBytes((float)AO.OutputLowerCaliberProperty.RawValue, regs, 2);
			ModbusToolkit.FloatToBytes((float)AO.OutputHigherCaliberProperty.RawValue, regs, 6);
			ModbusToolkit.FloatToBytes((float)AO.LowerInputProperty.RawValue, regs, 10);
			ModbusToolkit.FloatToBytes((float)AO.HigherInputProperty.RawValue, regs, 14);
			regs[18] = AO.OutputLimitationProperty.Value ? (byte)1:(byte)0;
			regs[19] = AO.MemorizeLastValueProperty.Value ? (byte)1:(byte)0;
			ModbusToolkit.UShortToBytes((ushort)AO.FallbackValueProperty.RawValue, regs, 20);
			ModbusToolkit.FloatToBytes((float)AO.LowerOutputLimitProperty.RawValue, regs, 22);
			ModbusToolkit.FloatToBytes((float)AO.HigherOutputLimitProperty.RawValue, regs, 26);
			
			switch(analogOutputId)
			{
				case 1:
					base.WriteRegisters(99, 15, regs);
					break;
				case 2:
					base.WriteRegisters(114, 15, regs);
					break;
				default:
					throw new Exception("Invalid analogOutputId");
			}
		}

		private void ReadHmiConfig( bool readAll )
		{
			

			// pas d'adresse Modus pour les modes d'IHM
		}

		private void WriteHmiConfig()
		{
			
		}

		/// <summary>
		/// Byte 0 of the buffer is the high byte of register 23, so regs[2] onward line up with bit
		/// addresses 384, 392 and so on up to 424, which the product handlers use.
		/// </summary>
		private void ReadProductConfig(bool readAll)
		{
			// 4 registers = 8 bytes from register 23. Bytes 0-1 are the Modbus address and baud
			// rate, bytes 2-7 are registers 24-26.
			byte[] regs = base.ReadRegisters( 23, 4 );

			byte modaddr = regs[0];
			byte mcbauds = regs[1];
			byte cpas = regs[2];
			byte uscm = regs[3];
			byte disp = regs[4];
			byte mcsel = regs[5];
			byte vtype = regs[6];
			byte ltime = regs[7];
			device.ModbusAddressProperty.Update(modaddr);
			device.ModbusBaudrateProperty.Update(mcbauds);
			// Address, baud rate and access level are refreshed even when readAll is false.
			// WriteEntireConfiguration relies on this.
			device.ConfigurationAccessLevelProperty.Update( cpas );

			if( readAll )
			{
				device.ConfigurationAccessProperty.Update( uscm );
				// (disp==1?1:0) == 1 holds only for a byte of exactly 1, unlike the input and
				// alarm flags, where any nonzero byte counts as true.
				device.Hmi.MaintainDisplayProperty.Update( (disp==1?1:0) == 1);
				device.Hmi.DisplayContrastProperty.Update( mcsel );
				device.AutoAbortSimulationProperty.Update( (ltime==1?1:0) == 1 );
                if (device.MaxAnalogInputs >= 1)
                {                                    
                    // Bit 0 of vtype is simulation on input 1 and bit 1 is simulation on input 2.
                    // The same mask is built in WriteProductConfig and in
                    // SimulationEnabledProperty_PropertyWritten.
                    device.AnalogInputs[1].SimulationEnabledProperty.Update((vtype & 0x01) == 0x01);
                }

                if(device.MaxAnalogInputs >= 2)
                {                     
                    device.AnalogInputs[2].SimulationEnabledProperty.Update((vtype & 0x02) == 0x02);
                }
			}
            
		}

		private void WriteProductConfig()
		{
            // Address and baud rate go through the dedicated slave configuration call, so the
            // register write below starts at 24 and skips register 23.
            ZENRETIX_ModbusBasedDevice.ConfigureModbusSlaveAndSpeed( device.Connection, 
				(byte)device.ModbusBaudrateProperty.Value, 
				(byte)device.ModbusAddressProperty.Value, 
				device.SerialNumber);

			// vtype is built the same way as in the shared simulation handler: 1 for input 1 only,
			// 2 for input 2 only, 3 for both.
			byte  vtype= 0;

            if (device.MaxAnalogInputs >= 1)
            {
                if (device.AnalogInputs[1].SimulationEnabled) vtype |= 0x01;
            }

            if (device.MaxAnalogInputs >= 2)
            {
                if (device.AnalogInputs[2].SimulationEnabled) vtype |= 0x02;
            }
			
			byte[] regs = new byte[6];
			// Both access settings are sent as their Index values, as in their own handlers, while
			// ReadProductConfig loads them with Update from the raw bytes.
			regs[0] = (byte)device.ConfigurationAccessLevelProperty.Index;
			regs[1] = (byte)device.ConfigurationAccessProperty.Index;
			regs[2] = device.Hmi.MaintainDisplayProperty.Value ? (byte)1:(byte)0;
			regs[3] = (byte)device.Hmi.DisplayContrastProperty.Value;
			regs[4] = vtype;
			regs[5] = device.AutoAbortSimulationProperty.Value ? (byte)1:(byte)0;

			// Registers 24-26 are written as six bytes in the same byte order that
			// ReadProductConfig reads.
			base.WriteRegisters(24, 3, regs);
		}

		/// <summary>
		/// Reads device's configuration in several steps so as to be fast
		/// and not affect user interface responsiveness when several devices
		/// are connected to the same bus.
		/// </summary>
		/// <param name="step">The current step, must be 0 at first</param>
		/// <returns>An integer that represents the next step's ordinal position or -1 if the configuration has been fully read.</returns>
		public override int ReadEntireConfiguration(int step)
		{
			// Each call performs one bus transaction group. The caller feeds the returned step
			// back in. After step 10, as for any unknown step, this returns -1.
			switch(step)
			{
				// An UnsupportedFeatureException from the identity check ends this call before any
				// configuration is read.
				case 0:
					ReadIdentity(true, true);
					return step+1;
				// The whole input configuration, including both segment tables, is read in this
				// single step.
				case 1:
					ReadInputConfig(true);
					return step+1;
				case 2:
					// Alarms are read in one step each, so steps 2-5 cover up to four alarms.
					if (device.AlarmsCount == 0)
					{
					}
					else if (device.AlarmsCount >= 1)
						ReadAlarmConfig(1, true);
					return step+1;
				// Every alarm step returns step + 1 even when its alarm is skipped, so a caller
				// that feeds each result back visits all eleven steps, 0 through 10.
				case 3:
					if (device.AlarmsCount >= 2)
						ReadAlarmConfig(2, true);
					return step+1;
				case 4:
					if (device.AlarmsCount >= 3)
						ReadAlarmConfig(3, true);
					return step+1;
				case 5:
					if (device.AlarmsCount >= 4)
						ReadAlarmConfig(4, true);
					return step+1;

				// Outputs are gated on AnalogOutputsCount here, whereas the constructor and
				// ReadAllVariables use MaxAnalogOutputs.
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
					return step+1;
				case 9:
					// Step 9 reads the product settings with readAll true, so all eight bytes,
					// including the simulation flags, reach the model.
					ReadProductConfig(true);
					return step+1;
                case 10:
                    // Remapping is read last, after identity has been read and the device has been
                    // set up.
                    ReadModbusRemapping();
                    return -1;
				default:
					return -1;
			}
		}

		#region Automatic source configuration and compatibility checks
		/// <summary>
		/// Runs before anything is written in WriteEntireConfiguration. Each check throws
		/// UnsupportedFeatureException when the model's current choice for input 1 is missing from
		/// the device's available list. The checks apply only when the device has exactly one
		/// input.
		/// </summary>
		private void CheckCompatibility()
		{
			if (device.AnalogInputsCount == 1)
			{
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

			try
			{
				// Here an unsupported function is detected through IndexOutOfRangeException, not
				// through a -1 result.
				if (device.AnalogInputsCount == 1) ZENRETIX_Input.IndexOf(device.AnalogInput.Function, device.AnalogInput.AvailableFunctions);
			}
			catch(IndexOutOfRangeException)
			{
				// The original exception is replaced, so callers see the same exception type as
				// for the caliber and sensor checks.
				throw new UnsupportedFeatureException("Selected function not supported on this device.");
			}
		}
		#endregion

		/// <summary>
		/// Writes everything in a fixed order: identity check, compatibility check, product
		/// settings, tag and comment, inputs, outputs, alarms, HMI, then remapping. An exception
		/// stops the sequence part way, and blocks written before it stay written.
		/// </summary>
		public override void WriteEntireConfiguration()
		{
			// identity: read only (we just need it to verify compatibility)
			ReadIdentity(false, true);

			// search for compatibility
			CheckCompatibility();

			// memorize current modbus comm speed
			byte bak_modbus_speed  = (byte)device.ModbusBaudrateProperty.Value;
			// The model values are saved because ReadProductConfig below overwrites them with what
			// the device currently holds.
			byte bak_modbus_address = (byte)device.ModbusAddressProperty.Value;

			// ensure data type coherency
			ReadProductConfig(false);
			byte this_modbus_speed = (byte)device.ModbusBaudrateProperty.Value;
			byte this_modbus_address = (byte)device.ModbusAddressProperty.Value;

			// restore original speed in device object
            if (device.ModbusAddressProperty.IsReadOnly == false)
			    device.ModbusAddressProperty.Update(bak_modbus_address);
            // The baud rate is restored with Write, which raises PropertyWritten, whereas the
            // address uses Update.
            if (device.ModbusBaudrateProperty.IsReadOnly == false)
                device.ModbusBaudrateProperty.Write(bak_modbus_speed);

			// write other parameters
			WriteProductConfig();
            // The tag and comment go out as one 50-register block after the product settings.
            WriteIdentity();
			
			// With false, the read calls load nothing, so the
			// model values are what gets written.
			ReadInputConfig(false);
			// Sends both input blocks and the segment tables.
			WriteInputConfig();

            // Output and alarm writes are gated on the device's reported counts, so outputs or
            // alarms beyond those counts are not written.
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

			
			
			if (device.AlarmsCount == 0)
			{}
			else if (device.AlarmsCount >= 1)
			{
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

            // remapping last, connection speed is affected.
            WriteModbusRemapping();
		}

        /// <summary>
        /// These are register numbers, not byte addresses. WriteRegisters walks them in this order.
        /// </summary>
        private static readonly int[] BrokenRegisters = { 27, 29, 30, 32 };
        /// <summary>
        /// Registers 27, 29, 30 and 32 cannot be written as holding registers, so any block that
        /// covers them is split. The list must stay in ascending order, because each match moves
        /// the start address forward and later entries are checked against the shrunken range.
        /// </summary>
        public override bool WriteRegisters(int address, int quantity, byte[] data, int dataOffset)
        {
            // intercept accesses to areas that need to be split
            // count common registers between area and BrokenRegisters list
            foreach (int i in BrokenRegisters)
            {
                // Worked example for WriteInputConfig (address 27, quantity 19). Register 27 goes
                // as coils 432-447 and leaves 28..45. Register 28 goes as a register and 29 as
                // coils 464-479. Register 30 goes as coils 480-495. Register 31 goes as a register
                // and 32 as coils 512-527. The final call then writes 33..45.
                if (i >= address && i < address + quantity)
                {
                    // split at first broken register
                    int hb = i - address;
                    // Sends the registers before the special one as a normal block. When the
                    // special register is the first one, hb is 0 and this call gets a quantity of
                    // 0.
                    base.WriteRegisters(address, hb, data, dataOffset);
                    address += hb;
                    quantity -= hb;
                    dataOffset += 2 * hb;

                    // copy bytes of broken register to separate coil registers
                    base.WriteCoils(address * 16 + 0, 8, data, dataOffset + 0);
                    // The special register's second byte goes to the coils 8 bits further on, so
                    // its high byte is at address * 16 and its low byte at address * 16 + 8. This
                    // is the same bit numbering the single-byte handlers use.
                    base.WriteCoils(address * 16 + 8, 8, data, dataOffset + 1);

                    // skip broken register
                    address++;
                    // address, quantity and dataOffset now point just past the special register,
                    // so the next list entry is tested against what is left.
                    quantity--;
                    dataOffset += 2;
                }
            }

            // Whatever remains after the last broken register, possibly with quantity 0.
            return base.WriteRegisters(address, quantity, data, dataOffset);
        }


		/// <summary>
		/// Indicates whether a byte address needs to preserve old values
		/// at other bit positions during a write.
		/// </summary>
		/// <param name="byteAddress"></param>
		/// <returns></returns>
		protected override bool CheckWriteByteAllowed(int byteAddress)
		{
			// The argument is a byte address, that is, register * 2 + (0 for the high byte or 1
			// for the low byte). A false result means the byte is written without preserving the
			// other bits at that position.
			if( byteAddress < 0 ) 
				return false;

			// Byte addresses below 36 are registers 0 to 17, the formatted values that
			// ReadAllVariables reads.
			if( byteAddress < 36 )
				return false;

			// Byte addresses 92 to 95 are registers 46 and 47, the gap between input 1's block and
			// input 2's.
			if( byteAddress >= 92 && byteAddress <= 95 )
				return false;

			// These bytes are exceptions carved out of the 146..197 range that follows. Because
			// this test comes first, these bytes return true.
			if( byteAddress == 164 ||
				byteAddress >= 178 && byteAddress <= 181 ||
				byteAddress >= 186 && byteAddress <= 189 ||
				byteAddress >= 194 && byteAddress <= 197
				)
			{
				// Byte 164 is the high byte of register 82, the command byte at bit 1312. Bytes
				// 178 to 181, 186 to 189 and 194 to 197 are registers 89 to 90, 93 to 94 and 97 to
				// 98, the simulated values of inputs 3, 2 and 1.
				return true;
			}
			else if( byteAddress >= 146 && byteAddress < 198 )
			{
				// Byte addresses 146 to 197 are registers 73 to 98, the live values that
				// ReadAllVariables reads.
				return false;
			}
            else if (byteAddress >= 1140 && byteAddress < 12000)
            {
                // Byte 1140 is register 570, and byte 12000 is register 6000, which is 0x1770,
                // where the remapping table starts.
                return false;
            }
            else if (byteAddress >= 12336 && byteAddress < 14042)
            {
                // Byte 12336 is register 6168, just past the tag and comment at 6118 to 6167. Byte
                // 14042 is register 7021, the first address passed for the resistance segments.
                return false;
            }
            else if (byteAddress >= 14850)
            {
                // Byte 14850 is register 7425. Every address from there up returns false.
                return false;
            }
            // Everything else returns true, for example the product registers 23 to 26, the input
            // blocks at 27 to 72 apart from 46 to 47, and the output and alarm blocks at 99 to
            // 172.
            return true;
		}

        protected override void PrepareToRetryRequest( int currentTrial )
        {
            // The base preparation runs first and the identity refresh after it. An
            // UnsupportedFeatureException from ProcessIdentityRegion would therefore surface from
            // the retry preparation.
            base.PrepareToRetryRequest(currentTrial);
            // Identity is re-read before each retry. Passing retry false means this read does not
            // itself go through the retry path.
            ReadIdentity(false, false);
        }
        
		#region device limits
		public override int MaxRegistersToReadAtOnce
		{
			get
			{
				// Each register holds 2 bytes, and 5 bytes of framing are reserved. For example, a
				// preferred size of 256 gives (256 - 5) / 2 = 125 registers. The result is never
				// above the base limit.
				int maxPacketSize = device.Connection.PreferredPacketSize;
				// 2 bytes CRC, 3 bytes msg head, 2 bytes msg tail
				int maxDataInPacket = (maxPacketSize - 5) / 2; // 2.5 bytes -> 2 regs/packet
				
				return Math.Min(maxDataInPacket, base.MaxRegistersToReadAtOnce);

			}
		}

		public override int MaxRegistersToWriteAtOnce
		{
			get
			{
                // Larger configuration writes go out in chunks of at most 8 registers.
                return 8;
			}
		}
		#endregion

		/// <summary>
		/// Input ids 1 to 3 select command codes 5 to 7 in the same command byte the alarm clear
		/// handlers use. Any other id throws IndexOutOfRangeException without writing anything.
		/// </summary>
		public override void ResetInputMinMax(int inputId)
		{
            switch (inputId)
            {
                case 1:
                    // Register bit 1312 takes command codes. Values 1-4 clear the memorized state
                    // of alarm 1-4, and values 5-7 reset the min/max of input 1-3.
                    base.WriteEightBits(0x05, 1312);
                    break;
                case 2:
                    base.WriteEightBits(0x06, 1312);
                    break;
                case 3:
                    base.WriteEightBits(0x07, 1312);
                    break;
                default:
                    throw new IndexOutOfRangeException();
            }
		}

        /// <summary>
        /// Register 67 is byte 80 of the ReadInputConfig buffer and offset 38 of the second block
        /// that WriteInputConfig sends.
        /// </summary>
        private void CalculationScalar2_PropertyWritten(object sender, EventArgs e)
        {
            ZENRETIX_TELIS_9000_CALC calcInput = (ZENRETIX_TELIS_9000_CALC)device.AnalogInputs[3];
            float lambda2 = (float)calcInput.CalculationScalar2Property.RawValue;
            base.WriteOneFloat(lambda2, 67);
        }

        /// <summary>
        /// Register 65 is byte 76 of the ReadInputConfig buffer and offset 34 of the second block
        /// that WriteInputConfig sends.
        /// </summary>
        private void CalculationScalar1_PropertyWritten(object sender, EventArgs e)
        {
            ZENRETIX_TELIS_9000_CALC calcInput = (ZENRETIX_TELIS_9000_CALC)device.AnalogInputs[3];
            float lambda1 = (float)calcInput.CalculationScalar1Property.RawValue;
            base.WriteOneFloat(lambda1, 65);
        }

        /// <summary>
        /// Sends the operator's Index to bit 808, the low byte of register 50, where
        /// ReadInputConfig reads calc_operator. The cast throws if input 3 is not of the CALC type.
        /// </summary>
        private void CalculationOperator_PropertyWritten(object sender, EventArgs e)
        {
            ZENRETIX_TELIS_9000_CALC calcInput = (ZENRETIX_TELIS_9000_CALC)device.AnalogInputs[3];
            byte calc = (byte)calcInput.CalculationOperatorProperty.Index;
            base.WriteEightBits(calc, 808);
        }


        #region Modbus Remapping

        /// <summary>
        /// Reads the remapping table from register 0x1770, which is 6000 in decimal, and pushes it
        /// into the model together with the device's remapping area.
        /// </summary>
        private void ReadModbusRemapping()
        {
            decimal[] rangeArr = device.RemappingArea;
            decimal[] defaultValues = device.DefaultRemappingValues;

            // 87 remapping entries start at register 0x1770. One byte is copied per entry into the
            // default values array, which must hold at least data.Length entries.
            byte[] data = base.ReadRemappingRegisters(0x1770, 87);

            // Each byte becomes one decimal entry. The entries are placed into the array obtained
            // from DefaultRemappingValues, which is then passed with RemappingArea to Update.
            for (int i = 0; i < data.Length; i++)
            {
                defaultValues[i] = data[i];
            }

            device.ModbusRemappingProperty.Update(rangeArr, defaultValues);
        }

        /// <summary>
        /// Sends one byte per point, taken from each point's Y value cast to byte, to the same
        /// start register the read uses. The count argument is 87, the same as in
        /// ReadModbusRemapping.
        /// </summary>
        private void WriteModbusRemapping()
        {
            // One byte is written per remapping entry, taken from the Y value of each point.
            byte[] data = new byte[device.ModbusRemappingProperty.Size];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = (byte)device.ModbusRemappingProperty.GetY(i);
            }
            base.WriteRemappingRegisters(0x1770, 87, data);
        }

        /// <summary>
        /// Any write to the remapping property sends the whole table again.
        /// WriteEntireConfiguration also calls WriteModbusRemapping, as its last step.
        /// </summary>
        private void ModbusRemappingProperty_PropertyWritten(object sender, EventArgs e)
        {
            WriteModbusRemapping();
        }

        #endregion
	}
}
