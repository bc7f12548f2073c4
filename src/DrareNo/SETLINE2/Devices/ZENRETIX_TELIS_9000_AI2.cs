namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Input 2 of the TELIS 9000, present when the device has two inputs: it measures current
    /// only, over the two-channel ranges.
    /// </summary>
    public class ZENRETIX_TELIS_9000_AI2 : ZENRETIX_UniversalInput
    {
        public ZENRETIX_TELIS_9000_AI2(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent, id)
        {
            // Input 2 scales its calibers as analog input 1 does for the same type and caliber
            // index, its own. That input must already exist in parent.AnalogInputs.
            MeasuredValueLowerCaliberProperty.ScalesGrid = parent.AnalogInputs[1].MeasuredValueLowerCaliberProperty.ScalesGrid;
            MeasuredValueHigherCaliberProperty.ScalesGrid = parent.AnalogInputs[1].MeasuredValueHigherCaliberProperty.ScalesGrid;
        }

        public override ZENRETIX_Caliber[] AvailableCurrentCalibers
        {
            get { return ZENRETIX_TELIS_9000_A_AI.SupportedCurrentCalibers_2chan; }
        }
    }
}
