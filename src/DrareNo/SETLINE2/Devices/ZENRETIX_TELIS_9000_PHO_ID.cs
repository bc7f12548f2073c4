/*
 * Holds the identity of a single-model device: one analog input, and a model list whose index
 * selects product family, relay count and analog output count from parallel tables. The
 * constructor and Reset both restore the input count and call OnPropertyWritten on the model
 * property. The release letter comes from the firmware index.
 */
namespace DrareNo.SETLINE2.Devices
{
using System;
    public class ZENRETIX_TELIS_9000_PHO_ID : ZENRETIX_Identification
    {
        public ZENRETIX_TELIS_9000_PHO_ID(ZENRETIX_ModbusBasedDevice parent) : base(parent)
        {
            // The device has one analog input, and the count is set before the model so both are
            // in place when construction ends.
            AnalogInputsCountProperty.Update(1);
            AnalogInputsCountProperty.OnPropertyUpdated();
            ProductModelProperty.DefaultIndex = DefaultModel;
            ProductModelProperty.Write(DefaultModel);
            ProductModelProperty.OnPropertyWritten();
        }

        public override void Reset()
        {
            base.Reset();
            AnalogInputsCountProperty.Update(1);
            ProductModelProperty.OnPropertyWritten();
        }

        protected virtual int DefaultModel { get { return 0; } }
        public static readonly string[] ModelNames = { "9000T2-PHO" };
        private static readonly int[] ModelType = { 9000 };
        private static readonly int[] ModelRelaysCount = { 0, };
        private static readonly int[] ModelAnalogOutputsCount = { 2 };
        public static readonly bool[] ModelHasHmi = { false };

        public override string[] AvailableModels { get { return ModelNames; } }
        public static bool IsKnownModelType(int typ)
        {
            foreach (int model in ModelType)
            {
                if (typ == model)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// The model index picks from parallel tables of one entry each, so any index but 0 throws
        /// IndexOutOfRangeException; model 0 gives family 9000 (9000 % 1000 = 0, not the 150 family
        /// the output class tests for), no relays and two outputs.
        /// </summary>
        protected override void ProductModelProperty_PropertyWritten(object sender, EventArgs args)
        {
            int model = ProductModelProperty.Index;
            ProductFamilyProperty.Update(ModelType[model]);
            AlarmsCountProperty.Update(ModelRelaysCount[model]);
            AnalogOutputsCountProperty.Update(ModelAnalogOutputsCount[model]);
        }
        protected override void AnalogInputsCountProperty_PropertyUpdated(object sender, EventArgs args)
        {
            base.AnalogInputsCountProperty_PropertyUpdated(sender, args);
            parentDevice.OnSwitchesChanged();
        }
        /// <summary>
        /// Empty overrides, so output count updates run none of the base handling.
        /// </summary>
        protected override void AnalogOutputsCountProperty_PropertyUpdated(object sender, EventArgs args)
        {
        }

        protected override void DiscreteOutputsCountProperty_PropertyUpdated(object sender, EventArgs args)
        {
        }

        public override int AnalogInputsCount
        {
            get
            {
                return base.AnalogInputsCount;
            }
            set
            {
                WriteOrUpdate(AnalogInputsCountProperty, value);
            }
        }

        public static bool Exists(string modelName)
        {
            foreach (string model in ModelNames)
            {
                // String.CompareTo compares by the current culture, and a null name sorts below
                // any string, so it returns false.
                if (model.CompareTo(modelName) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        public override char Release
        {
            get
            {
                // Firmware index 0x01 to 0x77 gives 'A', while 0, 0x78 and above, or a negative
                // index gives 'B'.
                if (FirmwareIndex > 0x00 && FirmwareIndex < 0x78)
                {
                    return (char)('A' + 0x00);
                }
                else
                {
                    return (char)('A' + 0x01);
                }
            }
        }
    }
}
