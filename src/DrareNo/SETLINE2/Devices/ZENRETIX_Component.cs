using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security;
using System.Xml;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// A part of a device (identity, input, alarm relay, output, HMI). Its settings are its public
    /// ...Property members that are supported and not read-only: the configuration file holds one
    /// element per setting, named like the member without "Property", whose value attribute is the
    /// setting's storage text; the printed configuration holds one row per setting.
    /// </summary>
    public abstract class ZENRETIX_Component
    {
        /// <summary>
        /// The report table PrintConfiguration fills.
        /// </summary>
        public const string PRINT_CONFIG_TABLE_NAME = "configuration";

        protected ZENRETIX_ModbusBasedDevice parentDevice;

        protected ZENRETIX_Component(ZENRETIX_ModbusBasedDevice parent)
        {
            parentDevice = parent;
        }

        public ZENRETIX_ModbusBasedDevice Parent
        {
            get { return parentDevice; }
        }

        /// <summary>
        /// The name the printed configuration gives this part.
        /// </summary>
        internal abstract string ConfigName { get; }

        /// <summary>
        /// Sets the property from a number (a list takes it as its index, a boolean as non-zero),
        /// by the device's rule: Write when it has a connection, Update otherwise.
        /// </summary>
        protected void WriteOrUpdate(InteractiveProperty property, decimal value)
        {
            parentDevice.WriteOrUpdate(property, value);
        }

        /// <summary>
        /// Writes this part's settings, one element per line.
        /// </summary>
        protected virtual void XMLTags(StreamWriter output)
        {
            WriteSettings(output, this);
        }

        /// <summary>
        /// Reads one element of this part, the reader standing on it.
        /// </summary>
        protected virtual void XMLTag(XmlReader input)
        {
            ReadSetting(input, this);
        }

        /// <summary>
        /// Adds this part's settings to the configuration table.
        /// </summary>
        protected virtual void PrintConfig(AbstractReport report)
        {
            ReportTable table = report.GetTable(PRINT_CONFIG_TABLE_NAME);
            foreach (InteractiveProperty property in Settings(this))
                AddConfigRow_AutoValue(table, ConfigName, property);
        }

        protected void AddConfigRow_AutoValue(ReportTable table, string name, InteractiveProperty property)
        {
            AddConfigRow(table, name, property);
        }

        /// <summary>
        /// Updates the property from the attribute of the element the reader stands on, when the
        /// attribute is there.
        /// </summary>
        protected void ImportAttribute(XmlReader input, string attributeName, InteractiveProperty property)
        {
            string text = input.GetAttribute(attributeName);
            if (text != null)
                property.UpdateFromStorageText(text);
        }

        internal void SaveTo(StreamWriter output)
        {
            XMLTags(output);
        }

        internal void LoadFrom(XmlReader input)
        {
            XMLTag(input);
        }

        internal void PrintTo(AbstractReport report)
        {
            PrintConfig(report);
        }

        /// <summary>
        /// Tells the listeners of every scaled value of this part that its scale changed.
        /// </summary>
        protected void RescaleValues()
        {
            foreach (ScalableValue value in Properties(this).Values.OfType<ScalableValue>())
                value.Rescale();
        }

        /// <summary>
        /// The public ...Property members of the owner, by name without "Property", in name order.
        /// </summary>
        internal static SortedDictionary<string, InteractiveProperty> Properties(object owner)
        {
            SortedDictionary<string, InteractiveProperty> properties = new SortedDictionary<string, InteractiveProperty>(System.StringComparer.Ordinal);
            foreach (PropertyInfo info in owner.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!typeof(InteractiveProperty).IsAssignableFrom(info.PropertyType) || !info.Name.EndsWith("Property") || info.GetIndexParameters().Length > 0)
                    continue;
                InteractiveProperty property = (InteractiveProperty)info.GetValue(owner, null);
                if (property != null)
                    properties[info.Name.Substring(0, info.Name.Length - "Property".Length)] = property;
            }
            return properties;
        }

        internal static IEnumerable<InteractiveProperty> Settings(object owner)
        {
            return Properties(owner).Values.Where(p => p.IsSupported && !p.IsReadOnly);
        }

        internal static void WriteSettings(StreamWriter output, object owner)
        {
            foreach (KeyValuePair<string, InteractiveProperty> setting in Properties(owner))
            {
                string text = setting.Value.ToStorageText();
                if (setting.Value.IsSupported && !setting.Value.IsReadOnly && text != null)
                    output.WriteLine(string.Format("<{0} value=\"{1}\" />", setting.Key, SecurityElement.Escape(text)));
            }
        }

        internal static void ReadSetting(XmlReader input, object owner)
        {
            InteractiveProperty property;
            string text = input.GetAttribute("value");
            if (text != null && Properties(owner).TryGetValue(input.Name, out property))
                property.UpdateFromStorageText(text);
        }

        internal static void AddConfigRow(ReportTable table, string name, InteractiveProperty property)
        {
            ReportGroup row = table.CreateRow();
            row.SetValue("component", name);
            row.SetValue("setting", property.Name);
            row.SetValue("value", property.ToString());
        }
    }
}
