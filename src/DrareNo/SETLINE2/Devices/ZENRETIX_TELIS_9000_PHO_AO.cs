/*
 * Sets up the device's analog outputs by channel ID. The constructor assigns each property's scale
 * table from the SA1 or SA2 set, and the overridden getters choose caliber lists and scale tables
 * the same way. The product family read through the parent's identity can move channel 1 onto the
 * SA2 calibers. A family change reassigns the caliber scales and rescales values. Scalable inputs
 * registered with an output also get a resolution handler that refits the formatted-value limits.
 * The calibers and scale tables are static and shared by all instances.
 */
namespace DrareNo.SETLINE2.Devices
{
using System;

    /// <summary>
    /// Analog output configuration; output channel 1 uses the SA1 tables (the SA2 ones on a family
    /// ending in 150) and channel 2 the SA2 tables for its ranges and scale factors.
    /// </summary>
    public class ZENRETIX_TELIS_9000_PHO_AO : ZENRETIX_AnalogOutput
    {
        /// <summary>
        /// IDs other than 1 and 2 match no case and leave every output scale table as the base set
        /// it, while the lines after the switch apply to any ID.
        /// </summary>
        public ZENRETIX_TELIS_9000_PHO_AO(ZENRETIX_ModbusBasedDevice parent, int id) : base(parent, id)
        {
            switch (ID)
            {
                case 1:
                    OutputValueProperty.OutputScales = ValueOutputScales_SA1;
                    OutputValueMinimumProperty.OutputScales = ValueOutputScales_SA1;
                    OutputValueMaximumProperty.OutputScales = ValueOutputScales_SA1;
                    OutputLowerCaliberProperty.OutputScales = CaliberOutputScales_SA1;
                    OutputHigherCaliberProperty.OutputScales = CaliberOutputScales_SA1;
                    LowerOutputLimitProperty.OutputScales = ValueOutputScales_SA1;
                    HigherOutputLimitProperty.OutputScales = ValueOutputScales_SA1;
					FallbackValueProperty.OutputScales = ValueOutputScales_SA1;
                    break;
                case 2:
                    OutputValueProperty.OutputScales = ValueOutputScales_SA2;
                    OutputValueMinimumProperty.OutputScales = ValueOutputScales_SA2;
                    OutputValueMaximumProperty.OutputScales = ValueOutputScales_SA2;
                    OutputLowerCaliberProperty.OutputScales = CaliberOutputScales_SA2;
                    OutputHigherCaliberProperty.OutputScales = CaliberOutputScales_SA2;
                    LowerOutputLimitProperty.OutputScales = ValueOutputScales_SA2;
                    HigherOutputLimitProperty.OutputScales = ValueOutputScales_SA2;
                    FallbackValueProperty.OutputScales = ValueOutputScales_SA2;
                    break;
            }
            // Both input grids are one row of 29 ones, as many entries as SupportedCalibers_SA1
            // has calibers.
            LowerInputProperty.InputScales = new decimal[,] { {1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1} };
            HigherInputProperty.InputScales = new decimal[,] { {1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1} };
            // These start true, matching the process-input branch of CaliberChanged, which sets
            // them again on each caliber change.
            LowerInputProperty.DecimalsSensitive = true;
            HigherInputProperty.DecimalsSensitive = true;
            OutputValueMinimumProperty.IsSupported = false;
            OutputValueMaximumProperty.IsSupported = false;
            // The family read from the device decides channel 1's ranges, and so their scales.
            Parent.Identity.ProductFamilyProperty.PropertyChanged += (s, e) => { OutputLowerCaliberProperty.OutputScales = OutputHigherCaliberProperty.OutputScales = OutputCaliberScales; RescaleValues(); };
        }

        /// <summary>
        /// Fixed raw input bounds, the same -19999 to 99999 span the calculation input in this
        /// namespace puts on its formatted value.
        /// </summary>
        protected override decimal UnscaledLowestInput { get { return -19999; } }
        protected override decimal UnscaledHighestInput { get { return 99999; } }

        /// <summary>
        /// Base registration runs first, then scalable inputs also get the resolution handler;
        /// other input types get only the base handling.
        /// </summary>
        protected override void RegisterEvents(ZENRETIX_Input ai)
        {
            base.RegisterEvents(ai);
            if (ai is ZENRETIX_ScalableInput)
            {
                ((ZENRETIX_ScalableInput)ai).FormattedValueResolutionProperty.PropertyUpdated += FormattedValueResolutionProperty_PropertyUpdated;
            }
        }
        /// <summary>
        /// Mirrors RegisterEvents in reverse order, so the extra handler comes off before the base
        /// unregisters; removing a handler that was never added does nothing to a C# event, but
        /// registering the same input twice adds it twice.
        /// </summary>
        protected override void UnregisterEvents(ZENRETIX_Input ai)
        {
            if (ai is ZENRETIX_ScalableInput)
            {
                ((ZENRETIX_ScalableInput)ai).FormattedValueResolutionProperty.PropertyUpdated -= FormattedValueResolutionProperty_PropertyUpdated;
            }
            base.UnregisterEvents(ai);
        }
        /// <summary>
        /// Any resolution update on a registered scalable input refits the formatted-value limits.
        /// </summary>
        protected void FormattedValueResolutionProperty_PropertyUpdated(object sender, EventArgs e)
        {
            FixFormattedValueLimits();
        }

