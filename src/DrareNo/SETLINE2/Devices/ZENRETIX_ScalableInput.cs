using System;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// An input whose displayed value has decimals, a resolution, a function and a display unit.
    /// Its scaled values that are DecimalsSensitive follow FormattedValueDecimals.
    /// </summary>
    public abstract class ZENRETIX_ScalableInput : ZENRETIX_Input
    {
        protected ZENRETIX_ScalableInput(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent, id)
        {
            FormattedValueDecimalsProperty = new InteractiveDecimal(this, "FormattedValueDecimals", false);
            FormattedValueFunctionProperty = new InteractiveDecimal(this, "FormattedValueFunction", false);
            FormattedValueResolutionProperty = new InteractiveBoolean(this, "FormattedValueResolution", false);
            DisplayUnitProperty = new InteractiveDecimal(this, "DisplayUnit", false);
            FormattedValueCustomUnitProperty = new InteractiveString(this, "FormattedValueCustomUnit", false);
            ProcessInputSegmentsProperty = new ZENRETIX_InputTable(this, "ProcessInputSegments", false);
            FormattedValueDecimalsProperty.PropertyChanged += (s, e) => RescaleValues();
        }

        public InteractiveDecimal FormattedValueDecimalsProperty { get; private set; }
        public InteractiveDecimal FormattedValueFunctionProperty { get; private set; }
        public InteractiveBoolean FormattedValueResolutionProperty { get; private set; }
        public InteractiveDecimal DisplayUnitProperty { get; private set; }

        /// <summary>
        /// Null for a predefined unit, empty for none, otherwise the user's own unit.
        /// </summary>
        public InteractiveString FormattedValueCustomUnitProperty { get; private set; }

        public ZENRETIX_InputTable ProcessInputSegmentsProperty { get; private set; }

        internal override int ScaleDecimals
        {
            get { return (int)FormattedValueDecimalsProperty.Value; }
        }

        /// <summary>
        /// 4 minus the decimals.
        /// </summary>
        public virtual int FormattedValueDivider
        {
            get { return (int)(4 - FormattedValueDecimalsProperty.Value); }
            set { WriteOrUpdate(FormattedValueDecimalsProperty, 4 - value); }
        }

        /// <summary>
        /// The lowest value the input can display.
        /// </summary>
        public virtual decimal EffectiveLowerLimit
        {
            get { return FormattedValueLowerLimitProperty.Value; }
        }

        public virtual decimal EffectiveHigherLimit
        {
            get { return FormattedValueHigherLimitProperty.Value; }
        }

        /// <summary>
        /// The unit shown beside the displayed value; null for none.
        /// </summary>
        public virtual string DisplayUnitString
        {
            get { return null; }
        }

        public virtual Units[] AvailableDisplayUnits
        {
            get { return null; }
        }

        public virtual UnitGroup[] AvailableUnitGroups
        {
            get { return null; }
        }

        /// <summary>
        /// The functions this input offers; null for none.
        /// </summary>
        public virtual Functions[] AvailableFunctions
        {
            get { return null; }
        }

        /// <summary>
        /// Decides, for a new type and caliber, whether the resolution is locked and whether it
        /// takes a forced value. By default it is free.
        /// </summary>
        protected virtual void FixResolution(CaliberEventArgs args, out bool isReadOnly, out bool forceResolution, out bool forcedValue)
        {
            isReadOnly = false;
            forceResolution = false;
            forcedValue = false;
        }

        /// <summary>
        /// Applies FixResolution to the resolution before the change is told.
        /// </summary>
        protected override void OnCaliberChanged(CaliberEventArgs args)
        {
            bool isReadOnly, forceResolution, forcedValue;
            FixResolution(args, out isReadOnly, out forceResolution, out forcedValue);
            FormattedValueResolutionProperty.IsReadOnly = isReadOnly;
            if (forceResolution)
                FormattedValueResolutionProperty.Update(forcedValue);
            base.OnCaliberChanged(args);
        }
    }
}
