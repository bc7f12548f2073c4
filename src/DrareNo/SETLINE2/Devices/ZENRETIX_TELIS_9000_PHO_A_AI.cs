namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Universal input of the first TELIS 9000 PHO release. It measures the voltage ranges analog
    /// output 1 offers, in the same order, since the mapping gives output 1 the input's voltage
    /// caliber code. The device gives type code 0 (the one row of the 1×29 scale grids); the
    /// column is the voltage caliber code. The resistance, RTD and function lists are the TELIS
    /// 9000's before firmware 1.20 (the first release B firmware), without what came with it.
    /// </summary>
    public abstract class ZENRETIX_TELIS_9000_PHO_A_AI : ZENRETIX_UniversalInput
    {
        public ZENRETIX_TELIS_9000_PHO_A_AI(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent, id)
        {
            // One column per voltage range: 18 mV ranges, then 11 V ranges. The measured value
            // comes in mV or in hundredths of a volt; the caliber bounds in tenths of a mV or in
            // hundredths of a volt, which the mapping divides by 10 or 100 to set output 1's range.
            MeasuredValueProperty.ScalesGrid = new decimal[,]
            {
                { 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 }
            };
            MeasuredValueLowerCaliberProperty.ScalesGrid = new decimal[,]
            {
                { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 }
            };
            MeasuredValueHigherCaliberProperty.ScalesGrid = new decimal[,]
            {
                { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100, 100 }
            };
        }

        /// <summary>
        /// The input measures voltage whatever the type code: the mapping always reads it as 0.
        /// </summary>
        public override Types Type
        {
            get { return Types.Voltage; }
        }

        public static readonly ZENRETIX_Caliber[] SupportedVoltageCalibers_1chan = ZENRETIX_TELIS_9000_PHO_AO.SupportedCalibers_SA1;

        public static readonly ZENRETIX_Caliber[] SupportedResistanceCalibers_1chan =
            new[] { ZENRETIX_TELIS_9000_B_AI.RES_200, ZENRETIX_TELIS_9000_B_AI.RES_1K, ZENRETIX_TELIS_9000_B_AI.RES_10K };

        public static readonly ZENRETIX_Caliber[] SupportedRtdSensors_1chan = new[] {
            ZENRETIX_TELIS_9000_A_AI.PT100_3wires, ZENRETIX_TELIS_9000_A_AI.NI100, ZENRETIX_TELIS_9000_A_AI.PT1000,
            ZENRETIX_TELIS_9000_A_AI.NI1000, ZENRETIX_TELIS_9000_A_AI.PT100_3wires_spec, ZENRETIX_TELIS_9000_B_AI.PT10 };

        public static readonly Functions[] SupportedFunctions
            = new[] { Functions.None, Functions.FlowMeter, Functions.MaxMin, Functions.PT111 };
    }
}