        /// <summary>
        /// Decimal sensitivity of the input limits follows whether the assigned input is a process
        /// input; the flags are set before base.CaliberChanged, so the base handling already sees
        /// the new values.
        /// </summary>
        protected override void CaliberChanged()
        {
            if (AnalogInput.ProcessInput)
            {
                LowerInputProperty.DecimalsSensitive = true;
                HigherInputProperty.DecimalsSensitive = true;
            }
            else
            {
                LowerInputProperty.DecimalsSensitive = false;
                HigherInputProperty.DecimalsSensitive = false;
            }
            base.CaliberChanged();
        }

        public override ZENRETIX_Caliber[] AvailableCalibers
        {
            get
            {
                ZENRETIX_Caliber[] supported;
                // The family test wins over the channel ID: family 9150 gives 150 and the SA2 list
                // for every channel, even an unknown ID, while family 9000 gives 0 and falls
                // through to the per-ID choice, where only an ID outside 1 and 2 throws.
                if (base.Parent.Identity.ProductFamily % 1000 == 150)
                {
                    supported = SupportedCalibers_SA2;
                }
                else
                {
                    switch (ID)
                    {
                        case 1: supported = SupportedCalibers_SA1; break;
                        case 2: supported = SupportedCalibers_SA2; break;
                        default: throw new IndexOutOfRangeException();
                    }
                }
                return supported;
            }
        }

        protected override decimal DefaultOutputCaliber { get { return 0; } }
        protected override decimal[] OutputCaliberScales
        {
            get {
                switch(ID)
                {
                    // This compares array references, so it holds only when AvailableCalibers
                    // returned the static SA2 array, which for ID 1 happens only in the 150
                    // family.
                    case 1: return AvailableCalibers == SupportedCalibers_SA2 ? CaliberOutputScales_SA2 : CaliberOutputScales_SA1;
                    case 2: return CaliberOutputScales_SA2;
                }
                // IDs other than 1 and 2 get the SA2 table without reading AvailableCalibers, so
                // this getter does not throw for them.
                return CaliberOutputScales_SA2;
            }
        }
        /// <summary>
        /// Unlike the caliber scales, channel 1's fallback and limit scales stay on SA1 whatever
        /// the family.
        /// </summary>
        protected override decimal[] FallbackValueScales
        {
            get
            {
                switch (ID)
                {
                    case 1: return ValueOutputScales_SA1;
                    case 2: return ValueOutputScales_SA2;
                }
                return ValueOutputScales_SA2;
            }
        }
        protected override decimal[] OutputLimitScales {
            get {
                switch(ID)
                {
                    case 1: return ValueOutputScales_SA1;
                    case 2: return ValueOutputScales_SA2;
                }
                return ValueOutputScales_SA2;
            }
        }
        protected override decimal DefaultLowerCaliber { get { return 0; } }
        protected override decimal DefaultLowestCaliber { get { return 0; } }
        protected override decimal DefaultHigherCaliber { get { return 60; } }
        protected override decimal DefaultHighestCaliber { get { return 100; } }

        /// <summary>
        /// Each caliber takes a unit string, two range values, two more values and a flag, and the
        /// names ending in _spec are exactly the ones built with the flag true.
        /// </summary>
        public static readonly ZENRETIX_Caliber MA_0_20 = new ZENRETIX_Caliber("mA", 0, 20, 0, 22, false);
        public static readonly ZENRETIX_Caliber MA_4_20 = new ZENRETIX_Caliber("mA", 4, 20, 0, 22, false);
        public static readonly ZENRETIX_Caliber MA_0_10 = new ZENRETIX_Caliber("mA", 0, 10, 0, 22, false);
        public static readonly ZENRETIX_Caliber V_0_5 = new ZENRETIX_Caliber("V", 0, 5, 0, 11, false);
        public static readonly ZENRETIX_Caliber V_1_5 = new ZENRETIX_Caliber("V", 1, 5, 0, 11, false);
        public static readonly ZENRETIX_Caliber V_0_10 = new ZENRETIX_Caliber("V", 0, 10, 0, 11, false);
        public static readonly ZENRETIX_Caliber V_2_10 = new ZENRETIX_Caliber("V", 2, 10, 0, 11, false);
        public static readonly ZENRETIX_Caliber MA_0_20_spec = new ZENRETIX_Caliber("mA", 0, 20, 0, 20, true);
        public static readonly ZENRETIX_Caliber V_0_10_spec = new ZENRETIX_Caliber("V", 0, 10, 0, 10, true);

