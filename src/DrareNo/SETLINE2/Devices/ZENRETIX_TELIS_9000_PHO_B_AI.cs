namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Universal input of the later TELIS 9000 PHO releases: the same voltage ranges, and the
    /// resistance, RTD and function lists of the TELIS 9000 of the same release.
    /// </summary>
    public class ZENRETIX_TELIS_9000_PHO_B_AI : ZENRETIX_TELIS_9000_PHO_A_AI
    {
        public ZENRETIX_TELIS_9000_PHO_B_AI(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent, id)
        {
        }

        public static readonly new ZENRETIX_Caliber[] SupportedResistanceCalibers_1chan = ZENRETIX_TELIS_9000_B_AI.SupportedResistanceCalibers_1chan;

        public static readonly new ZENRETIX_Caliber[] SupportedRtdSensors_1chan = ZENRETIX_TELIS_9000_B_AI.SupportedRtdSensors_1chan;

        public static readonly new Functions[] SupportedFunctions = ZENRETIX_TELIS_9000_B_AI.SupportedFunctions;
    }
}
