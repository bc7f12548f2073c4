using System;
using System.IO;
using System.Text;
using System.Xml;

using EVDANIA.IO;

namespace DrareNo.SETLINE2.Devices
{
    /// <summary>
    /// A device reached through Connection: its identity, its inputs, alarm relays and analog
    /// outputs (1-based arrays, index 0 unused, as many as the device family can have), its HMI and
    /// its own settings. The counts actually present come from the identity.
    /// Its configuration file holds, under a configuration element, a device element with the
    /// device's own settings, then identity, input id="n", alarm id="n", output id="n" and hmi
    /// elements, each holding one line per setting (see ZENRETIX_Component).
    /// </summary>
    public abstract class ZENRETIX_ModbusBasedDevice : InteractiveObject
    {
        /// <summary>
        /// Raised when alarm states change; OnAlarmsChanged raises it, possibly from a worker
        /// thread.
        /// </summary>
        public event EventHandler AlarmsChanged;

        /// <param name="connection">The link to the device; null for a device worked on offline.</param>
        /// <param name="remappingEntries">How many entries the Modbus remapping area holds.</param>
        protected ZENRETIX_ModbusBasedDevice(InteractiveStream connection, int maxAnalogInputs, int maxAlarms, int maxAnalogOutputs, int remappingEntries)
        {
            Connection = connection;
            AnalogInputs = new ZENRETIX_ScalableInput[maxAnalogInputs + 1];
            Alarms = new ZENRETIX_AlarmRelay[maxAlarms + 1];
            AnalogOutputs = new ZENRETIX_AnalogOutput[maxAnalogOutputs + 1];
            ModbusAddressProperty = new InteractiveDecimal(this, "ModbusAddress", false);
            ModbusBaudrateProperty = new InteractiveDecimal(this, "ModbusBaudrate", false);
            AutoAbortSimulationProperty = new InteractiveBoolean(this, "AutoAbortSimulation", false);
            ConfigurationAccessProperty = new InteractiveList(this, "ConfigurationAccess", false);
            ConfigurationAccessLevelProperty = new InteractiveList(this, "ConfigurationAccessLevel", false);
            ModbusRemappingProperty = new InteractiveTable(this, "ModbusRemapping", false);
            RemappingArea = new decimal[remappingEntries];
            DefaultRemappingValues = new decimal[remappingEntries];
            for (int i = 0; i < remappingEntries; i++)
                RemappingArea[i] = DefaultRemappingValues[i] = i;
            ModbusRemappingProperty.Update(RemappingArea, DefaultRemappingValues);
        }

        public InteractiveStream Connection { get; private set; }

        /// <summary>
        /// How the device is read and written; made by the device once its parts exist.
        /// </summary>
        public ZENRETIX_ModbusMapping Mapping { get; protected set; }

        /// <summary>
        /// The speeds of the devices' Modbus baud rate codes: code 3 is 9600 baud.
        /// </summary>
        public static readonly uint[] ModbusBaudrates = { 1200, 2400, 4800, 9600, 19200, 38400 };

        /// <summary>
        /// Gives the unit of that serial number ("AB1001": two letters and a number) its Modbus
        /// address and baud rate code, whatever its address is now: the serial-number request,
        /// broadcast to slave 0 with function 0x41 [00, 41, letters, number (high byte first),
        /// address, baud rate code, crc], which no unit answers. An adapter that has a speed of its
        /// own follows to the new one.
        /// </summary>
        public static void ConfigureModbusSlaveAndSpeed(InteractiveStream connection, byte baudrate, byte address, string serialNumber)
        {
            byte[] pdu = new byte[] { 0x41, (byte)serialNumber[0], (byte)serialNumber[1], 0, 0, address, baudrate };
            ModbusToolkit.UShortToBytes(ushort.Parse(serialNumber.Substring(2)), pdu, 3);
            byte[] frame = ZENRETIX_ModbusMapping.Frame(0, pdu);
            lock (connection)
                if (!connection.SendBytes(frame, 0, frame.Length))
                    throw new IOException("Modbus request not sent: " + connection.LastError);
            FTDI_FTD2XX adapter = connection as FTDI_FTD2XX;
            if (adapter != null && baudrate < ModbusBaudrates.Length)
                adapter.BaudRate = ModbusBaudrates[baudrate];
        }