        public static readonly ZENRETIX_Caliber V_pm_10_spec = new ZENRETIX_Caliber("V", -10, 10, -10, 10, true);
        public static readonly ZENRETIX_Caliber V_pm_10 = new ZENRETIX_Caliber("V", -10, 10, -10, 10, false);
        public static readonly ZENRETIX_Caliber MV_0_6 = new ZENRETIX_Caliber("mV",  0, 6, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_0_10 = new ZENRETIX_Caliber("mV",  0, 10, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_0_20 = new ZENRETIX_Caliber("mV",  0, 20, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_0_21 = new ZENRETIX_Caliber("mV",  0, 21, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_0_22 = new ZENRETIX_Caliber("mV",  0, 22, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_0_23 = new ZENRETIX_Caliber("mV",  0, 23, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_0_25 = new ZENRETIX_Caliber("mV",  0, 25, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_0_33 = new ZENRETIX_Caliber("mV",  0, 33, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_0_40 = new ZENRETIX_Caliber("mV",  0, 40, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_0_50 = new ZENRETIX_Caliber("mV",  0, 50, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_0_60 = new ZENRETIX_Caliber("mV",  0, 60, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_0_100 = new ZENRETIX_Caliber("mV",  0, 100, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_20_100 = new ZENRETIX_Caliber("mV",  20, 100, 0, 110, false);
        public static readonly ZENRETIX_Caliber MV_m_25_10 = new ZENRETIX_Caliber("mV",  -25, 10, -110, 110, false);
        public static readonly ZENRETIX_Caliber MV_m_8_32 = new ZENRETIX_Caliber("mV",  -8, 32, -110, 110, false);
        public static readonly ZENRETIX_Caliber MV_0_11_spec = new ZENRETIX_Caliber("mV",  0, 11, true);
        public static readonly ZENRETIX_Caliber MV_0_110_spec = new ZENRETIX_Caliber("mV",  0, 110, true);
        public static readonly ZENRETIX_Caliber MV_pm_110_spec = new ZENRETIX_Caliber("mV",  -110, 110, true);
        public static readonly ZENRETIX_Caliber V_02_1 = new ZENRETIX_Caliber("V",  0.2m, 1, 0, 11, false);
        public static readonly ZENRETIX_Caliber V_081_84 = new ZENRETIX_Caliber("V",  0.81m, 8.4m, 0, 11, false);
        public static readonly ZENRETIX_Caliber V_m_10_0 = new ZENRETIX_Caliber("V",  -10, 0, -11, 11, false);
        /// <summary>
        /// In this and the next two calibers the first range value is the larger one (10 down to
        /// -10), so code using them cannot assume the first value is the lower end.
        /// </summary>
        public static readonly ZENRETIX_Caliber V_mp_10 = new ZENRETIX_Caliber("V",  10, -10, -11, 11, false);
        public static readonly ZENRETIX_Caliber V_m_2_m_10 = new ZENRETIX_Caliber("V",  -2, -10, -11, 11, false);
        public static readonly ZENRETIX_Caliber V_25_m_10 = new ZENRETIX_Caliber("V",  2.5m, -10, -11, 11, false);
        public static readonly ZENRETIX_Caliber V_0_11_spec = new ZENRETIX_Caliber("V",  0, 11, 0, 11, true);
        public static readonly ZENRETIX_Caliber V_pm_11_spec = new ZENRETIX_Caliber("V",  -11, 11, -11, 11, true);

        /// <summary>
        /// Channel 1's list outside the 150 family; its 29 calibers match the count of both SA1
        /// scale tables and of the unit grids in the constructor.
        /// </summary>
        public static readonly ZENRETIX_Caliber[] SupportedCalibers_SA1 = {
			MV_0_6, MV_0_10, MV_0_20, MV_0_21, MV_0_22, MV_0_23, MV_0_25, MV_0_33, MV_0_40,	MV_0_50, MV_0_60, MV_0_100, MV_20_100, MV_m_25_10, MV_m_8_32, MV_0_11_spec, MV_0_110_spec, MV_pm_110_spec, V_0_10, V_2_10, V_02_1, V_081_84, V_m_10_0, V_pm_10, V_mp_10, V_m_2_m_10, V_25_m_10, V_0_11_spec, V_pm_11_spec
		};
        private static readonly decimal[] CaliberOutputScales_SA1 = { 1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1,1 };
        /// <summary>
        /// Every value scale is 10 in both SA1 and SA2, so value, limit and fallback properties
        /// scale alike on either channel, and the channels differ only in caliber scales.
        /// </summary>
        private static readonly decimal[] ValueOutputScales_SA1 = {10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10,10};
        
        /// <summary>
        /// Used by channel 2 and by channel 1 in the 150 family; V_0_10 and V_2_10 are the same
        /// instances that also sit in the SA1 list.
        /// </summary>
        public static readonly ZENRETIX_Caliber[] SupportedCalibers_SA2 = {
			MA_0_20,MA_4_20,MA_0_10,V_0_5,V_1_5,V_0_10,V_2_10,MA_0_20_spec,V_0_10_spec
        };
        /// <summary>
        /// Unlike the SA1 caliber scales this table is not uniform: the first seven entries are 1
        /// and the last three are 10.
        /// </summary>
        private static readonly decimal[] CaliberOutputScales_SA2 = { 1,1,1,1,1,1,1,10,10,10};
        private static readonly decimal[] ValueOutputScales_SA2 = {10,10,10,10,10,10,10,10,10,10 };
    }
}
