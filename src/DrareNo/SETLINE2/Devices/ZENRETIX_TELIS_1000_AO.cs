/*
 * Defines an analog output channel whose constructor attaches fixed scale tables to its value,
 * limit, caliber and input-range properties and marks both input-range properties as
 * decimals-sensitive. Later caliber changes reset that decimals flag from AnalogInput.ProcessInput
 * before the base class handles the change. Resolution changes on a scalable input trigger
 * FixFormattedValueLimits through a subscription that RegisterEvents adds and UnregisterEvents
 * removes. Ten calibers are declared, and only channel ID 1 exposes them.
 */
namespace DrareNo.SETLINE2.Devices {
    public class ZENRETIX_TELIS_1000_AO : ZENRETIX_AnalogOutput {

        public ZENRETIX_TELIS_1000_AO(ZENRETIX_ModbusBasedDevice parent, int id) : base(parent, id) {
            InputAssignmentProperty.Update(1);

            // The output value, its minimum and maximum, and both output limits share
            // ValueOutputScales, while the two caliber properties use CaliberOutputScales. The
            // scale overrides below return these same arrays.
            OutputValueProperty.OutputScales        = ValueOutputScales;
            OutputValueMinimumProperty.OutputScales = ValueOutputScales;
            OutputValueMaximumProperty.OutputScales = ValueOutputScales;

            OutputLowerCaliberProperty.OutputScales     = CaliberOutputScales;
            OutputHigherCaliberProperty.OutputScales    = CaliberOutputScales;
            LowerOutputLimitProperty.OutputScales       = ValueOutputScales;
            HigherOutputLimitProperty.OutputScales      = ValueOutputScales;

            // Both input-range properties receive identical six-by-24 tables. The first three rows
            // are all 1, and the fourth, fifth and sixth rows hold 10 in their first 8, 18 and 24
            // columns respectively, with 1 elsewhere. Each assignment builds its own array, so the
            // two properties share no table.
            LowerInputProperty.InputScales          = new[,] {  { 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m }, 
                                                                { 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m }, 
                                                                { 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m }, 
                                                                { 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m }, 
                                                                { 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 1m, 1m, 1m, 1m, 1m, 1m }, 
                                                                { 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m } 
                                                              };

            HigherInputProperty.InputScales         = new[,] {  { 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m }, 
                                                                { 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m }, 
                                                                { 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m }, 
                                                                { 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m, 1m }, 
                                                                { 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 1m, 1m, 1m, 1m, 1m, 1m }, 
                                                                { 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m } 
                                                              };

            // These start true, but every later CaliberChanged call recomputes them from
            // AnalogInput.ProcessInput.
            LowerInputProperty.DecimalsSensitive    = true;
            HigherInputProperty.DecimalsSensitive   = true;
        }

        /// <summary>
        /// These bounds are constants and do not depend on the selected caliber.
        /// </summary>
        protected override decimal UnscaledLowestInput  { get { return -19999; } }
        protected override decimal UnscaledHighestInput { get { return  99999; } }

        /// <summary>
        /// These return the same static arrays assigned in the constructor, so fallback values and
        /// output limits use ValueOutputScales.
        /// </summary>
        protected override decimal[] OutputCaliberScales{ get { return CaliberOutputScales;     } }
        protected override decimal[] FallbackValueScales{ get { return ValueOutputScales;       } }
        protected override decimal[] OutputLimitScales  { get { return ValueOutputScales;       } }

        /// <summary>
        /// Base registration runs first. The resolution handler is then added only when the input
        /// is a ZENRETIX_ScalableInput; other input types get no extra subscription.
        /// </summary>
        protected override void RegisterEvents(ZENRETIX_Input ai) {
            base.RegisterEvents(ai);
            if (ai is ZENRETIX_ScalableInput) ((ZENRETIX_ScalableInput)ai).FormattedValueResolutionProperty.PropertyUpdated += FormattedValueResolutionProperty_PropertyUpdated;
        }

