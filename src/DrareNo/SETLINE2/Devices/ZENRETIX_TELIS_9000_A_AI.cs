/*
 * Holds the ranges of the first TELIS 9000 universal input as shared static calibers, and builds
 * its current and potentiometer lists from them. The class overrides nothing and only passes
 * construction to ZENRETIX_UniversalInput. Other inputs use these fields by class name: input 2
 * takes SupportedCurrentCalibers_2chan, and the PHO input builds its RTD list from the RTD fields
 * here. A caliber's position in a list is the code the device stores for it, so reordering a list
 * changes which range each stored code means.
 */
namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// Universal input of the first TELIS 9000 release: the calibers its successors build on.
    /// The current lists have at most 8 entries and the potentiometer list 1, as the caliber
    /// columns of the scale grids expect.
    /// </summary>
    public abstract class ZENRETIX_TELIS_9000_A_AI : ZENRETIX_UniversalInput
    {
        /// <summary>
        /// A factor of a thousand, for derived inputs to scale values by.
        /// </summary>
        protected const decimal kilo = 1000m;

        /// <summary>
        /// The class is abstract, so only a derived input runs this constructor.
        /// </summary>
        public ZENRETIX_TELIS_9000_A_AI(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent, id)
        {
        }

        #region Current
        /// <summary>
        /// Each current caliber is a unit and its lower and upper bounds; MA_pm_20, for example,
        /// spans -20 to 20 mA.
        /// </summary>
        public static readonly ZENRETIX_Caliber MA_0_20 = new ZENRETIX_Caliber("mA", 0, 20);
        public static readonly ZENRETIX_Caliber MA_4_20 = new ZENRETIX_Caliber("mA", 4, 20);
        public static readonly ZENRETIX_Caliber MA_0_10 = new ZENRETIX_Caliber("mA", 0, 10);
        public static readonly ZENRETIX_Caliber MA_2_10 = new ZENRETIX_Caliber("mA", 2, 10);
        public static readonly ZENRETIX_Caliber MA_0_5 = new ZENRETIX_Caliber("mA", 0, 5);
        public static readonly ZENRETIX_Caliber MA_1_5 = new ZENRETIX_Caliber("mA", 1, 5);
        public static readonly ZENRETIX_Caliber MA_pm_20 = new ZENRETIX_Caliber("mA", -20, 20);
        public static readonly ZENRETIX_Caliber MA_pm_10 = new ZENRETIX_Caliber("mA", -10, 10);

        /// <summary>
        /// Code 0 selects MA_0_20 and code 6 MA_pm_20; a code of 8 or more selects nothing. The
        /// two-channel list below repeats the first six entries in the same order, so codes 0 to 5
        /// mean the same range on one input or two, while codes 6 and 7 give a null caliber on a
        /// two-input device.
        /// </summary>
        public static readonly ZENRETIX_Caliber[] SupportedCurrentCalibers_1chan
            = new[] { MA_0_20, MA_4_20, MA_0_10, MA_2_10, MA_0_5, MA_1_5, MA_pm_20, MA_pm_10 };

        /// <summary>
        /// With two inputs, each offers the unipolar ranges only.
        /// </summary>
        public static readonly ZENRETIX_Caliber[] SupportedCurrentCalibers_2chan
            = new[] { MA_0_20, MA_4_20, MA_0_10, MA_2_10, MA_0_5, MA_1_5 };
        #endregion

        #region Voltage
        /// <summary>
        /// None of the voltage calibers is put into a list here; a derived input that offers
        /// voltage must build its own list from them.
        /// </summary>
        public static readonly ZENRETIX_Caliber MV_0_100 = new ZENRETIX_Caliber("mV", 0, 100);
        public static readonly ZENRETIX_Caliber MV_pm_100 = new ZENRETIX_Caliber("mV", -100, 100);
        public static readonly ZENRETIX_Caliber MV_pm_110_spec = new ZENRETIX_Caliber("mV", -110, 110, true);
        public static readonly ZENRETIX_Caliber V_0_1 = new ZENRETIX_Caliber("V", 0, 1);
        public static readonly ZENRETIX_Caliber V_0_5 = new ZENRETIX_Caliber("V", 0, 5);
        public static readonly ZENRETIX_Caliber V_1_5 = new ZENRETIX_Caliber("V", 1, 5);
        public static readonly ZENRETIX_Caliber V_0_10 = new ZENRETIX_Caliber("V", 0, 10);
        public static readonly ZENRETIX_Caliber V_2_10 = new ZENRETIX_Caliber("V", 2, 10);
        public static readonly ZENRETIX_Caliber V_pm_1 = new ZENRETIX_Caliber("V", -1, 1);
        public static readonly ZENRETIX_Caliber V_pm_5 = new ZENRETIX_Caliber("V", -5, 5);
        public static readonly ZENRETIX_Caliber V_pm_10 = new ZENRETIX_Caliber("V", -10, 10);
        public static readonly ZENRETIX_Caliber V_0_50 = new ZENRETIX_Caliber("V", 0, 50);
        public static readonly ZENRETIX_Caliber V_0_100 = new ZENRETIX_Caliber("V", 0, 100);
        public static readonly ZENRETIX_Caliber V_0_200 = new ZENRETIX_Caliber("V", 0, 200);
        public static readonly ZENRETIX_Caliber V_pm_50 = new ZENRETIX_Caliber("V", -50, 50);
        public static readonly ZENRETIX_Caliber V_pm_100 = new ZENRETIX_Caliber("V", -100, 100);
        public static readonly ZENRETIX_Caliber V_pm_200 = new ZENRETIX_Caliber("V", -200, 200);
        /// <summary>
        /// The m suffix makes the bounds decimal literals, since this range does not end on whole
        /// volts.
        /// </summary>
        public static readonly ZENRETIX_Caliber V_pm_2_11_spec = new ZENRETIX_Caliber("V", -2.11m, 2.11m, true);
        public static readonly ZENRETIX_Caliber V_pm_220_spec = new ZENRETIX_Caliber("V", -220, 220, true);
        #endregion

        #region Potentiometer
        /// <summary>
        /// Potentiometer and RTD calibers use the form that also takes a display name before the
        /// unit.
        /// </summary>
        public static readonly ZENRETIX_Caliber POT = new ZENRETIX_Caliber("Potentiometer", "%", 0, 100, false);

        /// <summary>
        /// A list of one, so only code 0 selects a potentiometer range.
        /// </summary>
        public static readonly ZENRETIX_Caliber[] SupportedPotentiometerCalibers_1chan = new[] { POT };
        #endregion

        #region RTD
        /// <summary>
        /// The two Pt100 3 wires entries have the same name, unit and bounds and differ only in the
        /// last argument. The PHO input lists these RTD sensors as PT100_3wires, NI100, PT1000,
        /// NI1000 and then PT100_3wires_spec, so on that input RTD code 0 is PT100_3wires and code
        /// 4 is PT100_3wires_spec.
        /// </summary>
        public static readonly ZENRETIX_Caliber PT100_3wires = new ZENRETIX_Caliber("Pt100 3 wires", "°C", -200, 850, false);
        public static readonly ZENRETIX_Caliber PT100_3wires_spec = new ZENRETIX_Caliber("Pt100 3 wires", "°C", -200, 850, true);
        public static readonly ZENRETIX_Caliber NI100 = new ZENRETIX_Caliber("Ni100", "°C", -60, 180, false);
        public static readonly ZENRETIX_Caliber PT1000 = new ZENRETIX_Caliber("Pt1000", "°C", -200, 660, false);
        public static readonly ZENRETIX_Caliber NI1000 = new ZENRETIX_Caliber("Ni1000", "°C", -50, 160, false);
        #endregion
    }
}
