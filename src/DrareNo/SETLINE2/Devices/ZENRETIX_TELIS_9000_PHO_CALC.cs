/*
 * Models a calculation input that applies one of +, -, * or / to inputs 1 and 2 of the parent,
 * each scaled by its own scalar. Its caliber, caliber index and scale grids come from the parent's
 * first input. The effective limits use interval arithmetic over both scaled input ranges and fall
 * back to the base limits where no bound exists. The operator and scalars are set through
 * WriteOrUpdate, printed as three report rows and round-tripped through a calculation XML element.
 */
namespace DrareNo.SETLINE2.Devices
{
using System;
using System.IO;
using System.Xml;
using System.Globalization;
using TRANSLATIONS;


    public class ZENRETIX_TELIS_9000_PHO_CALC : ZENRETIX_ScalableInput
    {
        /// <summary>
        /// Index 0 to 3 selects +, -, * or / in Items order, and the limit getters switch on that
        /// index.
        /// </summary>
        public readonly InteractiveList CalculationOperatorProperty;
        /// <summary>
        /// Scalar 1 multiplies input 1's limits and scalar 2 multiplies input 2's; both are built
        /// with the same bounds and a fixed scale of 1000.
        /// </summary>
        public readonly ScalableInputValue CalculationScalar1Property; 
        public readonly ScalableInputValue CalculationScalar2Property;
        public ZENRETIX_TELIS_9000_PHO_CALC(ZENRETIX_ModbusBasedDevice parent, int id) : base(parent, id)
        {
            SimulationEnabledProperty.IsSupported = false;
            FormattedValueLowerLimitProperty.DecimalsSensitive = true;
            FormattedValueHigherLimitProperty.DecimalsSensitive = true;
            CutOffValueProperty.DecimalsSensitive = true;
            FormattedValueOffsetProperty.DecimalsSensitive = true;
            // Grids are taken from AnalogInputs[1], so the calculated value scales like the first
            // input for each caliber.
            MeasuredValueLowerCaliberProperty.ScalesGrid = parent.AnalogInputs[1].MeasuredValueLowerCaliberProperty.ScalesGrid;
            MeasuredValueHigherCaliberProperty.ScalesGrid = parent.AnalogInputs[1].MeasuredValueHigherCaliberProperty.ScalesGrid;
            FormattedValueLowerLimitProperty.ScalesGrid = parent.AnalogInputs[1].FormattedValueLowerLimitProperty.ScalesGrid;
            FormattedValueHigherLimitProperty.ScalesGrid = parent.AnalogInputs[1].FormattedValueHigherLimitProperty.ScalesGrid;
            FormattedValueOffsetProperty.ScalesGrid = parent.AnalogInputs[1].FormattedValueOffsetProperty.ScalesGrid;
            FormattedValueProperty.Minimum = -19999;
            FormattedValueProperty.Maximum = 99999;

            CalculationOperatorProperty = new InteractiveList(parentDevice, m_traduction.inputs(Trad.input.localFormula), false);
            CalculationOperatorProperty.DefaultIndex = 0;
            CalculationOperatorProperty.Items = new string[] { "+", "-", "*", "/" };
            CalculationOperatorProperty.Description = m_traduction.inputs(Trad.input.localFormulaHelpText);

            CalculationScalar1Property = new ScalableInputValue(this, m_traduction.inputs(Trad.input.localScalar1), false, 1000, -1000, 1000);
            CalculationScalar1Property.FixedScale = 1000;
            CalculationScalar1Property.Description = m_traduction.inputs(Trad.input.localScalar1HelpText);

            CalculationScalar2Property = new ScalableInputValue(this, m_traduction.inputs(Trad.input.localScalar2), false, 1000, -1000, 1000);
            CalculationScalar2Property.FixedScale = 1000;
            CalculationScalar2Property.Description = m_traduction.inputs(Trad.input.localScalar2HelpText);
        }

        public override string DisplayName { get { return m_traduction.inputs(Trad.input.localmodule); } }
        public override bool IsConfigurable { get { return false; } }

        /// <summary>
        /// The parent is cast to ZENRETIX_TELIS_9000_PHO_A, so any other parent type throws
        /// InvalidCastException here, while CaliberIndex below reads AnalogInputs[1] instead.
        /// </summary>
        public override ZENRETIX_Caliber Caliber { get { return ((ZENRETIX_TELIS_9000_PHO_A)parentDevice).AnalogInput.Caliber; } }
        public override Units[] AvailableDisplayUnits { get { return null; } }
        public override ZENRETIX_Input.UnitGroup[] AvailableUnitGroups { get { return null; } }
        public override string DisplayUnitString { get { return null; } }

        public override int CaliberIndex { get { return parentDevice.AnalogInputs[1].CaliberIndex; } }

        public override int FormattedValueDivider
        {
            get
            {
                // Divider is 4 minus the configured decimals: 1 decimal gives 3 and 4 decimals
                // give 0, while the setter always throws.
                return (int) (4-FormattedValueDecimalsProperty.Value);
            }
            set
            {
                 throw new Exception("The method or operation is not implemented.");
            }
        }

        /// <summary>
        /// A negative scalar reverses a range: scalar 1 of -2 on limits 0 to 100 gives Min1 0 and
        /// Max1 -200, which is why every bound below takes Min or Max over both ends.
        /// </summary>
        decimal Min1 { get { return Scalar1 * (base.Parent.AnalogInputs[1].EffectiveLowerLimit); } }
        decimal Max1 { get { return Scalar1 * (base.Parent.AnalogInputs[1].EffectiveHigherLimit); } }

