/*
 * Alarm relay for the Telis 9090 that keeps the Telis 9000 relay behaviour but offers a fixed set
 * of five triggers and reports its relay state property as writable.
 */
using DrareNo.SETLINE2;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Alarm Relay of the Telis 9090 analyzer
    /// </summary>
    public class ZENRETIX_TELIS_9090_AR : ZENRETIX_TELIS_9000_AR
    {
        public ZENRETIX_TELIS_9090_AR(ZENRETIX_ModbusBasedDevice parent, int id) : base(parent, id)
        {
        }

        /// <summary>
        /// Gets the supported triggers
        /// </summary>
        public override ZENRETIX_AlarmRelay.Triggers[] AvailableTriggers
        {
            get
            {
                // Every call and every relay instance gets the same static array object.
                return SupportedTriggers;
            }
        }

        /// <summary>
        /// Triggers supported by the TELIS 9090
        /// </summary>
        static readonly ZENRETIX_AlarmRelay.Triggers[] SupportedTriggers = new ZENRETIX_AlarmRelay.Triggers[]
        { 
        ZENRETIX_AlarmRelay.Triggers.ManualMode,
        ZENRETIX_AlarmRelay.Triggers.ProcessError, 
        ZENRETIX_AlarmRelay.Triggers.MeasuringValue,
        ZENRETIX_AlarmRelay.Triggers.ValveAB,
        ZENRETIX_AlarmRelay.Triggers.Valve123
};

        /// <summary>
        /// Returning false marks the relay state property as writable on this model.
        /// </summary>
        protected override bool IsRelayStatePropertyReadOnly
        {
            get { return false; }
        }
    }
}
