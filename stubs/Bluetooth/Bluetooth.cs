// Stand-in for the Bluetooth stack (the 32feet.NET 3.5 API that MainForm calls), which has no
// package here. It works over a table of nearby devices: the file named by the environment
// variable BLUETOOTH_DEVICES, one device a line, with tab-separated fields: address, name, PIN,
// paired (yes/no), serial-port service (on/off). No variable or no file: no radio. Pairing,
// renaming and turning a service on are written back to the file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using InTheHand.Net;
using InTheHand.Net.Bluetooth;
using InTheHand.Net.Sockets;

namespace InTheHand.Net
{
    public sealed class BluetoothAddress
    {
        private readonly string address;

        internal BluetoothAddress(string address)
        {
            this.address = address;
        }

        /// <summary>
        /// Gives the address text exactly as stored in the table, whereas the library prints the
        /// 48-bit address as twelve hex digits.
        /// </summary>
        public override string ToString()
        {
            return address;
        }
    }

    internal static class DeviceTable
    {
        internal const int ADDRESS = 0, NAME = 1, PIN = 2, PAIRED = 3, SERIAL = 4;

        internal static string Path
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("BLUETOOTH_DEVICES");
                return (!string.IsNullOrEmpty(path) && File.Exists(path)) ? path : null;
            }
        }

        internal static List<string[]> Load()
        {
            List<string[]> rows = new List<string[]>();
            if (Path == null)
                return rows;
            foreach (string line in File.ReadAllLines(Path))
            {
                string[] fields = line.Split('\t');
                if (fields.Length >= 5)
                    rows.Add(fields);
            }
            return rows;
        }

        internal static string[] Find(BluetoothAddress address)
        {
            foreach (string[] row in Load())
            {
                if (row[ADDRESS] == address.ToString())
                    return row;
            }
            return null;
        }

        internal static void Set(BluetoothAddress address, int field, string value)
        {
            List<string[]> rows = Load();
            List<string> lines = new List<string>();
            foreach (string[] row in rows)
            {
                if (row[ADDRESS] == address.ToString())
                    row[field] = value;
                lines.Add(string.Join("\t", row));
            }
            File.WriteAllLines(Path, lines.ToArray());
        }
    }
}

namespace InTheHand.Net.Bluetooth
{
    public class BluetoothRadio
    {
        private BluetoothRadio()
        {
        }

        public static BluetoothRadio PrimaryRadio
        {
            get { return DeviceTable.Path == null ? null : new BluetoothRadio(); }
        }
    }

    public static class BluetoothService
    {
        public static readonly Guid SerialPort = new Guid("00001101-0000-1000-8000-00805F9B34FB");
    }

    public static class BluetoothSecurity
    {
        /// <summary>Pairs when the PIN is the device's own, and records it as paired.</summary>
        public static bool PairRequest(BluetoothAddress device, string pin)
        {
            string[] row = DeviceTable.Find(device);
            if (row == null || row[DeviceTable.PIN] != pin)
                return false;
            DeviceTable.Set(device, DeviceTable.PAIRED, "yes");
            return true;
        }
    }
}

namespace InTheHand.Net.Sockets
{
    public class BluetoothDeviceInfo
    {
        private readonly BluetoothAddress address;

        internal BluetoothDeviceInfo(string[] row)
        {
            address = new BluetoothAddress(row[DeviceTable.ADDRESS]);
            DeviceName = row[DeviceTable.NAME];
            Authenticated = row[DeviceTable.PAIRED] == "yes";
        }

        public BluetoothAddress DeviceAddress
        {
            get { return address; }
        }

        public string DeviceName { get; set; }

        public bool Authenticated { get; private set; }

        /// <summary>Stores the name given to DeviceName.</summary>
        public void Update()
        {
            DeviceTable.Set(address, DeviceTable.NAME, DeviceName);
        }

        public void SetServiceState(Guid service, bool state, bool throwOnError)
        {
            // Only the serial-port service is recorded here; any other is ignored, or refused with
            // ArgumentException when throwOnError is set, whereas the library passes every service
            // to the Bluetooth stack.
            if (service == BluetoothService.SerialPort)
                DeviceTable.Set(address, DeviceTable.SERIAL, state ? "on" : "off");
            else if (throwOnError)
                throw new ArgumentException("Unknown service", "service");
        }

        public override string ToString()
        {
            return DeviceName + " (" + address + ")" + (Authenticated ? " *" : "");
        }
    }
}

namespace InTheHand.Windows.Forms
{
    /// <summary>Lists the table's devices, with OK and Cancel.</summary>
    public class SelectBluetoothDeviceDialog : Form
    {
        private readonly ListBox devices = new ListBox();

        /// <summary>
        /// A plain Form listing the table's rows, whereas the library's dialog is a CommonDialog
        /// that shows the system's device picker.
        /// </summary>
        public SelectBluetoothDeviceDialog()
        {
            Text = "Select Bluetooth Device";
            ClientSize = new System.Drawing.Size(320, 240);
            StartPosition = FormStartPosition.CenterParent;
            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            devices.Dock = DockStyle.Fill;
            foreach (string[] row in DeviceTable.Load())
                devices.Items.Add(new BluetoothDeviceInfo(row));
            if (devices.Items.Count > 0)
                devices.SelectedIndex = 0;
            Controls.Add(devices);
            Controls.Add(cancel);
            Controls.Add(ok);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public BluetoothDeviceInfo SelectedDevice
        {
            get { return (BluetoothDeviceInfo)devices.SelectedItem; }
        }
    }
}
