using System.Collections.Generic;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// The device's display and keys: the tag it shows, whether the display stays on, its contrast
    /// and whether menus quit by themselves.
    /// </summary>
    public class ZENRETIX_Hmi : ZENRETIX_Component
    {
        public ZENRETIX_Hmi(ZENRETIX_ModbusBasedDevice parent)
            : base(parent)
        {
            TagProperty = new InteractiveString(this, "Tag", false);
            MaintainDisplayProperty = new InteractiveBoolean(this, "MaintainDisplay", false);
            DisplayContrastProperty = new InteractiveDecimal(this, "DisplayContrast", false);
            DisplayContrastProperty.Minimum = byte.MinValue;
            DisplayContrastProperty.Maximum = byte.MaxValue;
            AutoQuitMenusProperty = new InteractiveBoolean(this, "AutoQuitMenus", false);
        }

        internal override string ConfigName
        {
            get { return "HMI"; }
        }

        /// <summary>
        /// The device keeps 20 characters of it.
        /// </summary>
        public InteractiveString TagProperty { get; private set; }
        public InteractiveBoolean MaintainDisplayProperty { get; private set; }
        /// <summary>
        /// The device takes it as one byte.
        /// </summary>
        public InteractiveDecimal DisplayContrastProperty { get; private set; }
        public InteractiveBoolean AutoQuitMenusProperty { get; private set; }

        /// <summary>
        /// The panels that edit these settings; the base offers none.
        /// </summary>
        public virtual List<ConfigurationPanel> GetConfigurationPanels()
        {
            return new List<ConfigurationPanel>();
        }
    }
}