        #region Components
        public ZENRETIX_Identification Identity { get; protected set; }

        public ZENRETIX_Hmi Hmi { get; protected set; }

        public ZENRETIX_ScalableInput[] AnalogInputs { get; private set; }

        public ZENRETIX_AlarmRelay[] Alarms { get; private set; }

        public ZENRETIX_AnalogOutput[] AnalogOutputs { get; private set; }

        public int MaxAnalogInputs
        {
            get { return AnalogInputs.Length - 1; }
        }

        public int MaxAlarms
        {
            get { return Alarms.Length - 1; }
        }

        public int MaxAnalogOutputs
        {
            get { return AnalogOutputs.Length - 1; }
        }

        public int AnalogInputsCount
        {
            get { return Identity == null ? 0 : Identity.AnalogInputsCount; }
        }

        public int AlarmsCount
        {
            get { return Identity == null ? 0 : (int)Identity.AlarmsCountProperty.Value; }
        }

        public int AnalogOutputsCount
        {
            get { return Identity == null ? 0 : (int)Identity.AnalogOutputsCountProperty.Value; }
        }

        /// <summary>
        /// Whether the device's model has a display and keys.
        /// </summary>
        public virtual bool HasHmi
        {
            get { return false; }
        }

        public string SerialNumber
        {
            get { return Identity == null ? null : Identity.SerialNumberProperty.Value; }
        }
        #endregion

        #region Device settings
        public InteractiveDecimal ModbusAddressProperty { get; private set; }

        /// <summary>
        /// The device's code of its Modbus speed.
        /// </summary>
        public InteractiveDecimal ModbusBaudrateProperty { get; private set; }
        public InteractiveBoolean AutoAbortSimulationProperty { get; private set; }
        public InteractiveList ConfigurationAccessProperty { get; private set; }
        public InteractiveList ConfigurationAccessLevelProperty { get; private set; }

        /// <summary>
        /// The remapping: entry RemappingArea[i] gives the byte Y[i].
        /// </summary>
        public InteractiveTable ModbusRemappingProperty { get; private set; }

        /// <summary>
        /// The entries of the remapping area, 0 to n-1.
        /// </summary>
        public decimal[] RemappingArea { get; private set; }

        /// <summary>
        /// The remapping values last read from the device (at first each entry maps to itself);
        /// the reader fills this array in place.
        /// </summary>
        public decimal[] DefaultRemappingValues { get; private set; }
        #endregion

        /// <summary>
        /// The panel that supervises the device; null for a device without one.
        /// </summary>
        public virtual ZENRETIX_SupervisionPanel CreateSupervisionPanel()
        {
            return null;
        }

