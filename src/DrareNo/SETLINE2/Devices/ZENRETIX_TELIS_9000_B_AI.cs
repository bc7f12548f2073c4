/*
 * Describes one model of analog input on a Modbus-based device, building on the A input it
 * inherits from. The constructor replaces the three scaling grids and points the Table of the four
 * "[Spec]" resistance calibers at this instance's ResistanceSegmentsProperty. Most caliber lists
 * are offered only when the parent device reports exactly one analog input; otherwise they are
 * null, while current falls back to a two-channel list. Any resistance caliber with a Table is
 * displayed as a temperature, and each change of resistance caliber resets that segment table to
 * the caliber's two end points.
 */
using System;
using System.Text;

namespace DrareNo.SETLINE2.Devices
{
    public class ZENRETIX_TELIS_9000_B_AI : ZENRETIX_TELIS_9000_A_AI
    {
        /// <summary>
        /// Creates an instance of this class
        /// </summary>
        /// <param name="parent">Physical device hosting this input</param>
        /// <param name="id">Input number (index starting at 1)</param>
        public ZENRETIX_TELIS_9000_B_AI(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent, id)
        {
            // The grid has 6 rows of 24 decimal factors and replaces the inherited one; only the
            // second row holds values other than 1.
            MeasuredValueProperty.ScalesGrid = new[,]
            {				
				{ 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m , 1m, 1m , 1m, 1m, 1m, 1m, 1m, 1m , 1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m },
                { 1m, 100m, 100m, 100m, 100m, 100m,  1m, 100m, 100m, 100m, 10m, 10m, 10m, 10m, 10m, 10m,  1m , 100m, 10m, 10m, 10m, 10m, 10m,  1m },
                { 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m , 1m, 1m , 1m, 1m, 1m, 1m, 1m, 1m , 1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m },
                { 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m , 1m, 1m , 1m, 1m, 1m, 1m, 1m, 1m , 1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m },
                { 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m , 1m, 1m , 1m, 1m, 1m, 1m, 1m, 1m , 1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m },
                { 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m , 1m, 1m , 1m, 1m, 1m, 1m, 1m, 1m , 1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m } 
            };

            // This grid and the higher-caliber grid below hold identical values row by row, so an
            // edit to one must be repeated in the other to keep them matching.
            MeasuredValueLowerCaliberProperty.ScalesGrid = new[,]
            {
                { 100m, 100m, 100m, 100m, 100m, 100m, 100m, 100m ,  1m, 1m , 1m, 1m, 1m, 1m, 1m, 1m ,  1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m },
                {  10m, 100m, 100m, 100m, 100m, 100m,  10m, 100m,  100m, 100m, 100m, 100m, 10m, 100m,  100m, 10m, 10m, 100m, 10m, 10m, 10m, 10m, 10m,  1m },
                {  10m,  1m , 1m , 1m , 1m , 1m, 1m , 1m , 1m , 1m , 1m, 1m, 1m, 1m, 1m, 1m , 1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m },
                {  10m,  10m,  10m,  10m, 1000m, 1000m, 1000m, 100m, 1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m ,  1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m },
                {  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m },
                {  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m }
            };

            MeasuredValueHigherCaliberProperty.ScalesGrid = new[,]
            {
                { 100m, 100m, 100m, 100m, 100m, 100m, 100m, 100m ,  1m, 1m , 1m, 1m, 1m, 1m, 1m, 1m ,  1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m },
                {  10m, 100m, 100m, 100m, 100m, 100m,  10m, 100m,  100m, 100m, 100m, 100m, 10m, 100m,  100m, 10m, 10m, 100m, 10m, 10m, 10m, 10m, 10m,  1m },
                {  10m,  1m , 1m , 1m , 1m , 1m, 1m , 1m , 1m , 1m , 1m, 1m, 1m, 1m, 1m, 1m , 1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m },
                {  10m,  10m,  10m,  10m, 1000m, 1000m, 1000m, 100m, 1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m ,  1m , 1m, 1m, 1m, 1m, 1m, 1m, 1m },
                {  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  1m,  1m,  1m,  1m,  1m,  1m,  1m,  1m },
                {  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m,  10m }
            };

            // These four calibers are static, so each new instance points their Table at its own
            // ResistanceSegmentsProperty and replaces whatever an earlier instance assigned.
            // Setting Table is also what makes IsTemperatureDisplay true for them.
            RES_200_spec.Table = ResistanceSegmentsProperty;
            RES_1K_spec.Table = ResistanceSegmentsProperty;
            RES_10K_spec.Table = ResistanceSegmentsProperty;
            RES_50K_spec.Table = ResistanceSegmentsProperty;             
        }

