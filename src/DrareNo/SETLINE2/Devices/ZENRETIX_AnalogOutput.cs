using System;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// An analog output that copies the input chosen by InputAssignmentProperty (from 1). The
    /// output-side values scale by the output's caliber index (OutputScales); the input range
    /// (LowerInput, HigherInput) scales like the assigned input's values.
    /// </summary>
    public abstract class ZENRETIX_AnalogOutput : ZENRETIX_Component
    {
        private ZENRETIX_Input boundInput;

        /// <param name="id">Output number, from 1.</param>
        protected ZENRETIX_AnalogOutput(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent)
        {
            ID = id;
            InputAssignmentProperty = new InteractiveDecimal(this, "InputAssignment", false);
            OutputCaliberProperty = new InteractiveDecimal(this, "OutputCaliber", false);
            OutputValueProperty = new ScalableValue(this, "OutputValue", true);
            OutputValueMinimumProperty = new ScalableValue(this, "OutputValueMinimum", true);
            OutputValueMaximumProperty = new ScalableValue(this, "OutputValueMaximum", true);
            OutputLowerCaliberProperty = new ScalableValue(this, "OutputLowerCaliber", false);
            OutputHigherCaliberProperty = new ScalableValue(this, "OutputHigherCaliber", false);
            LowerInputProperty = new ScalableValue(this, "LowerInput", false);
            HigherInputProperty = new ScalableValue(this, "HigherInput", false);
            LowerOutputLimitProperty = new ScalableValue(this, "LowerOutputLimit", false);
            HigherOutputLimitProperty = new ScalableValue(this, "HigherOutputLimit", false);
            FallbackValueProperty = new ScalableValue(this, "FallbackValue", false);
            OutputLimitationProperty = new InteractiveBoolean(this, "OutputLimitation", false);
            MemorizeLastValueProperty = new InteractiveBoolean(this, "MemorizeLastValue", false);

            foreach (ScalableValue value in new[] { OutputValueProperty, OutputValueMinimumProperty, OutputValueMaximumProperty, OutputLowerCaliberProperty,
                OutputHigherCaliberProperty, LowerOutputLimitProperty, HigherOutputLimitProperty, FallbackValueProperty })
                value.ScaleColumn = () => (int)OutputCaliberProperty.Value;
            foreach (ScalableValue value in new[] { LowerInputProperty, HigherInputProperty })
                ZENRETIX_Input.DriveScale(value, () => AnalogInput);
            OutputLowerCaliberProperty.OutputScales = OutputCaliberScales;
            OutputHigherCaliberProperty.OutputScales = OutputCaliberScales;
            FallbackValueProperty.OutputScales = FallbackValueScales;
            LowerOutputLimitProperty.OutputScales = OutputLimitScales;
            HigherOutputLimitProperty.OutputScales = OutputLimitScales;

            OutputCaliberProperty.Update(DefaultOutputCaliber);
            foreach (ScalableValue value in new[] { OutputLowerCaliberProperty, OutputHigherCaliberProperty })
            {
                value.Minimum = DefaultLowestCaliber;
                value.Maximum = DefaultHighestCaliber;
            }
            OutputLowerCaliberProperty.Update(DefaultLowerCaliber);
            OutputHigherCaliberProperty.Update(DefaultHigherCaliber);
            OutputCaliberProperty.PropertyChanged += (s, e) => RescaleValues();
            InputAssignmentProperty.PropertyChanged += InputAssignmentProperty_PropertyChanged;
            InputAssignmentProperty.Update(1);
        }

        public int ID { get; private set; }

        internal override string ConfigName
        {
            get { return string.Format(TRANSLATIONS.Trad.GetString(TRANSLATIONS.Trad.output.analog_output.ToString()), ID); }
        }

        public InteractiveDecimal InputAssignmentProperty { get; private set; }

        /// <summary>
        /// The code of the output caliber: its position in AvailableCalibers.
        /// </summary>
        public InteractiveDecimal OutputCaliberProperty { get; private set; }
        public ScalableValue OutputValueProperty { get; private set; }
        public ScalableValue OutputValueMinimumProperty { get; private set; }
        public ScalableValue OutputValueMaximumProperty { get; private set; }
        public ScalableValue OutputLowerCaliberProperty { get; private set; }
        public ScalableValue OutputHigherCaliberProperty { get; private set; }
        public ScalableValue LowerInputProperty { get; private set; }
        public ScalableValue HigherInputProperty { get; private set; }
        public ScalableValue LowerOutputLimitProperty { get; private set; }
        public ScalableValue HigherOutputLimitProperty { get; private set; }

        /// <summary>
        /// The value output when the input fails; the device keeps it as a 16-bit integer.
        /// </summary>
        public ScalableValue FallbackValueProperty { get; private set; }
        public InteractiveBoolean OutputLimitationProperty { get; private set; }
        public InteractiveBoolean MemorizeLastValueProperty { get; private set; }

        /// <summary>
        /// The assigned input; null while the assignment names none.
        /// </summary>
        public ZENRETIX_Input AnalogInput
        {
            get
            {
                int i = (int)InputAssignmentProperty.Value;
                ZENRETIX_Input[] inputs = parentDevice.AnalogInputs;
                return i >= 1 && i < inputs.Length ? inputs[i] : null;
            }
        }

        /// <summary>
        /// The unit of the selected output caliber; empty when the code names none.
        /// </summary>
        public string CaliberUnit
        {
            get
            {
                ZENRETIX_Caliber[] calibers = AvailableCalibers;
                int i = (int)OutputCaliberProperty.Value;
                return i >= 0 && i < calibers.Length ? calibers[i].Unit : "";
            }
        }

        public abstract ZENRETIX_Caliber[] AvailableCalibers { get; }

        /// <summary>
        /// The input range bounds before scaling.
        /// </summary>
        protected abstract decimal UnscaledLowestInput { get; }
        protected abstract decimal UnscaledHighestInput { get; }

        /// <summary>
        /// Scales of the output calibers, fallback value and output limits, by output caliber index.
        /// </summary>
        protected abstract decimal[] OutputCaliberScales { get; }
        protected abstract decimal[] FallbackValueScales { get; }
        protected abstract decimal[] OutputLimitScales { get; }

        /// <summary>
        /// The output caliber code a new output starts with.
        /// </summary>
        protected abstract decimal DefaultOutputCaliber { get; }

        /// <summary>
        /// The output range a new output starts with, and the bounds an editor offers for it: by
        /// default the default caliber's nominal and absolute bounds.
        /// </summary>
        protected virtual decimal DefaultLowerCaliber
        {
            get { return AvailableCalibers[(int)DefaultOutputCaliber].Minimum; }
        }

        protected virtual decimal DefaultHigherCaliber
        {
            get { return AvailableCalibers[(int)DefaultOutputCaliber].Maximum; }
        }

        protected virtual decimal DefaultLowestCaliber
        {
            get { return AvailableCalibers[(int)DefaultOutputCaliber].AbsoluteMinimum; }
        }

        protected virtual decimal DefaultHighestCaliber
        {
            get { return AvailableCalibers[(int)DefaultOutputCaliber].AbsoluteMaximum; }
        }

        /// <summary>
        /// Starts following the input now assigned.
        /// </summary>
        protected virtual void RegisterEvents(ZENRETIX_Input ai)
        {
            ai.CaliberChanged += AnalogInput_CaliberChanged;
        }

        protected virtual void UnregisterEvents(ZENRETIX_Input ai)
        {
            ai.CaliberChanged -= AnalogInput_CaliberChanged;
        }

        /// <summary>
        /// Called when the assigned input's type or caliber changes, or the assignment does.
        /// </summary>
        protected virtual void CaliberChanged()
        {
            FixFormattedValueLimits();
            RescaleValues();
        }

        /// <summary>
        /// Bounds the input range to the unscaled span divided by the input range's scale.
        /// </summary>
        protected void FixFormattedValueLimits()
        {
            foreach (ScalableValue value in new[] { LowerInputProperty, HigherInputProperty })
            {
                value.Minimum = UnscaledLowestInput / value.Scale;
                value.Maximum = UnscaledHighestInput / value.Scale;
            }
        }

        private void InputAssignmentProperty_PropertyChanged(object sender, EventArgs e)
        {
            if (boundInput != null)
                UnregisterEvents(boundInput);
            boundInput = AnalogInput;
            if (boundInput != null)
            {
                RegisterEvents(boundInput);
                CaliberChanged();
            }
        }

        private void AnalogInput_CaliberChanged(object sender, ZENRETIX_Input.CaliberEventArgs e)
        {
            CaliberChanged();
        }
    }
}
