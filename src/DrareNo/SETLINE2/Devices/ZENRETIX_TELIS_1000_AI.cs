namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// The input of the TELIS 1000: a strain gauge bridge, with its supply voltage, its mounting
    /// type and its voltage caliber, and a display unit that is none, a predefined one or a
    /// five-character text of the user's.
    /// </summary>
    public class ZENRETIX_TELIS_1000_AI : ZENRETIX_UniversalInput
    {
        public ZENRETIX_TELIS_1000_AI(ZENRETIX_ModbusBasedDevice parent, int id)
            : base(parent, id)
        {
            AlimPontJaugeProperty = new InteractiveDecimal(this, "AlimPontJauge", false);
            TypeMontageProperty = new InteractiveBoolean(this, "TypeMontage", false);
            CategorieUniteProperty = new InteractiveDecimal(this, "CategorieUnite", false);
        }

        /// <summary>
        /// The gauge bridge supply in volts; the device keeps it in thousandths.
        /// </summary>
        public InteractiveDecimal AlimPontJaugeProperty { get; private set; }

        /// <summary>
        /// The gauge mounting type, one of two.
        /// </summary>
        public InteractiveBoolean TypeMontageProperty { get; private set; }

        /// <summary>
        /// The category code of the predefined display unit.
        /// </summary>
        public InteractiveDecimal CategorieUniteProperty { get; private set; }

        /// <summary>
        /// The kind of display unit: 0 none, 1 predefined (DisplayUnit and CategorieUnite), 2 the
        /// custom text (FormattedValueCustomUnit).
        /// </summary>
        public int TypeUnite { get; set; }

        /// <summary>
        /// The category of the predefined display unit; -1 when the input shows none.
        /// </summary>
        public int FindUnitCategorieIndex()
        {
            return TypeUnite == 1 ? (int)CategorieUniteProperty.Value : -1;
        }
    }
}
