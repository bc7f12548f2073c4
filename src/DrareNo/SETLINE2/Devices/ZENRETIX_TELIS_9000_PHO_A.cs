namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// A TELIS 9000 PHO: the TELIS 9000 register map with one voltage input whose ranges analog
    /// output 1 mirrors, the current input 2 and the calculated channel the map still carries, up
    /// to four alarm relays and two analog outputs. Its only model, 9000T2-PHO, has one input, no
    /// relays, two outputs and no display (ZENRETIX_TELIS_9000_PHO_ID).
    /// </summary>
    public class ZENRETIX_TELIS_9000_PHO_A : ZENRETIX_ModbusBasedDevice
    {
        /// <summary>
        /// Builds every part, each after those it uses: the identity first (the inputs' calibers
        /// depend on the input count and the release), input 1 before the calculated channel that
        /// copies its scale grids, the inputs before the relays and outputs assigned to them, and
        /// the mapping last, as it subscribes to all of them.
        /// </summary>
        /// <param name="connection">The link to the device; null for a device worked on offline.</param>
        public ZENRETIX_TELIS_9000_PHO_A(InteractiveStream connection)
            : base(connection, 3, 4, 2, 87)
        {
            Identity = new ZENRETIX_TELIS_9000_PHO_ID(this);
            AnalogInputs[1] = new ZENRETIX_TELIS_9000_PHO_AI(this, 1);
            AnalogInputs[2] = new ZENRETIX_TELIS_9000_PHO_AI2(this, 2);
            AnalogInputs[3] = new ZENRETIX_TELIS_9000_PHO_CALC(this, 3);
            for (int i = 1; i <= MaxAlarms; i++)
                Alarms[i] = new ZENRETIX_TELIS_9000_PHO_AR(this, i);
            for (int i = 1; i <= MaxAnalogOutputs; i++)
                AnalogOutputs[i] = new ZENRETIX_TELIS_9000_PHO_AO(this, i);
            Hmi = new ZENRETIX_TELIS_Hmi(this);
            OnSwitchesChanged();
            Mapping = new ZENRETIX_TELIS_9000_PHO_Mapping(this);
        }

        public ZENRETIX_TELIS_9000_PHO_AI AnalogInput
        {
            get { return (ZENRETIX_TELIS_9000_PHO_AI)AnalogInputs[1]; }
        }

        public ZENRETIX_TELIS_9000_PHO_AI2 AnalogInput2
        {
            get { return (ZENRETIX_TELIS_9000_PHO_AI2)AnalogInputs[2]; }
        }

        public ZENRETIX_TELIS_9000_PHO_CALC AnalogInput3
        {
            get { return (ZENRETIX_TELIS_9000_PHO_CALC)AnalogInputs[3]; }
        }

        /// <summary>
        /// As the model table says; a model not in the table has no display.
        /// </summary>
        public override bool HasHmi
        {
            get
            {
                int model = Identity.ProductModelProperty.Index;
                return model >= 0 && model < ZENRETIX_TELIS_9000_PHO_ID.ModelHasHmi.Length && ZENRETIX_TELIS_9000_PHO_ID.ModelHasHmi[model];
            }
        }

        public override ZENRETIX_SupervisionPanel CreateSupervisionPanel()
        {
            return new SupervisionPanel_Telis9000_PHO(this);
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
