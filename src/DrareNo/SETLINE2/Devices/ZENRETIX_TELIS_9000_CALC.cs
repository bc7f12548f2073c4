/*
 * Defines a computed, non-configurable input that combines analog inputs 1 and 2 of the parent
 * device with one of four operators, each input first multiplied by its own scalar. The
 * constructor borrows the scale grids of input 1, switches simulation off and builds the operator
 * list and the two scalar settings; caliber and caliber index are likewise read from the parent
 * instead of being stored here. The effective lower and higher limits come from interval
 * arithmetic over the two scaled input ranges, falling back to the base limits for an unknown
 * operator or for division by a range that touches zero. The three calculation settings go into
 * the configuration report and round-trip through XML as one calculation element.
 */
using System;
using DrareNo.SETLINE2;
using System.IO;
using System.Globalization;
using System.Xml;

namespace DrareNo.SETLINE2.Devices
{
    public class ZENRETIX_TELIS_9000_CALC : ZENRETIX_ScalableInput
    {
        public ZENRETIX_TELIS_9000_CALC(ZENRETIX_ModbusBasedDevice parent, int id):base(parent, id) 
        {
            SimulationEnabledProperty.IsSupported = false;
            FormattedValueLowerLimitProperty.DecimalsSensitive = true;
            FormattedValueHigherLimitProperty.DecimalsSensitive = true;
            CutOffValueProperty.DecimalsSensitive = true;
            FormattedValueOffsetProperty.DecimalsSensitive = true;
            // Scale grids are taken from analog input 1, which is also the source of CaliberIndex
            // below.
            MeasuredValueLowerCaliberProperty.ScalesGrid = parent.AnalogInputs[1].MeasuredValueLowerCaliberProperty.ScalesGrid;
            MeasuredValueHigherCaliberProperty.ScalesGrid = parent.AnalogInputs[1].MeasuredValueHigherCaliberProperty.ScalesGrid;
            FormattedValueLowerLimitProperty.ScalesGrid = parent.AnalogInputs[1].FormattedValueLowerLimitProperty.ScalesGrid;
            FormattedValueHigherLimitProperty.ScalesGrid = parent.AnalogInputs[1].FormattedValueHigherLimitProperty.ScalesGrid;
            FormattedValueOffsetProperty.ScalesGrid = parent.AnalogInputs[1].FormattedValueOffsetProperty.ScalesGrid;
            // The formatted value range is fixed at -19999 to 99999, whatever the operand ranges
            // are.
            FormattedValueProperty.Minimum = -19999;
            FormattedValueProperty.Maximum = 99999;
#pragma warning disable
            CalculationOperatorProperty = new InteractiveList(parentDevice,m_traduction.inputs(TRANSLATIONS.Trad.input.CalculationOperator), false);
            CalculationOperatorProperty.DefaultIndex = 0;
            // Item order must stay +, -, *, / because the selected index is read back as Operator
            // and switched on as cases 0 to 3 in both limit calculations.
            CalculationOperatorProperty.Items = new string[] { "+", "-", "*", "/" };
            CalculationOperatorProperty.Description = m_traduction.inputs(TRANSLATIONS.Trad.input.CalculationOperator_Description);
            // Both scalars use a fixed scale of 1000; their Value is what Min1 to Max2 multiply
            // into the operand limits.
            CalculationScalar1Property = new ScalableInputValue(this,m_traduction.inputs(TRANSLATIONS.Trad.input.CalculationScalar1), false, 1000, -1000, 1000);
            CalculationScalar1Property.FixedScale = 1000;
            CalculationScalar1Property.Description = m_traduction.inputs(TRANSLATIONS.Trad.input.CalculationScalar1_Description);
            CalculationScalar2Property = new ScalableInputValue(this,m_traduction.inputs(TRANSLATIONS.Trad.input.CalculationScalar2), false, 1000, -1000, 1000);
            CalculationScalar2Property.FixedScale = 1000;
            CalculationScalar2Property.Description = m_traduction.inputs(TRANSLATIONS.Trad.input.CalculationScalar2_Description);
#pragma warning restore
        }

        public override String DisplayName
        {
            get
            {
                return m_traduction.inputs(TRANSLATIONS.Trad.input.DisplayName); 
            }
        }