        decimal Min2 { get { return Scalar2 * (base.Parent.AnalogInputs[2].EffectiveLowerLimit); } }
        decimal Max2 { get { return Scalar2 * (base.Parent.AnalogInputs[2].EffectiveHigherLimit); } }

        public override decimal EffectiveLowerLimit
        {
            get
            {
                switch (Operator)
                {
                    // Interval bounds for the chosen operator. Subtraction negates input 2's
                    // bounds; multiplication and division take the lowest of the four products or
                    // quotients of the ends, and an input 2 range that reaches zero bounds no
                    // quotient, so the base limit stands.
                    case 0: return Math.Min(Min1, Max1) + Math.Min(Min2, Max2);
                    case 1: return Math.Min(Min1, Max1) + Math.Min(-Min2, -Max2);
                    // Example: input ranges -2..3 and 4..5 give products -8, -10, 12 and 15, so
                    // the lower bound is -10 and the higher one 15.
                    case 2: return Math.Min(Math.Min(Min1 * Min2, Min1 * Max2), Math.Min(Max1 * Min2, Max1 * Max2));
                    // The sign test also keeps a zero end out of the divisor, where decimal
                    // division would throw DivideByZeroException; -1..2 gives a product of -2 and
                    // 0..5 gives 0, and both are skipped.
                    case 3: if (Min2 * Max2 <= 0) break; return Math.Min(Math.Min(Min1 / Min2, Min1 / Max2), Math.Min(Max1 / Min2, Max1 / Max2));
                }
                // An unknown operator index, like a quotient with no bound, falls back to the base
                // limits.
                return base.EffectiveLowerLimit;
            }
        }

        public override decimal EffectiveHigherLimit
        {

            get
            {
                switch (Operator)
                {
                    // Mirror of the lower limit with Max in place of Min; for subtraction, input 2
                    // from 3 to 7 contributes Max(-3, -7) = -3.
                    case 0: return Math.Max(Min1, Max1) + Math.Max(Min2, Max2);
                    case 1: return Math.Max(Min1, Max1) + Math.Max(-Min2, -Max2);
                    case 2: return Math.Max(Math.Max(Min1 * Min2, Min1 * Max2), Math.Max(Max1 * Min2, Max1 * Max2));
                    case 3: if (Min2 * Max2 <= 0) break; return Math.Max(Math.Max(Min1 / Min2, Min1 / Max2), Math.Max(Max1 / Min2, Max1 / Max2));
                }
                return base.EffectiveHigherLimit;
            }
        }

        /// <summary>
        /// Only the operator and the two scalars are added to the config table, and
        /// base.PrintConfig is not called.
        /// </summary>
        protected override void PrintConfig(AbstractReport report)
        {
            ReportTable table = report.GetTable(PRINT_CONFIG_TABLE_NAME);
            string name = DisplayName;

            AddConfigRow_AutoValue(table, name, CalculationOperatorProperty);
            AddConfigRow_AutoValue(table, name, CalculationScalar1Property);
            AddConfigRow_AutoValue(table, name, CalculationScalar2Property);
        }

        /// <summary>
        /// The type is fixed to Calculation; setting it or reading AvailableTypes throws.
        /// </summary>
        public override Types Type
        {
            get { return Types.Calculation; }
            set { throw new Exception("The method or operation is not implemented."); }
        }
        public override Types[] AvailableTypes
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        public override bool IsRuptureSupported
        {
            get
            {
                return true;
            }
        }

        public override bool ProcessInput
        {
            get
            {
                return true;
            }
        }

        public int Operator { get { return CalculationOperatorProperty.Index; } set { WriteOrUpdate(CalculationOperatorProperty, value); } }
        public decimal Scalar1 { get { return CalculationScalar1Property.Value; } set { WriteOrUpdate(CalculationScalar1Property, value); } }
        public decimal Scalar2 { get { return CalculationScalar2Property.Value; } set { WriteOrUpdate(CalculationScalar2Property, value); } }

        /// <summary>
        /// Both limit handlers are empty overrides, so limit updates run none of the base handling
        /// for this input.
        /// </summary>
        protected override void FormattedValueLowerLimitProperty_PropertyUpdated(object sender, EventArgs e)
        {
            
        }
        protected override void FormattedValueHigherLimitProperty_PropertyUpdated(object sender, EventArgs e)
        {
            
        }
        protected override void XMLTags(StreamWriter output)
        {
            base.XMLTags(output);
            output.WriteLine(string.Format("<calculation {0} />", ToXMLTags_calculation()));
        }
        /// <summary>
        /// Scalars are written from RawValue with the invariant culture, so the decimal separator
        /// is a point in any locale; the operator is written from the list's Value.
        /// </summary>
        protected virtual string ToXMLTags_calculation()
        {
            return string.Format("" +
                "operator=\"{0}\" " +
                "scalar1=\"{1}\" " +
                "scalar2=\"{2}\" "
                , CalculationOperatorProperty.Value, CalculationScalar1Property.RawValue.ToString(CultureInfo.InvariantCulture), CalculationScalar2Property.RawValue.ToString(CultureInfo.InvariantCulture));
        }
        /// <summary>
        /// The calculation element's three attributes are read here, and base.XMLTag still runs for
        /// every element, this one included.
        /// </summary>
        protected override void XMLTag(XmlReader input)
        {
            switch (input.Name)
            {
                case "calculation":
                    ImportAttribute(input,"operator", CalculationOperatorProperty);
                    ImportAttribute(input,"scalar1", CalculationScalar1Property);
                    ImportAttribute(input,"scalar2", CalculationScalar2Property);
                    break;
            }
            base.XMLTag(input);
        }
    }
}
