/*
 * Picks the caliber, RTD sensor and function tables for one analog input of the device, choosing
 * between the A and B static tables by the parent device's release letter and analog input count.
 * Other input behaviour comes from the B base class. Each property re-reads the parent on every
 * get, so results track its current identity and input count.
 */
namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Analog input of the TELIS 9000 PHO device.
    /// </summary>
    public class ZENRETIX_TELIS_9000_PHO_AI : ZENRETIX_TELIS_9000_PHO_B_AI
    {
        /// <summary>
        /// Passes the owning device and input index to the base class; the properties below read
        /// that parent through parentDevice.
        /// </summary>
        public ZENRETIX_TELIS_9000_PHO_AI(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent, id)
        { }

        #region -------------- Voltage specific -------------

        /// <summary>
        /// Gets the list of scale-factors available at this input while measuring voltage.
        /// </summary>
        public override ZENRETIX_Caliber[] AvailableVoltageCalibers
        {
            get
            {
                // Only a release 'A' device with exactly one analog input gets the A table; every
                // other case, multi-input devices included, returns the B single-channel voltage
                // table.
                if (parentDevice.AnalogInputsCount == 1)
                {
                    if (parentDevice.Identity.Release == 'A')
                    {
                        return ZENRETIX_TELIS_9000_PHO_A_AI.SupportedVoltageCalibers_1chan;
                    }
                    else
                        return ZENRETIX_TELIS_9000_PHO_B_AI.SupportedVoltageCalibers_1chan;
                }
                else
                    return ZENRETIX_TELIS_9000_PHO_B_AI.SupportedVoltageCalibers_1chan;
            }
        }

        #endregion

        #region ------------ Resistance specific -------------

        /// <summary>
        /// Gets the list of scale-factors available at this input while measuring resistance.
        /// </summary>
        public override ZENRETIX_Caliber[] AvailableResistanceCalibers
        {
            get
            {
                // Devices with more than one analog input get null rather than an empty array, so
                // callers must check for null before iterating.
                if (parentDevice.AnalogInputsCount == 1)
                {
                    if (parentDevice.Identity.Release == 'A')
                    {
                        return ZENRETIX_TELIS_9000_PHO_A_AI.SupportedResistanceCalibers_1chan;
                    }
                    else
                        return ZENRETIX_TELIS_9000_PHO_B_AI.SupportedResistanceCalibers_1chan;
                }
                else
                    return null;
            }
        }

        #endregion

        #region ---------- RTD temperature specific ----------

        /// <summary>
        /// Gets the list of supported RTD sensors.
        /// </summary>
        public override ZENRETIX_Caliber[] AvailableRtdSensors
        {
            get
            {
                // One input with release 'A' gives the A sensor list, one input otherwise gives B,
                // and more inputs give null.
                if (parentDevice.AnalogInputsCount == 1)
                {
                    if (parentDevice.Identity.Release == 'A')
                    {
                        return ZENRETIX_TELIS_9000_PHO_A_AI.SupportedRtdSensors_1chan;
                    }
                    else
                        return ZENRETIX_TELIS_9000_PHO_B_AI.SupportedRtdSensors_1chan;
                }
                else
                    return null;
            }
        }

        #endregion

        /// <summary>
        /// Gets the list of supported functions.
        /// </summary>
        public override ZENRETIX_Input.Functions[] AvailableFunctions
        {
            get
            {
                // Functions depend on release alone, since the input count is not read, so a
                // multi-input 'A' device still gets the A function list.
                if (parentDevice.Identity.Release == 'A')
                {
                    return ZENRETIX_TELIS_9000_PHO_A_AI.SupportedFunctions;
                }
                else
                    return ZENRETIX_TELIS_9000_PHO_B_AI.SupportedFunctions;
            }
        }
    }
}