        #region Current
        /// <summary>
        /// Any channel count other than 1, including 0, selects the two-channel list, so unlike the
        /// other caliber getters this one never returns null.
        /// </summary>
        public override ZENRETIX_Caliber[] AvailableCurrentCalibers
        {
            get
            {
                if (parentDevice.AnalogInputsCount == 1)
                    return SupportedCurrentCalibers_1chan;
                else
                    return SupportedCurrentCalibers_2chan;
            }
        }
        #endregion
               
        #region Voltage
        /// <summary>
        /// These calibers take a unit and a range; kilo is an inherited constant.
        /// GetSupportInformation lists all four under the same firmware message.
        /// </summary>
        public static readonly ZENRETIX_Caliber V_0_500 = new ZENRETIX_Caliber("V", 0, 500);
        public static readonly ZENRETIX_Caliber V_0_1000 = new ZENRETIX_Caliber("V", 0, 1 * kilo);
        public static readonly ZENRETIX_Caliber V_pm_500 = new ZENRETIX_Caliber("V", -500, 500);
        public static readonly ZENRETIX_Caliber V_pm_1000 = new ZENRETIX_Caliber("V", -1 * kilo, 1 * kilo);
        /// <summary>
        /// Has the same range as V_pm_1000 and differs only by the trailing true argument.
        /// GetSupportInformation reports it as replacing V_pm_220_spec.
        /// </summary>
        public static readonly ZENRETIX_Caliber V_pm_1000_spec = new ZENRETIX_Caliber("V", -1 * kilo, 1 * kilo, true);

        /// <summary>
        /// Holds 23 entries: inherited calibers first, then the five declared above.
        /// </summary>
        public static readonly ZENRETIX_Caliber[] SupportedVoltageCalibers_1chan
            = new[] {
                            MV_0_100,
                                V_0_1,
                                V_0_5,
                                V_1_5,
                             V_0_10,
                             V_2_10,
                         MV_pm_100,
                               V_pm_1,
                               V_pm_5,
                              V_pm_10,
                             V_0_50,
                            V_0_100,
                            V_0_200,
                          V_pm_50,
                         V_pm_100,
                         V_pm_200,
                        MV_pm_110_spec,
                        V_pm_2_11_spec,
                        V_pm_1000_spec,
                        V_0_500,
                        V_0_1000,
                        V_pm_500,
                        V_pm_1000
            };

        /// <summary>
        /// Returns null for multi-channel devices, so callers must handle null rather than an empty
        /// array.
        /// </summary>
        public override ZENRETIX_Caliber[] AvailableVoltageCalibers
        {
            get
            {
                if (parentDevice.AnalogInputsCount == 1)
                    return SupportedVoltageCalibers_1chan;
                else
                    return null;
            }
        }
        #endregion

        #region Resistance
        /// <summary>
        /// This override does nothing, so whatever the base implementation adjusts for resistance
        /// decimals is skipped for this input.
        /// </summary>
        protected override void FixResistanceDecimals()
        {
            /* no operation */
        }

        /// <summary>
        /// A factor of 1 means stored resistance values are shown unchanged.
        /// </summary>
        public override decimal ResistanceStorageToDisplayScale
        {
            get
            {
                return 1m; // no drift
            }
        }

        public static readonly ZENRETIX_Caliber RES_200 = new ZENRETIX_Caliber("200 Ω", "Ω", 0, 200, false);
        public static readonly ZENRETIX_Caliber RES_1K = new ZENRETIX_Caliber("1 kΩ", "Ω", 0, 1 * kilo, false);
        public static readonly ZENRETIX_Caliber RES_10K = new ZENRETIX_Caliber("10 kΩ", "Ω", 0, 10 * kilo, false);
        public static readonly ZENRETIX_Caliber RES_50K = new ZENRETIX_Caliber("50 kΩ", "Ω", 0, 50 * kilo, false);

