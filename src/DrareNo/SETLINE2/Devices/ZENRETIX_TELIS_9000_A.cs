namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// A TELIS 9000: one universal input, a second current input and the calculated channel
    /// combining both, up to four alarm relays and two analog outputs. Which of them the device
    /// has comes from its model (ZENRETIX_TELIS_9000_ID).
    /// </summary>
    public class ZENRETIX_TELIS_9000_A : ZENRETIX_ModbusBasedDevice
    {
        /// <summary>
        /// Builds every part, each after those it uses: the identity first (the inputs' calibers
        /// depend on the input count), input 1 before the calculated channel that copies its scale
        /// grids, and the inputs before the relays and outputs assigned to them.
        /// </summary>
        /// <param name="connection">The link to the device; null for a device worked on offline.</param>
        public ZENRETIX_TELIS_9000_A(InteractiveStream connection)
            : base(connection, 3, 4, 2, 87)
        {
            Identity = new ZENRETIX_TELIS_9000_ID(this);
            AnalogInputs[1] = new ZENRETIX_TELIS_9000_AI(this, 1);
            AnalogInputs[2] = new ZENRETIX_TELIS_9000_AI2(this, 2);
            AnalogInputs[3] = new ZENRETIX_TELIS_9000_CALC(this, 3);
            for (int i = 1; i <= MaxAlarms; i++)
                Alarms[i] = new ZENRETIX_TELIS_9000_AR(this, i);
            for (int i = 1; i <= MaxAnalogOutputs; i++)
                AnalogOutputs[i] = new ZENRETIX_TELIS_9000_PHO_AO(this, i);
            Hmi = new ZENRETIX_TELIS_Hmi(this);
            OnSwitchesChanged();
            Mapping = new ZENRETIX_TELIS_9000_Mapping(this);
        }

        public ZENRETIX_TELIS_9000_AI AnalogInput
        {
            get { return (ZENRETIX_TELIS_9000_AI)AnalogInputs[1]; }
        }

        public ZENRETIX_TELIS_9000_AI2 AnalogInput2
        {
            get { return (ZENRETIX_TELIS_9000_AI2)AnalogInputs[2]; }
        }

        public ZENRETIX_TELIS_9000_CALC AnalogInput3
        {
            get { return (ZENRETIX_TELIS_9000_CALC)AnalogInputs[3]; }
        }

        /// <summary>
        /// The U models have a display; a model not in the table has none.
        /// </summary>
        public override bool HasHmi
        {
            get
            {
                int model = Identity.ProductModelProperty.Index;
                return model >= 0 && model < ZENRETIX_TELIS_9000_ID.ModelHasHmi.Length && ZENRETIX_TELIS_9000_ID.ModelHasHmi[model];
            }
        }

        public override ZENRETIX_SupervisionPanel CreateSupervisionPanel()
        {
            return new SupervisionPanel_Telis9000(this);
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
