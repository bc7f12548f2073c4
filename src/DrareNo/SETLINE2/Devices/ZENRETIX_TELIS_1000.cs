namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// A TELIS 1000: one strain gauge input, two alarm relays and one analog output. Its identity
    /// block is at registers 22-26.
    /// </summary>
    public class ZENRETIX_TELIS_1000 : ZENRETIX_ModbusBasedDevice
    {
        /// <summary>
        /// Builds every part, the input before the relays and the output assigned to it, and the
        /// mapping last, as it listens to all of them.
        /// </summary>
        /// <param name="connection">The link to the device; null for a device worked on offline.</param>
        public ZENRETIX_TELIS_1000(InteractiveStream connection)
            : base(connection, 1, 2, 1, 77)
        {
            Identity = new ZENRETIX_TELIS_1000_ID(this);
            AnalogInputs[1] = new ZENRETIX_TELIS_1000_AI(this, 1);
            for (int i = 1; i <= MaxAlarms; i++)
                Alarms[i] = new ZENRETIX_TELIS_9000_AR(this, i);
            AnalogOutputs[1] = new ZENRETIX_TELIS_1000_AO(this, 1);
            Hmi = new ZENRETIX_TELIS_Hmi(this);
            Mapping = new ZENRETIX_TELIS_1000_Mapping(this);
        }

        public ZENRETIX_TELIS_1000_AI AnalogInput
        {
            get { return (ZENRETIX_TELIS_1000_AI)AnalogInputs[1]; }
        }

        public override string Manufacturer
        {
            get { return "JM Concept"; }
        }

        public override string ProductDesignation
        {
            get { return "TELIS " + Identity.ProductModelProperty + (SerialNumber == null ? "" : " " + SerialNumber); }
        }
    }
}