        /// <summary>
        /// Each one has the same range as its plain counterpart and differs only in its name. Only
        /// these four receive a Table in the constructor.
        /// </summary>
        public static readonly ZENRETIX_Caliber RES_200_spec = new ZENRETIX_Caliber("200 Ω  [Spec]", "Ω", 0, 200, false);
        public static readonly ZENRETIX_Caliber RES_1K_spec = new ZENRETIX_Caliber("1 kΩ  [Spec]", "Ω", 0, 1 * kilo, false);
        public static readonly ZENRETIX_Caliber RES_10K_spec = new ZENRETIX_Caliber("10 kΩ  [Spec]", "Ω", 0, 10 * kilo, false);
        public static readonly ZENRETIX_Caliber RES_50K_spec = new ZENRETIX_Caliber("50 kΩ  [Spec]", "Ω", 0, 50 * kilo, false);

        public static readonly ZENRETIX_Caliber[] SupportedResistanceCalibers_1chan =
            new[] { RES_200, RES_1K, RES_10K, RES_50K, RES_200_spec, RES_1K_spec, RES_10K_spec, RES_50K_spec };

        public override ZENRETIX_Caliber[] AvailableResistanceCalibers
        {
            get
            {
                if (parentDevice.AnalogInputsCount == 1)
                    return SupportedResistanceCalibers_1chan;
                else
                    return null;
            }
        }

        /// <summary>
        /// Runs the base logic first so its three flags become the default, then overrides all
        /// three to true only when the current resistance caliber is RES_50K. The check uses the
        /// Caliber property, not args.
        /// </summary>
        protected override void FixResolution(ZENRETIX_Input.CaliberEventArgs args, out bool isReadOnly, out bool forceResolution, out bool forcedValue)
        {
            base.FixResolution(args, out isReadOnly, out forceResolution, out forcedValue);

            if (Type == Types.Resistance)
            {
                if (Caliber == RES_50K)
                {
                    isReadOnly = forceResolution = forcedValue = true;
                }
            }
        }

        /// <summary>
        /// For resistance the answer depends only on whether the caliber has a Table. In this file
        /// that holds for the four "[Spec]" calibers, and every other type defers to the base.
        /// </summary>
        public override bool IsTemperatureDisplay(Types typ, ZENRETIX_Caliber cal)
        {
            if (typ == Types.Resistance)
                return cal.Table != null;
            return base.IsTemperatureDisplay(typ, cal);
        }

        /// <summary>
        /// Calls the base handler before touching the segment table, then acts only on
        /// single-channel devices and only for calibers that have a Table.
        /// </summary>
        protected override void ResistanceCaliberProperty_PropertyUpdated(object sender, EventArgs e)
        {
            base.ResistanceCaliberProperty_PropertyUpdated(sender, e);

            // fixe les points de références de la table pour cette caliber
            if (Parent.AnalogInputsCount == 1)
            {
                ZENRETIX_Caliber cal = ResistanceCaliber;
                if (cal.Table != null)
                {
                    // must assure 2 points only for pure RES calibers !!!
                    ResistanceSegmentsProperty.Update(new decimal[] { cal.AbsoluteMinimum, cal.AbsoluteMaximum },
                                                     new decimal[] { cal.AbsoluteMinimum, cal.AbsoluteMaximum });
                }
            }
        }
        #endregion

        #region Potentiometer

        /// <summary>
        /// Reuses the inherited single-channel list and returns null for any other channel count.
        /// </summary>
        public override ZENRETIX_Caliber[] AvailablePotentiometerCalibers
        {
            get
            {
                if (parentDevice.AnalogInputsCount == 1)
                    return SupportedPotentiometerCalibers_1chan;
                else
                    return null;
            }
        }

        #endregion

        #region RTD
        /// <summary>
        /// Each caliber is given a name, the unit °C and a range; PT10 spans -50 to 660.
        /// </summary>
        public static readonly ZENRETIX_Caliber PT10 = new ZENRETIX_Caliber("Pt10", "°C", -50, 660, false);
        public static readonly ZENRETIX_Caliber CU50 = new ZENRETIX_Caliber("Cu50", "°C", -50, 150, false);
        public static readonly ZENRETIX_Caliber CU53 = new ZENRETIX_Caliber("Cu53", "°C", -50, 150, false);
        public static readonly ZENRETIX_Caliber CU100 = new ZENRETIX_Caliber("Cu100", "°C", -50, 140, false);

