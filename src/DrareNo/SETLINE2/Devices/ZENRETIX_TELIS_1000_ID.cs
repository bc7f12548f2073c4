using System;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Identity of the TELIS 1000. It always has one input; its model, relay and output counts
    /// come from the device read. A model name is the family, U or T, then the output count.
    /// </summary>
    public class ZENRETIX_TELIS_1000_ID : ZENRETIX_Identification
    {
        public ZENRETIX_TELIS_1000_ID(ZENRETIX_ModbusBasedDevice parent)
            : base(parent)
        {
            AnalogInputsCountProperty.Update(1);
        }

        /// <summary>
        /// The models of the 1010 and 1050 families, with no output or one.
        /// </summary>
        public static readonly string[] ModelNames = { "1010U0", "1010U1", "1010T0", "1010T1", "1050U0", "1050U1", "1050T0", "1050T1" };

        public override string[] AvailableModels
        {
            get { return ModelNames; }
        }

        /// <summary>
        /// The 1000 has a single release.
        /// </summary>
        public override char Release
        {
            get { return 'A'; }
        }

        /// <summary>
        /// The model name does not give the relay count, so the counts come from a device read.
        /// </summary>
        protected override void ProductModelProperty_PropertyWritten(object sender, EventArgs args)
        {
        }

        protected override void AnalogOutputsCountProperty_PropertyUpdated(object sender, EventArgs args)
        {
        }

        protected override void DiscreteOutputsCountProperty_PropertyUpdated(object sender, EventArgs args)
        {
        }
    }
}
