using System;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// What the device is: its model and family, how many inputs, relays and outputs it has, its
    /// serial number and firmware. Writing a model is meant to fill in the counts from the
    /// subclass's model tables (ProductModelProperty_PropertyWritten); a device read updates the
    /// counts directly.
    /// </summary>
    public abstract class ZENRETIX_Identification : ZENRETIX_Component
    {
        protected ZENRETIX_Identification(ZENRETIX_ModbusBasedDevice parent)
            : base(parent)
        {
            ProductModelProperty = new InteractiveList(this, "ProductModel", false);
            ProductModelProperty.Items = AvailableModels;
            ProductFamilyProperty = new InteractiveDecimal(this, "ProductFamily", false);
            AnalogInputsCountProperty = new InteractiveDecimal(this, "AnalogInputsCount", false);
            AlarmsCountProperty = new InteractiveDecimal(this, "AlarmsCount", false);
            AnalogOutputsCountProperty = new InteractiveDecimal(this, "AnalogOutputsCount", false);
            DiscreteOutputsCountProperty = new InteractiveDecimal(this, "DiscreteOutputsCount", false);
            SerialNumberProperty = new InteractiveString(this, "SerialNumber", true);
            FirmwareIndexProperty = new InteractiveDecimal(this, "FirmwareIndex", true);
            FirmwareVersionProperty = new InteractiveString(this, "FirmwareVersion", true);
            CommentProperty = new InteractiveString(this, "Comment", false);
            ProductModelProperty.PropertyWritten += ProductModelProperty_PropertyWritten;
            AnalogInputsCountProperty.PropertyUpdated += AnalogInputsCountProperty_PropertyUpdated;
            AnalogOutputsCountProperty.PropertyUpdated += AnalogOutputsCountProperty_PropertyUpdated;
            DiscreteOutputsCountProperty.PropertyUpdated += DiscreteOutputsCountProperty_PropertyUpdated;
        }

        internal override string ConfigName
        {
            get { return "Identification"; }
        }

        /// <summary>
        /// The index of the model in AvailableModels; -1 for a model not in the list.
        /// </summary>
        public InteractiveList ProductModelProperty { get; private set; }
        public InteractiveDecimal ProductFamilyProperty { get; private set; }
        public InteractiveDecimal AnalogInputsCountProperty { get; private set; }
        public InteractiveDecimal AlarmsCountProperty { get; private set; }
        public InteractiveDecimal AnalogOutputsCountProperty { get; private set; }
        public InteractiveDecimal DiscreteOutputsCountProperty { get; private set; }
        public InteractiveString SerialNumberProperty { get; private set; }

        /// <summary>
        /// The firmware byte: major * 100 + minor.
        /// </summary>
        public InteractiveDecimal FirmwareIndexProperty { get; private set; }
        public InteractiveString FirmwareVersionProperty { get; private set; }
        public InteractiveString CommentProperty { get; private set; }

        public abstract string[] AvailableModels { get; }

        /// <summary>
        /// The hardware release the firmware index stands for: 'A', 'B', ...
        /// </summary>
        public abstract char Release { get; }

        public int ProductFamily
        {
            get { return (int)ProductFamilyProperty.Value; }
        }

        public decimal FirmwareIndex
        {
            get { return FirmwareIndexProperty.Value; }
        }

        /// <summary>
        /// Setting it goes by WriteOrUpdate.
        /// </summary>
        public virtual int AnalogInputsCount
        {
            get { return (int)AnalogInputsCountProperty.Value; }
            set { WriteOrUpdate(AnalogInputsCountProperty, value); }
        }

        /// <summary>
        /// Goes back to what a new identity holds: the default model, no serial number, firmware
        /// or comment, and no inputs, relays or outputs.
        /// </summary>
        public virtual void Reset()
        {
            ProductModelProperty.Update(ProductModelProperty.DefaultIndex);
            ProductFamilyProperty.Update(0);
            AnalogInputsCountProperty.Update(0);
            AlarmsCountProperty.Update(0);
            AnalogOutputsCountProperty.Update(0);
            DiscreteOutputsCountProperty.Update(0);
            SerialNumberProperty.Update(null);
            FirmwareIndexProperty.Update(0);
            FirmwareVersionProperty.Update(null);
            CommentProperty.Update(null);
        }

        protected abstract void ProductModelProperty_PropertyWritten(object sender, EventArgs args);

        protected virtual void AnalogInputsCountProperty_PropertyUpdated(object sender, EventArgs args)
        {
        }

        protected abstract void AnalogOutputsCountProperty_PropertyUpdated(object sender, EventArgs args);

        protected abstract void DiscreteOutputsCountProperty_PropertyUpdated(object sender, EventArgs args);
    }
}