        /// <summary>
        /// The "_spec" variants add a second range of -210 to 800 and a true flag. Their first
        /// range matches the plain caliber of the same name, except that PT1000_spec starts at
        /// -210.
        /// </summary>
        public static readonly ZENRETIX_Caliber PT10_spec = new ZENRETIX_Caliber("Pt10", "°C", -50, 660, -210, 800, true);
        public static readonly ZENRETIX_Caliber PT1000_spec = new ZENRETIX_Caliber("Pt1000", "°C", -210, 660, -210, 800, true);
        public static readonly ZENRETIX_Caliber CU50_spec = new ZENRETIX_Caliber("Cu50", "°C", -50, 150, -210, 800, true);
        public static readonly ZENRETIX_Caliber CU53_spec = new ZENRETIX_Caliber("Cu53", "°C", -50, 150, -210, 800, true);
        public static readonly ZENRETIX_Caliber CU100_spec = new ZENRETIX_Caliber("Cu100", "°C", -50, 140, -210, 800, true);
        public static readonly ZENRETIX_Caliber NI100_spec = new ZENRETIX_Caliber("Ni100", "°C", -60, 230, -210, 800, true);
        public static readonly ZENRETIX_Caliber NI1000_spec = new ZENRETIX_Caliber("Ni1000", "°C", -50, 160, -210, 800, true);

        /// <summary>
        /// Holds 16 entries and mixes inherited sensors (PT100_3wires, NI100, PT1000, NI1000,
        /// PT100_3wires_spec) with those declared above.
        /// </summary>
        public static readonly ZENRETIX_Caliber[] SupportedRtdSensors_1chan
            = new[] { PT100_3wires, NI100, PT1000, NI1000, PT100_3wires_spec, PT10, CU50, CU53, CU100, PT10_spec, PT1000_spec, CU50_spec, CU53_spec, CU100_spec, NI100_spec, NI1000_spec };

        public override ZENRETIX_Caliber[] AvailableRtdSensors
        {
            get
            {
                if (parentDevice.AnalogInputsCount == 1)
                    return SupportedRtdSensors_1chan;
                else
                    return null;
            }
        }
        #endregion

        #region Utilities

        /// <summary>
        /// Returned for every channel count, unlike the caliber lists.
        /// </summary>
        public static readonly Functions[] SupportedFunctions
            = new[] { Functions.None, Functions.FlowMeter, Functions.Scale, Functions.MaxMin, Functions.PT111 };

        public override Functions[] AvailableFunctions
        {
            get
            {
                return SupportedFunctions;
            }
        }
                

        #endregion

        /// <summary>
        /// Returns a translated notice with fw substituted for a fixed set of functions and
        /// calibers, and null for anything else, including a null argument, because both type tests
        /// fail on null.
        /// </summary>
        [Obsolete]
        public override string GetSupportInformation(object o)
        {
            const string fw = "1.20";

            if (o is Functions)
            {
                Functions fun = (Functions)o;
                // Scale is the only function that gets a notice; other functions fall through to
                // null.
                if (fun == Functions.Scale)
                    return string.Format(TRANSLATIONS.Trad.GetString("APP_FEATURE_SUPPORTED_SINCE_FIRMWARE_XYZ"), fw);
            }
            else if (o is ZENRETIX_Caliber)
            {
                ZENRETIX_Caliber cal = (ZENRETIX_Caliber)o;
                // The five resistance calibers named here share one message, while RES_200, RES_1K
                // and RES_10K return null.
                if (cal == RES_50K
                    || cal == RES_200_spec || cal == RES_1K_spec || cal == RES_10K_spec || cal == RES_50K_spec)
                    return string.Format(TRANSLATIONS.Trad.GetString("APP_FEATURE_SUPPORTED_SINCE_FIRMWARE_XYZ"), fw);
                if (cal == CU50 || cal == CU53 || cal == CU100 || cal == PT10_spec || cal == PT1000_spec || cal == CU50_spec || cal == CU53_spec || cal == CU100_spec || cal == NI100_spec || cal == NI1000_spec)
                    return string.Format(TRANSLATIONS.Trad.GetString("APP_FEATURE_SUPPORTED_SINCE_FIRMWARE_XYZ"), fw);
                // This branch uses a different translation key and passes the name of
                // V_pm_220_spec before fw.
                if (cal == V_pm_1000_spec)
                    return string.Format(TRANSLATIONS.Trad.GetString("APP_REPLACING_FEATURE_SINCE_FIRMWARE_XYZ"), V_pm_220_spec.Name, fw);
                if (cal == V_0_500 || cal == V_0_1000 || cal == V_pm_500 || cal == V_pm_1000)
                    return string.Format(TRANSLATIONS.Trad.GetString("APP_FEATURE_SUPPORTED_SINCE_FIRMWARE_XYZ"), fw);
            }                
            return null;
        }
        
    }
}
