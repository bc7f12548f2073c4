namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Input 1 of the TELIS 9000: the universal input of the current release.
    /// </summary>
    public class ZENRETIX_TELIS_9000_AI : ZENRETIX_TELIS_9000_B_AI
    {
        public ZENRETIX_TELIS_9000_AI(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent, id)
        {
        }
    }
}