        public void OnAlarmsChanged()
        {
            EventHandler handler = AlarmsChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// The input count changed: the calibers each input offers may have changed with it.
        /// Called while the device is still being built too, so parts not yet there are skipped.
        /// </summary>
        public void OnSwitchesChanged()
        {
            foreach (ZENRETIX_Input input in AnalogInputs)
                if (input != null)
                    input.CheckCaliber();
        }

        /// <summary>
        /// Sets the property from a number (a list takes it as its index, a boolean as non-zero):
        /// Write, so that it is sent, when the device has a connection; Update when it is worked on
        /// offline.
        /// </summary>
        internal void WriteOrUpdate(InteractiveProperty property, decimal value)
        {
            bool write = Connection != null;
            InteractiveList list = property as InteractiveList;
            InteractiveBoolean flag = property as InteractiveBoolean;
            if (list != null)
            {
                if (write) list.Write((int)value); else list.Update((int)value);
            }
            else if (flag != null)
            {
                if (write) flag.Write(value != 0); else flag.Update(value != 0);
            }
            else
            {
                InteractiveDecimal number = (InteractiveDecimal)property;
                if (write) number.Write(value); else number.Update(value);
            }
        }

        #region Configuration file and report
        /// <summary>
        /// Creates the report's configuration table (component, setting, value) and fills it with
        /// the device's settings and those of every part present.
        /// </summary>
        public void PrintConfiguration(AbstractReport report)
        {
            ReportTable table = report.CreateTable(ZENRETIX_Component.PRINT_CONFIG_TABLE_NAME, "Configuration");
            table.AddColumn("component", "Component");
            table.AddColumn("setting", "Setting");
            table.AddColumn("value", "Value");
            foreach (InteractiveProperty property in ZENRETIX_Component.Settings(this))
                ZENRETIX_Component.AddConfigRow(table, ProductDesignation, property);
            Identity.PrintTo(report);
            for (int i = 1; i <= Math.Min(AnalogInputsCount, MaxAnalogInputs); i++)
                AnalogInputs[i].PrintTo(report);
            for (int i = 1; i <= Math.Min(AlarmsCount, MaxAlarms); i++)
                Alarms[i].PrintTo(report);
            for (int i = 1; i <= Math.Min(AnalogOutputsCount, MaxAnalogOutputs); i++)
                AnalogOutputs[i].PrintTo(report);
            if (Hmi != null)
                Hmi.PrintTo(report);
        }

        /// <summary>
        /// Writes the configuration of the device and of all its parts to the file.
        /// </summary>
        public void SaveConfiguration(string path)
        {
            using (StreamWriter output = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                output.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
                output.WriteLine(string.Format("<configuration product=\"{0}\">", System.Security.SecurityElement.Escape(ProductDesignation)));
                output.WriteLine("<device>");
                ZENRETIX_Component.WriteSettings(output, this);
                output.WriteLine("</device>");
                Save(output, "identity", 0, Identity);
                for (int i = 1; i <= MaxAnalogInputs; i++)
                    Save(output, "input", i, AnalogInputs[i]);
                for (int i = 1; i <= MaxAlarms; i++)
                    Save(output, "alarm", i, Alarms[i]);
                for (int i = 1; i <= MaxAnalogOutputs; i++)
                    Save(output, "output", i, AnalogOutputs[i]);
                Save(output, "hmi", 0, Hmi);
                output.WriteLine("</configuration>");
            }
        }

        private static void Save(StreamWriter output, string element, int id, ZENRETIX_Component component)
        {
            if (component == null)
                return;
            output.WriteLine(id == 0 ? string.Format("<{0}>", element) : string.Format("<{0} id=\"{1}\">", element, id));
            component.SaveTo(output);
            output.WriteLine(string.Format("</{0}>", element));
        }

        /// <summary>
        /// Takes the settings of a file SaveConfiguration wrote, by Update: nothing is sent.
        /// </summary>
        public void LoadConfiguration(string path)
        {
            using (XmlReader input = XmlReader.Create(path))
            {
                input.MoveToContent();
                bool device = false;
                ZENRETIX_Component component = null;
                while (input.Read())
                {
                    if (input.NodeType != XmlNodeType.Element)
                        continue;
                    if (input.Depth == 1)
                    {
                        device = input.Name == "device";
                        component = Component(input.Name, input.GetAttribute("id"));
                    }
                    else if (input.Depth == 2 && device)
                        ZENRETIX_Component.ReadSetting(input, this);
                    else if (input.Depth == 2 && component != null)
                        component.LoadFrom(input);
                }
            }
        }

        private ZENRETIX_Component Component(string element, string id)
        {
            int i = id == null ? 0 : int.Parse(id);
            switch (element)
            {
                case "identity": return Identity;
                case "hmi": return Hmi;
                case "input": return i >= 1 && i <= MaxAnalogInputs ? AnalogInputs[i] : null;
                case "alarm": return i >= 1 && i <= MaxAlarms ? Alarms[i] : null;
                case "output": return i >= 1 && i <= MaxAnalogOutputs ? AnalogOutputs[i] : null;
                default: return null;
            }
        }
        #endregion
    }
}
