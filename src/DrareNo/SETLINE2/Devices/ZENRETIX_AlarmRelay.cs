using System;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// An alarm and its relay, watching the input chosen by InputAssignmentProperty (from 1).
    /// Thresholds and hysteresis are stored in device units and scaled by the grids with the
    /// assigned input's type row, caliber index and decimals, so they follow that input.
    /// </summary>
    public abstract class ZENRETIX_AlarmRelay : ZENRETIX_Component
    {
        /// <summary>
        /// Trigger modes; the value is the device's code. NO/None, LL/Low, HL/High and WIN/Window
        /// are the same modes under the names of different models.
        /// </summary>
        public enum Triggers
        {
            NO = 0,
            None = 0,
            LL = 1,
            Low = 1,
            HL = 2,
            High = 2,
            WIN = 3,
            Window = 3,
            ManualMode = 4,
            ProcessError = 5,
            MeasuringValue = 6,
            ValveAB = 7,
            Valve123 = 8
        }

        /// <summary>
        /// Hysteresis kinds; the value is the device's code.
        /// </summary>
        public enum HysteresisTypes
        {
            ADR = 0,
            RDA = 1,
            Hysteresis = 2,
            None = 3
        }

        private ZENRETIX_Input boundInput;

        /// <param name="id">Relay number, from 1.</param>
        protected ZENRETIX_AlarmRelay(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent)
        {
            ID = id;
            InputAssignmentProperty = new InteractiveDecimal(this, "InputAssignment", false);
            TriggerModeProperty = new InteractiveDecimal(this, "TriggerMode", false);
            AlarmThreshold1Property = new ScalableValue(this, "AlarmThreshold1", false);
            AlarmThreshold2Property = new ScalableValue(this, "AlarmThreshold2", false);
            HysteresisTypeProperty = new InteractiveDecimal(this, "HysteresisType", false);
            HysteresisAmplitudeProperty = new ScalableValue(this, "HysteresisAmplitude", false);
            OnDelayProperty = new InteractiveDecimal(this, "OnDelay", false);
            OffDelayProperty = new InteractiveDecimal(this, "OffDelay", false);
            AlarmMemorizingProperty = new InteractiveBoolean(this, "AlarmMemorizing", false);
            RelayMemorizingProperty = new InteractiveBoolean(this, "RelayMemorizing", false);
            LedLogicProperty = new InteractiveBoolean(this, "LedLogic", false);
            RelayLogicProperty = new InteractiveBoolean(this, "RelayLogic", false);
            TriggerOnRuptureProperty = new InteractiveBoolean(this, "TriggerOnRupture", false);
            TriggerOnGrossValueProperty = new InteractiveBoolean(this, "TriggerOnGrossValue", false);
            MemorizedAlarmStateProperty = new InteractiveBoolean(this, "MemorizedAlarmState", true);
            AlarmStateProperty = new InteractiveBoolean(this, "AlarmState", true);
            RelayStateProperty = new InteractiveBoolean(this, "RelayState", IsRelayStatePropertyReadOnly);
            foreach (ScalableValue value in new[] { AlarmThreshold1Property, AlarmThreshold2Property, HysteresisAmplitudeProperty })
                ZENRETIX_Input.DriveScale(value, () => AnalogInput);
            TriggerModeProperty.Update(DefaultTriggerMode);
            AlarmThreshold1Property.RawUpdate(DefaultThreshold);
            AlarmThreshold2Property.RawUpdate(DefaultThreshold);
            InputAssignmentProperty.PropertyChanged += InputAssignmentProperty_PropertyChanged;
            AlarmStateProperty.PropertyChanged += AlarmStateProperty_PropertyChanged;
            MemorizedAlarmStateProperty.PropertyChanged += AlarmStateProperty_PropertyChanged;
        }

        public int ID { get; private set; }

        internal override string ConfigName
        {
            get { return string.Format(TRANSLATIONS.Trad.GetString("ZENRETIX_ALARM_ID"), ID); }
        }

        public InteractiveDecimal InputAssignmentProperty { get; private set; }

        /// <summary>
        /// The trigger mode code (see Triggers).
        /// </summary>
        public InteractiveDecimal TriggerModeProperty { get; private set; }
        public ScalableValue AlarmThreshold1Property { get; private set; }
        public ScalableValue AlarmThreshold2Property { get; private set; }

        /// <summary>
        /// The hysteresis kind code (see HysteresisTypes).
        /// </summary>
        public InteractiveDecimal HysteresisTypeProperty { get; private set; }
        public ScalableValue HysteresisAmplitudeProperty { get; private set; }
        public InteractiveDecimal OnDelayProperty { get; private set; }
        public InteractiveDecimal OffDelayProperty { get; private set; }
        public InteractiveBoolean AlarmMemorizingProperty { get; private set; }
        public InteractiveBoolean RelayMemorizingProperty { get; private set; }
        public InteractiveBoolean LedLogicProperty { get; private set; }
        public InteractiveBoolean RelayLogicProperty { get; private set; }
        public InteractiveBoolean TriggerOnRuptureProperty { get; private set; }
        public InteractiveBoolean TriggerOnGrossValueProperty { get; private set; }
        public InteractiveBoolean MemorizedAlarmStateProperty { get; private set; }
        public InteractiveBoolean AlarmStateProperty { get; private set; }
        public InteractiveBoolean RelayStateProperty { get; private set; }

        /// <summary>
        /// The assigned input; null while the assignment names none.
        /// </summary>
        public ZENRETIX_Input AnalogInput
        {
            get
            {
                int i = AssignedAnalogInput;
                ZENRETIX_Input[] inputs = parentDevice.AnalogInputs;
                return i >= 1 && i < inputs.Length ? inputs[i] : null;
            }
        }

        public int AssignedAnalogInput
        {
            get { return (int)InputAssignmentProperty.Value; }
        }

        public bool AlarmState
        {
            get { return AlarmStateProperty.Value; }
        }

        /// <summary>
        /// Setting it to false acknowledges a latched alarm; it goes by WriteOrUpdate.
        /// </summary>
        public bool MemorizedAlarmState
        {
            get { return MemorizedAlarmStateProperty.Value; }
            set { WriteOrUpdate(MemorizedAlarmStateProperty, value ? 1 : 0); }
        }

        public abstract Triggers[] AvailableTriggers { get; }

        public abstract HysteresisTypes[] AvailableHysteresisTypes { get; }

        /// <summary>
        /// Whether the user may not set the relay state. Read once, when the relay is built.
        /// </summary>
        protected virtual bool IsRelayStatePropertyReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// The trigger mode code a new relay starts with.
        /// </summary>
        protected abstract decimal DefaultTriggerMode { get; }

        /// <summary>
        /// The thresholds a new relay starts with, in device units.
        /// </summary>
        protected abstract decimal DefaultThreshold { get; }

        /// <summary>
        /// Called when the assigned input's type or caliber changes, or the assignment does; the
        /// scaled values then follow the input.
        /// </summary>
        protected virtual void CaliberChanged()
        {
            RescaleValues();
        }

        private void InputAssignmentProperty_PropertyChanged(object sender, EventArgs e)
        {
            if (boundInput != null)
                boundInput.CaliberChanged -= AnalogInput_CaliberChanged;
            boundInput = AnalogInput;
            if (boundInput != null)
            {
                boundInput.CaliberChanged += AnalogInput_CaliberChanged;
                CaliberChanged();
            }
        }

        /// <summary>
        /// A state read or acknowledged: the device tells its alarms changed.
        /// </summary>
        private void AlarmStateProperty_PropertyChanged(object sender, EventArgs e)
        {
            parentDevice.OnAlarmsChanged();
        }

        private void AnalogInput_CaliberChanged(object sender, ZENRETIX_Input.CaliberEventArgs e)
        {
            CaliberChanged();
        }
    }
}