        public override bool IsConfigurable
        {
            get
            {
                return false;
            }
        }

        public override ZENRETIX_Caliber Caliber
        {
            get
            {
                // The cast fails if the parent device is not an ZENRETIX_TELIS_9000_A.
                return ((ZENRETIX_TELIS_9000_A)parentDevice).AnalogInput.Caliber;
            }
        }
        
        public override ZENRETIX_Input.Units[] AvailableDisplayUnits
        {
            get { return null; }
        }

        public override ZENRETIX_Input.UnitGroup[] AvailableUnitGroups
        {
            get { return null; }
        }

        public override string DisplayUnitString
        {
            get { return null; }
        }

        public readonly InteractiveList CalculationOperatorProperty; 
        public readonly ScalableInputValue CalculationScalar1Property; 
        public readonly ScalableInputValue CalculationScalar2Property; 

        /// <summary>
        /// Follows analog input 1, matching the scale grids copied in the constructor.
        /// </summary>
        public override int CaliberIndex
        {
            get { return parentDevice.AnalogInputs[1].CaliberIndex; }
        }

        /// <summary>
        /// Divider is 4 minus the configured decimals, e.g. 1 decimal gives 3 and 4 decimals give
        /// 0; setting it is not supported and throws.
        /// </summary>
        public override int FormattedValueDivider
        {
            get
            {
                return (int)( 4 - FormattedValueDecimalsProperty.Value);
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }


        /// <summary>
        /// Scaled operand ranges: each input's effective limits times its scalar. A negative scalar
        /// swaps the ends, e.g. limits 0..100 with Scalar1 = -2 give Min1 = 0 and Max1 = -200,
        /// which is why the limit code takes Math.Min or Math.Max of each pair.
        /// </summary>
        private decimal Min1
        {
            get { return Scalar1 * Parent.AnalogInputs[1].EffectiveLowerLimit; }
        }
        private decimal Max1
        {
            get { return Scalar1 * Parent.AnalogInputs[1].EffectiveHigherLimit; }
        }

        private decimal Min2
        {
            get { return Scalar2 * Parent.AnalogInputs[2].EffectiveLowerLimit; }
        }
        private decimal Max2
        {
            get { return Scalar2 * Parent.AnalogInputs[2].EffectiveHigherLimit; }
        }

        public override decimal EffectiveLowerLimit
        {
            get
            {
                // Example with input 1 at 0..100, Scalar1 = 2 (0..200) and input 2 at -10..10,
                // Scalar2 = -1 (Min2 = 10, Max2 = -10): addition gives 0 + -10 = -10, subtraction
                // 0 + min(-10, 10) = -10, multiplication the least of 0, 0, 2000 and -2000, so
                // -2000, and division falls back because 10 * -10 <= 0.
                switch (Operator)
                {
                    case 0:
                        return Math.Min(Min1, Max1) + Math.Min(Min2, Max2);
                    case 1:
                        return Math.Min(Min1, Max1) + Math.Min(-Min2, -Max2);
                    case 2:
                        // For multiplication the lowest of the four products of the ends is taken,
                        // as negative ends can give it.
                        return Math.Min(Math.Min(Min1 * Min2, Min1 * Max2), Math.Min(Max1 * Min2, Max1 * Max2));
                    case 3:
                        // For division the lowest of the four quotients of the ends. A second range
                        // that reaches zero bounds no quotient, so the input's own limit stands.
                        if (Min2 * Max2 <= 0) return base.EffectiveLowerLimit;
                        return Math.Min(Math.Min(Min1 / Min2, Min1 / Max2), Math.Min(Max1 / Min2, Max1 / Max2));
                    // Any operator index outside 0 to 3 uses the base input's limits.
                    default: return base.EffectiveLowerLimit;
                }
            }
        }

        public override decimal EffectiveHigherLimit
        {
            get
            {
                // Mirrors the lower limit with maxima; for the same example addition and
                // subtraction give 200 + 10 = 210 and multiplication 2000. With input 2 scaled to
                // 2..4 instead, division forms the quotients 0, 0, 100 and 50, giving limits
                // 0..100.
                switch (Operator)
                {
                    case 0:
                        return Math.Max(Min1, Max1) + Math.Max(Min2, Max2);
                    case 1:
                        return Math.Max(Min1, Max1) + Math.Max(-Min2, -Max2);
                    case 2:
                        return Math.Max(Math.Max(Min1 * Min2, Min1 * Max2), Math.Max(Max1 * Min2, Max1 * Max2));
                    case 3:
                        // The same quotients as the lower limit, with the same fallback when the
                        // second range reaches zero.
                        if (Min2 * Max2 <= 0) return base.EffectiveHigherLimit;
                        return Math.Max(Math.Max(Min1 / Min2, Min1 / Max2), Math.Max(Max1 / Min2, Max1 / Max2));
                    default: return base.EffectiveHigherLimit;
                }
            }
        }

        protected override void PrintConfig(AbstractReport report)
        {
           // Only the operator and the two scalars are added, each labelled with DisplayName; this
           // override adds no base rows.
           ReportTable table = report.GetTable(PRINT_CONFIG_TABLE_NAME);
        
            string name = DisplayName;
#pragma warning disable
            AddConfigRow_AutoValue(table,name,CalculationOperatorProperty);
            AddConfigRow_AutoValue(table,name,CalculationScalar1Property);
            AddConfigRow_AutoValue(table,name,CalculationScalar2Property);
#pragma warning restore
        }

        /// <summary>
        /// Always reports CALCULATION; the setter throws, as does the AvailableTypes getter, so
        /// callers must neither change nor list types for this input.
        /// </summary>
        public override Types Type
        {
            get
            {
                return Types.CALCULATION;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        public override Types[] AvailableTypes
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }

        /// <summary>
        /// Rupture support and process-input status are both fixed to true, independent of the two
        /// operands.
        /// </summary>
        public override bool IsRuptureSupported
        {
            get { return true; }
        }

        public override bool ProcessInput
        {
            get { return true; }
        }

        /// <summary>
        /// Operator is the list index 0 to 3; setting it, like setting either scalar, goes through
        /// WriteOrUpdate on the matching property.
        /// </summary>
        public int Operator
        {
            get
            {
                return CalculationOperatorProperty.Index;
            }
            set
            {
                WriteOrUpdate(CalculationOperatorProperty,value);
            }
        }

        public decimal Scalar1
        {
            get
            {
                return CalculationScalar1Property.Value;
            }
            set
            {
                WriteOrUpdate(CalculationScalar1Property,value);
            }
        }

        public decimal Scalar2
        {
            get
            {
                return CalculationScalar2Property.Value;
            }
            set
            {
                WriteOrUpdate(CalculationScalar2Property,value);
            }
        }

        /// <summary>
        /// Empty overrides, so updates of the formatted limits run none of the base handling for
        /// this input; its effective limits come from the operands regardless.
        /// </summary>
        protected override void FormattedValueLowerLimitProperty_PropertyUpdated(Object sender, EventArgs e)
        {
        }


        protected override void FormattedValueHigherLimitProperty_PropertyUpdated(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Base tags are written first, then exactly one calculation element carrying the three
        /// settings.
        /// </summary>
        protected override void XMLTags(StreamWriter output)
        {
            base.XMLTags(output);
            output.WriteLine(String.Format("<calculation {0} />",ToXMLTags_calculation()));
        }

        /// <summary>
        /// Scalars are written as RawValue with the invariant culture, so the decimal separator is
        /// a period on any locale; the attribute names must match those read in XMLTag.
        /// </summary>
        protected virtual String ToXMLTags_calculation()
        {
            return String.Format("operator=\"{0}\" scalar1=\"{1}\" scalar2=\"{2}\" ",CalculationOperatorProperty.Value,
                CalculationScalar1Property.RawValue.ToString(CultureInfo.InvariantCulture),
                CalculationScalar2Property.RawValue.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The three attributes are imported only from an element named calculation; every element,
        /// that one included, is then passed on to base.XMLTag.
        /// </summary>
        protected override void XMLTag(XmlReader input)
        {
            switch (input.Name)
            {
                case "calculation":
                    ImportAttribute(input, "operator", CalculationOperatorProperty);
                    ImportAttribute(input, "scalar1", CalculationScalar1Property);
                    ImportAttribute(input, "scalar2", CalculationScalar2Property);
                    break;
            }
            base.XMLTag(input);
        }
    }
}
