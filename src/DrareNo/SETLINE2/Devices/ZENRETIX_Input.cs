using System;
using System.Globalization;
using System.Linq;
using TRANSLATIONS;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// An input of a device: its measured value, the displayed (formatted) value worked out from
    /// it, and their settings. Scaled values follow the input's type row, caliber index and
    /// decimals. CaliberChanged is raised whenever the type or the selected caliber changes.
    /// </summary>
    public abstract class ZENRETIX_Input : ZENRETIX_Component
    {
        /// <summary>
        /// Kinds of measure; the value is the row of the scale grids and the code the device
        /// stores. PT100 is the RTD type and Ohm the resistance type under their other names.
        /// </summary>
        public enum Types
        {
            Current = 0,
            Voltage = 1,
            Potentiometer = 2,
            Resistance = 3,
            Ohm = 3,
            RTD = 4,
            PT100 = 4,
            TC = 5,
            CALCULATION = 6,
            Calculation = 6
        }

        /// <summary>
        /// Functions applied to the displayed value; the value is the device's code.
        /// </summary>
        public enum Functions
        {
            None = 0,
            FlowMeter = 1,
            Scale = 2,
            MaxMin = 3,
            PT111 = 4
        }

        /// <summary>
        /// Display units a device may offer.
        /// </summary>
        public enum Units
        {
        }

        /// <summary>
        /// Groups of display units a device may offer.
        /// </summary>
        public enum UnitGroup
        {
        }

        /// <summary>
        /// The type and caliber an input has just taken.
        /// </summary>
        public class CaliberEventArgs : EventArgs
        {
            public CaliberEventArgs(Types type, ZENRETIX_Caliber caliber)
            {
                Type = type;
                Caliber = caliber;
            }

            public Types Type { get; private set; }

            public ZENRETIX_Caliber Caliber { get; private set; }
        }

        protected static readonly Trad m_traduction = new Trad(CultureInfo.CurrentUICulture);

        private Types lastType;
        private ZENRETIX_Caliber lastCaliber;
        private int lastCaliberIndex;

        public event EventHandler<CaliberEventArgs> CaliberChanged;

        /// <param name="id">Input number, from 1.</param>
        protected ZENRETIX_Input(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent)
        {
            ID = id;
            MeasuredValueProperty = new ScalableInputValue(this, "MeasuredValue", true);
            MeasuredValueLowerCaliberProperty = new ScalableValue(this, "MeasuredValueLowerCaliber", false);
            MeasuredValueHigherCaliberProperty = new ScalableValue(this, "MeasuredValueHigherCaliber", false);
            FormattedValueProperty = new ScalableInputValue(this, "FormattedValue", true);
            FormattedValueMinimumProperty = new ScalableInputValue(this, "FormattedValueMinimum", true);
            FormattedValueMaximumProperty = new ScalableInputValue(this, "FormattedValueMaximum", true);
            FormattedValueLowerLimitProperty = new ScalableValue(this, "FormattedValueLowerLimit", false);
            FormattedValueHigherLimitProperty = new ScalableValue(this, "FormattedValueHigherLimit", false);
            FormattedValueOffsetProperty = new ScalableValue(this, "FormattedValueOffset", false);
            FormattedValueFilterProperty = new InteractiveDecimal(this, "FormattedValueFilter", false);
            CutOffValueProperty = new ScalableValue(this, "CutOffValue", false);
            CutOffEnabledProperty = new InteractiveBoolean(this, "CutOffEnabled", false);
            SimulatedValueProperty = new ScalableValue(this, "SimulatedValue", false);
            SimulationEnabledProperty = new InteractiveBoolean(this, "SimulationEnabled", false);
            foreach (ScalableValue value in Properties(this).Values.OfType<ScalableValue>())
                DriveScale(value);
            FormattedValueLowerLimitProperty.PropertyUpdated += FormattedValueLowerLimitProperty_PropertyUpdated;
            FormattedValueHigherLimitProperty.PropertyUpdated += FormattedValueHigherLimitProperty_PropertyUpdated;
        }

        public int ID { get; private set; }

        internal override string ConfigName
        {
            get { return DisplayName; }
        }

        #region Values
        public ScalableInputValue MeasuredValueProperty { get; private set; }
        public ScalableValue MeasuredValueLowerCaliberProperty { get; private set; }
        public ScalableValue MeasuredValueHigherCaliberProperty { get; private set; }
        public ScalableInputValue FormattedValueProperty { get; private set; }
        public ScalableInputValue FormattedValueMinimumProperty { get; private set; }
        public ScalableInputValue FormattedValueMaximumProperty { get; private set; }
        public ScalableValue FormattedValueLowerLimitProperty { get; private set; }
        public ScalableValue FormattedValueHigherLimitProperty { get; private set; }
        public ScalableValue FormattedValueOffsetProperty { get; private set; }
        public InteractiveDecimal FormattedValueFilterProperty { get; private set; }
        public ScalableValue CutOffValueProperty { get; private set; }
        public InteractiveBoolean CutOffEnabledProperty { get; private set; }
        public ScalableValue SimulatedValueProperty { get; private set; }
        public InteractiveBoolean SimulationEnabledProperty { get; private set; }
        #endregion

        #region Type and caliber
        public abstract Types Type { get; set; }

        public abstract Types[] AvailableTypes { get; }

        /// <summary>
        /// The selected caliber of the current type; null when there is none.
        /// </summary>
        public abstract ZENRETIX_Caliber Caliber { get; }

        /// <summary>
        /// The position of the selected caliber in its type's list: the column of the scale grids.
        /// </summary>
        public abstract int CaliberIndex { get; }

        public decimal LowerCaliber
        {
            get { return MeasuredValueLowerCaliberProperty.Value; }
        }

        public decimal HigherCaliber
        {
            get { return MeasuredValueHigherCaliberProperty.Value; }
        }

        /// <summary>
        /// The unit of the selected caliber; empty when there is none.
        /// </summary>
        public string MeasuredUnit
        {
            get { return Caliber == null ? "" : Caliber.Unit; }
        }

        /// <summary>
        /// True for a process measure whose scaled values follow the decimals; false for
        /// temperatures and resistances, whose scale is fixed.
        /// </summary>
        public abstract bool ProcessInput { get; }

        /// <summary>
        /// True when the displayed value of that type and caliber is a temperature.
        /// </summary>
        public virtual bool IsTemperatureDisplay(Types typ, ZENRETIX_Caliber cal)
        {
            return typ == Types.RTD || typ == Types.TC;
        }

        /// <summary>
        /// The row of the scale grids: the type code.
        /// </summary>
        internal virtual int ScaleRow
        {
            get { return (int)Type; }
        }

        /// <summary>
        /// The decimals scaled values take when DecimalsSensitive.
        /// </summary>
        internal virtual int ScaleDecimals
        {
            get { return 0; }
        }

        /// <summary>
        /// Links the value's scale to this input's type row, caliber index and decimals.
        /// </summary>
        internal void DriveScale(ScalableValue value)
        {
            DriveScale(value, () => this);
        }

        /// <summary>
        /// Links the value's scale to the type row, caliber index and decimals of whichever input
        /// the function gives at the time; with no input, the factor is 1.
        /// </summary>
        internal static void DriveScale(ScalableValue value, Func<ZENRETIX_Input> input)
        {
            value.ScaleRow = () => input() == null ? -1 : input().ScaleRow;
            value.ScaleColumn = () => input() == null ? -1 : input().CaliberIndex;
            value.ScaleDecimals = () => input() == null ? 0 : input().ScaleDecimals;
        }

        /// <summary>
        /// Raises CaliberChanged when the type or the selected caliber differs from the last ones
        /// seen.
        /// </summary>
        internal void CheckCaliber()
        {
            Types type = Type;
            ZENRETIX_Caliber caliber = Caliber;
            int index = CaliberIndex;
            bool changed = type != lastType || caliber != lastCaliber || index != lastCaliberIndex;
            lastType = type;
            lastCaliber = caliber;
            lastCaliberIndex = index;
            if (changed)
                OnCaliberChanged(new CaliberEventArgs(type, caliber));
        }

        protected virtual void OnCaliberChanged(CaliberEventArgs args)
        {
            RescaleValues();
            EventHandler<CaliberEventArgs> handler = CaliberChanged;
            if (handler != null)
                handler(this, args);
        }

        /// <summary>
        /// The position of the caliber in the list; -1 when it is not there or there is no list.
        /// </summary>
        public static int IndexOf(ZENRETIX_Caliber caliber, ZENRETIX_Caliber[] calibers)
        {
            return calibers == null ? -1 : Array.IndexOf(calibers, caliber);
        }

        /// <summary>
        /// The position of the function in the list; throws IndexOutOfRangeException when it is
        /// not there.
        /// </summary>
        public static int IndexOf(Functions function, Functions[] functions)
        {
            int index = functions == null ? -1 : Array.IndexOf(functions, function);
            if (index < 0)
                throw new IndexOutOfRangeException();
            return index;
        }
        #endregion

        public virtual string DisplayName
        {
            get { return string.Format("Input {0}", ID); }
        }

        public virtual bool IsConfigurable
        {
            get { return true; }
        }

        public virtual bool IsRuptureSupported
        {
            get { return true; }
        }

        /// <summary>
        /// A note on the firmware that supports the function or caliber; null for none.
        /// </summary>
        [Obsolete]
        public virtual string GetSupportInformation(object o)
        {
            return null;
        }

        /// <summary>
        /// The offset added to the displayed value; setting it goes by WriteOrUpdate.
        /// </summary>
        public decimal Offset
        {
            get { return FormattedValueOffsetProperty.Value; }
            set { WriteOrUpdate(FormattedValueOffsetProperty, value); }
        }

        public bool SimulationEnabled
        {
            get { return SimulationEnabledProperty.Value; }
        }

        /// <summary>
        /// The displayed value's range follows the limits.
        /// </summary>
        protected virtual void FormattedValueLowerLimitProperty_PropertyUpdated(object sender, EventArgs e)
        {
            FormattedValueProperty.Minimum = FormattedValueLowerLimitProperty.Value;
        }

        protected virtual void FormattedValueHigherLimitProperty_PropertyUpdated(object sender, EventArgs e)
        {
            FormattedValueProperty.Maximum = FormattedValueHigherLimitProperty.Value;
        }
    }
}