        /// <summary>
        /// This mirrors RegisterEvents in reverse order: the handler is removed before the base
        /// unregisters, using the same type test, so each subscription added there is taken back
        /// here.
        /// </summary>
        protected override void UnregisterEvents(ZENRETIX_Input ai) {
            if (ai is ZENRETIX_ScalableInput) ((ZENRETIX_ScalableInput)ai).FormattedValueResolutionProperty.PropertyUpdated -= FormattedValueResolutionProperty_PropertyUpdated;
            base.UnregisterEvents(ai);
        }

        /// <summary>
        /// Any change of formatted-value resolution reruns FixFormattedValueLimits; the sender and
        /// event arguments are not used.
        /// </summary>
        protected void FormattedValueResolutionProperty_PropertyUpdated(object sender, System.EventArgs e) {
            FixFormattedValueLimits();
        }

        /// <summary>
        /// Both flags are set before base.CaliberChanged runs: true when ProcessInput is true,
        /// false otherwise.
        /// </summary>
        protected override void CaliberChanged() {
            if (AnalogInput.ProcessInput) {
                LowerInputProperty.DecimalsSensitive   = true;
                HigherInputProperty.DecimalsSensitive  = true;
             } else {
                LowerInputProperty.DecimalsSensitive   = false;
                HigherInputProperty.DecimalsSensitive  = false;
            }
            base.CaliberChanged();
        }    

        /// <summary>
        /// These are static instances shared by every channel. The last three pass an extra true
        /// argument, and V_pm_11_spec is the only one with negative numeric arguments.
        /// </summary>
        public static readonly ZENRETIX_Caliber MA_0_20=new ZENRETIX_Caliber("mA",   0,  20,   0,   22);
        public static readonly ZENRETIX_Caliber MA_4_20=new ZENRETIX_Caliber("mA",   4,  20,   0,   22);
        public static readonly ZENRETIX_Caliber MA_0_10=new ZENRETIX_Caliber("mA",   0,  10,   0,   22);
        public static readonly ZENRETIX_Caliber V_0_5  =new ZENRETIX_Caliber("V",    0,   5,   0,   11);
        public static readonly ZENRETIX_Caliber V_1_5  =new ZENRETIX_Caliber("V",    1,   5,   0,   11);
        public static readonly ZENRETIX_Caliber V_0_10 =new ZENRETIX_Caliber("V",    0,  10,   0,   11);
        public static readonly ZENRETIX_Caliber V_2_10 =new ZENRETIX_Caliber("V",    2,  10,   0,   11);
        public static readonly ZENRETIX_Caliber MA_0_22_spec=new ZENRETIX_Caliber("mA",   0,  22,   0,   22,true);
        public static readonly ZENRETIX_Caliber V_0_11_spec =new ZENRETIX_Caliber("V",    0,  11,   0,   11,true);
        public static readonly ZENRETIX_Caliber V_pm_11_spec=new ZENRETIX_Caliber("V",  -11,  11, -11,   11,true);

        /// <summary>
        /// Only ID 1 has calibers. Any other ID throws IndexOutOfRangeException instead of
        /// returning an empty array.
        /// </summary>
        public override ZENRETIX_Caliber[] AvailableCalibers { get {
            switch (ID) { 
            case 1: return SupportedCalibers_SA1;
            default: throw new System.IndexOutOfRangeException();
            }
        } }

        /// <summary>
        /// This lists ten calibers, the same length as both scale arrays below.
        /// </summary>
        public static readonly ZENRETIX_Caliber[] SupportedCalibers_SA1 = { MA_0_20, MA_4_20, MA_0_10, V_0_5, V_1_5, V_0_10, V_2_10, MA_0_22_spec, V_0_11_spec, V_pm_11_spec };

        /// <summary>
        /// All ten entries are 10.
        /// </summary>
        private static readonly decimal[] ValueOutputScales       = { 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m, 10m };

        /// <summary>
        /// The first seven entries are 1 and the last three are 10. Those last three sit at the
        /// positions SupportedCalibers_SA1 gives to the three _spec calibers.
        /// </summary>
        private static readonly decimal[] CaliberOutputScales     = {  1m,  1m,  1m,  1m,  1m,  1m,  1m, 10m, 10m, 10m };

        /// <summary>
        /// This is fixed at 1 and does not depend on ID.
        /// </summary>
        protected override decimal DefaultOutputCaliber => 1;

    }
}
