namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Input 2 of the TELIS 9000 PHO, present when the device has two inputs: the TELIS 9000's
    /// current input, the type the PHO mapping's channel-2 handlers work on.
    /// </summary>
    public class ZENRETIX_TELIS_9000_PHO_AI2 : ZENRETIX_TELIS_9000_AI2
    {
        public ZENRETIX_TELIS_9000_PHO_AI2(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent, id)
        {
        }
    }
}
