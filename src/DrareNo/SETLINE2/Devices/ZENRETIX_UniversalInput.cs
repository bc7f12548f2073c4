/*
 * Models an input whose setup is a set of numeric codes: one type code, plus one caliber code for
 * each type. Derived inputs offer ranges by overriding the Available lists. Pick turns a code into
 * the matching list entry, and Caliber and CaliberIndex choose the code that belongs to the
 * current Type. AvailableTypes is built from whichever lists are not null. Each change to the type
 * code or to a caliber code runs CheckCaliber. An update to the resistance caliber calls the
 * FixResistanceDecimals hook.
 */
using System;
using System.Collections.Generic;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// An input that measures current, voltage, potentiometer, resistance, RTD or thermocouple.
    /// MeasuredValueTypeProperty holds the type code, and each type has the code of its selected
    /// caliber, which is the caliber's position in that type's list (thermocouples have no list
    /// here, so their caliber is null).
    /// </summary>
    public abstract class ZENRETIX_UniversalInput : ZENRETIX_ScalableInput
    {
        /// <summary>
        /// Every property is created before the loop subscribes to it, so that no handler is
        /// attached to a null property.
        /// </summary>
        protected ZENRETIX_UniversalInput(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent, id)
        {
            MeasuredValueTypeProperty = new InteractiveDecimal(this, "MeasuredValueType", false);
            CurrentCaliberProperty = new InteractiveDecimal(this, "CurrentCaliber", false);
            VoltageCaliberProperty = new InteractiveDecimal(this, "VoltageCaliber", false);
            PotentiometerCaliberProperty = new InteractiveDecimal(this, "PotentiometerCaliber", false);
            ResistanceCaliberProperty = new InteractiveDecimal(this, "ResistanceCaliber", false);
            RtdSensorProperty = new InteractiveDecimal(this, "RtdSensor", false);
            ThermocoupleProperty = new InteractiveDecimal(this, "Thermocouple", false);
            TemperatureUnitProperty = new InteractiveDecimal(this, "TemperatureUnit", false);
            ExternalColdJunctionCompensationProperty = new InteractiveBoolean(this, "ExternalColdJunctionCompensation", false);
            ResistanceSegmentsProperty = new ZENRETIX_InputTable(this, "ResistanceSegments", false);
            // Seven codes are watched: the type code and the six caliber codes. The temperature
            // unit, the cold junction flag and the segment table do not trigger CheckCaliber.
            foreach (InteractiveProperty code in new InteractiveProperty[] { MeasuredValueTypeProperty, CurrentCaliberProperty, VoltageCaliberProperty,
                PotentiometerCaliberProperty, ResistanceCaliberProperty, RtdSensorProperty, ThermocoupleProperty })
                code.PropertyChanged += (s, e) => CheckCaliber();
            // Hooked to PropertyUpdated, which is raised through Updated;
            // InteractiveDecimal.Update calls Updated, while Write goes through Written instead.
            ResistanceCaliberProperty.PropertyUpdated += ResistanceCaliberProperty_PropertyUpdated;
        }

        public InteractiveDecimal MeasuredValueTypeProperty { get; private set; }
        public InteractiveDecimal CurrentCaliberProperty { get; private set; }
        public InteractiveDecimal VoltageCaliberProperty { get; private set; }
        public InteractiveDecimal PotentiometerCaliberProperty { get; private set; }
        public InteractiveDecimal ResistanceCaliberProperty { get; private set; }
        public InteractiveDecimal RtdSensorProperty { get; private set; }
        public InteractiveDecimal ThermocoupleProperty { get; private set; }

        /// <summary>
        /// 0 for °C, 1 for °F.
        /// </summary>
        public InteractiveDecimal TemperatureUnitProperty { get; private set; }
        public InteractiveBoolean ExternalColdJunctionCompensationProperty { get; private set; }

        /// <summary>
        /// The table the table-driven resistance calibers convert with.
        /// </summary>
        public ZENRETIX_InputTable ResistanceSegmentsProperty { get; private set; }

        #region Calibers offered (null when the input offers none of that type)
        /// <summary>
        /// All five lists default to null, which means the type is not offered.
        /// ZENRETIX_TELIS_9000_AI2 overrides only the current list, so its AvailableTypes is just
        /// Current.
        /// </summary>
        public virtual ZENRETIX_Caliber[] AvailableCurrentCalibers
        {
            get { return null; }
        }

        public virtual ZENRETIX_Caliber[] AvailableVoltageCalibers
        {
            get { return null; }
        }

        public virtual ZENRETIX_Caliber[] AvailablePotentiometerCalibers
        {
            get { return null; }
        }

        public virtual ZENRETIX_Caliber[] AvailableResistanceCalibers
        {
            get { return null; }
        }

        public virtual ZENRETIX_Caliber[] AvailableRtdSensors
        {
            get { return null; }
        }
        #endregion

        #region Selected calibers (null when the code is past the list offered)
        public ZENRETIX_Caliber CurrentCaliber
        {
            get { return Pick(AvailableCurrentCalibers, CurrentCaliberProperty); }
        }

        public ZENRETIX_Caliber VoltageCaliber
        {
            get { return Pick(AvailableVoltageCalibers, VoltageCaliberProperty); }
        }

        public ZENRETIX_Caliber PotentiometerCaliber
        {
            get { return Pick(AvailablePotentiometerCalibers, PotentiometerCaliberProperty); }
        }

        public ZENRETIX_Caliber ResistanceCaliber
        {
            get { return Pick(AvailableResistanceCalibers, ResistanceCaliberProperty); }
        }

        public ZENRETIX_Caliber RtdSensor
        {
            get { return Pick(AvailableRtdSensors, RtdSensorProperty); }
        }

        /// <summary>
        /// The cast truncates the decimal code toward zero, so 2.7 picks entry 2. A code outside
        /// the int range throws OverflowException. A null list, a negative index or an index at or
        /// past the list's length gives null; code 6 against the six-entry two-channel current
        /// list, for example, gives null.
        /// </summary>
        private static ZENRETIX_Caliber Pick(ZENRETIX_Caliber[] calibers, InteractiveDecimal code)
        {
            int index = (int)code.Value;
            return calibers != null && index >= 0 && index < calibers.Length ? calibers[index] : null;
        }
        #endregion

        /// <summary>
        /// The function code is cast without a range check, so a code with no matching Functions
        /// member gives an unnamed enum value.
        /// </summary>
        public Functions Function
        {
            get { return (Functions)(int)FormattedValueFunctionProperty.Value; }
        }

        /// <summary>
        /// Derived inputs may override this getter. The PHO input always reports Voltage, while
        /// MeasuredValueTypeProperty still holds the code the device gave.
        /// </summary>
        public override Types Type
        {
            get { return (Types)(int)MeasuredValueTypeProperty.Value; }
            set { WriteOrUpdate(MeasuredValueTypeProperty, (int)value); }
        }

        /// <summary>
        /// The types whose calibers this input offers; thermocouples come with the RTD sensors,
        /// both being temperature sensors.
        /// </summary>
        public override Types[] AvailableTypes
        {
            get
            {
                List<Types> types = new List<Types>();
                if (AvailableCurrentCalibers != null) types.Add(Types.Current);
                if (AvailableVoltageCalibers != null) types.Add(Types.Voltage);
                if (AvailablePotentiometerCalibers != null) types.Add(Types.Potentiometer);
                if (AvailableResistanceCalibers != null) types.Add(Types.Resistance);
                // RTD and TC are added together whenever an RTD list exists; there is no separate
                // thermocouple list.
                if (AvailableRtdSensors != null) types.AddRange(new[] { Types.RTD, Types.TC });
                return types.ToArray();
            }
        }

        public override ZENRETIX_Caliber Caliber
        {
            get
            {
                // Thermocouples and unknown type codes both fall to default and give null.
                switch (Type)
                {
                    case Types.Current: return CurrentCaliber;
                    case Types.Voltage: return VoltageCaliber;
                    case Types.Potentiometer: return PotentiometerCaliber;
                    case Types.Resistance: return ResistanceCaliber;
                    case Types.RTD: return RtdSensor;
                    default: return null;
                }
            }
        }

        public override int CaliberIndex
        {
            get
            {
                // Unlike Caliber, this returns the raw code without checking it against any list,
                // so it can point past the list offered. TC returns the thermocouple code even
                // though Caliber gives null for it; any other type gives -1.
                switch (Type)
                {
                    case Types.Current: return (int)CurrentCaliberProperty.Value;
                    case Types.Voltage: return (int)VoltageCaliberProperty.Value;
                    case Types.Potentiometer: return (int)PotentiometerCaliberProperty.Value;
                    case Types.Resistance: return (int)ResistanceCaliberProperty.Value;
                    case Types.RTD: return (int)RtdSensorProperty.Value;
                    case Types.TC: return (int)ThermocoupleProperty.Value;
                    default: return -1;
                }
            }
        }

        /// <summary>
        /// The grid row is the type code the device gives, which a one-row grid may not follow.
        /// </summary>
        internal override int ScaleRow
        {
            // Reads the raw code, not Type, so an input whose Type is overridden still picks its
            // grid row from what the device gave.
            get { return (int)MeasuredValueTypeProperty.Value; }
        }

        /// <summary>
        /// Current, voltage and potentiometer are process measures.
        /// </summary>
        public override bool ProcessInput
        {
            // Goes through the Type getter, so an override of Type applies here.
            get { return Type == Types.Current || Type == Types.Voltage || Type == Types.Potentiometer; }
        }

        public override string DisplayUnitString
        {
            get
            {
                ZENRETIX_Caliber caliber = Caliber;
                // Gives no unit for a resistance input with no selected caliber, or when
                // IsTemperatureDisplay refuses the type and caliber.
                if ((caliber == null && Type == Types.Resistance) || !IsTemperatureDisplay(Type, caliber))
                    return null;
                // Only a unit code of exactly 1 gives °F; any other code, for example 2, gives °C.
                return TemperatureUnitProperty.Value == 1 ? "°F" : "°C";
            }
        }

        /// <summary>
        /// The factor from stored resistance values to displayed ones.
        /// </summary>
        public virtual decimal ResistanceStorageToDisplayScale
        {
            get { return 1m; }
        }

        /// <summary>
        /// Adjusts the decimals to a new resistance caliber; nothing to adjust by default.
        /// </summary>
        protected virtual void FixResistanceDecimals()
        {
        }

        /// <summary>
        /// A derived input can override this handler or just the hook it calls.
        /// </summary>
        protected virtual void ResistanceCaliberProperty_PropertyUpdated(object sender, EventArgs e)
        {
            FixResistanceDecimals();
        }
    }
}
