/*
 * Talks to the reader over a serial port using framed commands. getPorts finds candidate COM ports
 * through a WMI query, open binds one instance to a port at 9600 baud 8N1, and ping checks that
 * the device answers. Each frame starts with FE 00 and ends with FE 01, and any FE inside the
 * payload is doubled. The send methods swallow write errors, so the one-byte answers read back are
 * the only sign of success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Management;
using System.Text.RegularExpressions;
using System.IO.Ports;

namespace IxvoNor
{
    public enum Bus { USB, Bluetooth };

    public class PortInfo
    {
        public string caption;
        public string name;
        public Bus bus;
        public bool wired;
        public override string ToString()
        {
            return caption;
        }
    }

    public class AppInfo
    {
        public int id;
        public int version;
    }

    public class RTComm
    {
        private const int ANSWER_TIMEOUT_SHORT = 500;
        private const int ANSWER_TIMEOUT_LONG = 2500;

        static byte[] PROLOG = new byte[] { 0xFE, 0x00 };
        static byte[] EPILOG = new byte[] { 0xFE, 0x01 };

        private static byte[] CMD_LOCK = new byte[] { 0x00 };
        private static byte[] CMD_LOAD_SLICE = new byte[] { 0x01 };
        private static byte[] CMD_UNLOCK = new byte[] { 0x02 };

        private static byte[] CMD_SEND_BYTES = new byte[] { 0x03 };

        private SerialPort m_port;
        /// <summary>
        /// Cache of PortInfo keyed by COM number and shared by all instances; the same object is
        /// returned for a number on every call, with the caption and bus recorded the first time
        /// that number was seen.
        /// </summary>
        private static Hashtable m_ports = new Hashtable();

        public static PortInfo[] getPorts()
        {
            List<PortInfo> found = new List<PortInfo>();
            ManagementObjectCollection ms;

            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select Caption,PNPDeviceID From Win32_PnPEntity Where (Caption Like 'BT Port%') or (PNPDeviceID Like 'USB\\\\VID_10C4&PID_EA60%' or PNPDeviceID Like 'BTHENUM\\\\{00001101-0000-1000-8000-00805F9B34FB}%')"))
            {
                ms = searcher.Get();
            }

            foreach (ManagementBaseObject m in ms)
            {
                string caption = (string)m.GetPropertyValue("Caption");
                System.Console.WriteLine(caption);
                // Only entries whose caption contains "(COMn)" are kept; n becomes both the cache
                // key and the port name.
                Match mc = Regex.Match(caption, ".*\\(COM([0-9]+)\\).*", RegexOptions.IgnoreCase);
                if (mc.Success)
                {
                    string num = mc.Groups[1].Value;
                    int port = 0;
                    Int32.TryParse(num, out port);

                    string pnp = (string)m.GetPropertyValue("PNPDeviceID");
                    // Any device id not starting with "USB", including the ones matched only by a
                    // "BT Port" caption, is listed as Bluetooth.
                    if (pnp.StartsWith("USB"))
                    {
                        PortInfo p = (PortInfo)m_ports[port];
                        if (p == null)
                        {
                            p = new PortInfo();
                            p.caption = "COM" + num + " (USB)";
                            p.name = "COM" + num;
                            p.bus = Bus.USB;
                            m_ports[port] = p;
                        }
                        found.Add(p);
                    }
                    else
                    {
                        PortInfo p = (PortInfo)m_ports[port];
                        if (p == null)
                        {
                            p = new PortInfo();
                            p.caption = "COM" + num + " (Bluetooth)";
                            p.name = "COM" + num;
                            p.bus = Bus.Bluetooth;
                            m_ports[port] = p;
                        }
                        found.Add(p);
                    }
                }
            }

            ms.Dispose();
            return found.ToArray();
        }

        /// <summary>
        /// Doubling FE keeps the payload from forming a frame marker: 01 FE 02 goes out as 01 FE FE
        /// 02. The buffer is twice the length to cover the case where every byte is FE.
        /// </summary>
        private void send_escaped_bytes(byte[] bytes, int offset, int length)
        {
            byte[] escaped = new byte[2 * length];
            int i0 = 0;
            for (int i = 0; i < length; i++)
            {
                byte b = bytes[offset + i];
                escaped[i0++] = b;
                if (b == 0xFE)
                {
                    escaped[i0++] = 0xFE;
                }
            }
            m_port.Write(escaped, 0, i0);
        }

        public bool open(string pname)
        {
            // m_port is replaced even when Open fails, and any exception from opening is reported
            // only as false.
            m_port = new SerialPort(pname, 9600, Parity.None, 8, StopBits.One);
            try
            {
                m_port.Open();
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Sends an empty frame, just the two markers, and waits for 0x80; a timeout, a write error
        /// or any other byte counts as a failed try. Reads and writes time out after 500 ms during
        /// the tries. On success the read timeout becomes 2500 ms for later commands, while the
        /// write timeout stays at 500 ms. An ntries of 0 or less returns false at once.
        /// </summary>
        public bool ping(int ntries)
        {
            byte[] pcmd = new byte[] { 0xFE, 0x00, 0xFE, 0x01 };
            m_port.WriteTimeout = ANSWER_TIMEOUT_SHORT;
            m_port.ReadTimeout = ANSWER_TIMEOUT_SHORT;
            for (int i = 0; i < ntries; i++)
            {
                try
                {
                    m_port.Write(pcmd, 0, pcmd.Length);
                    int k = m_port.ReadByte();
                    if (k == 0x80)
                    {
                        m_port.ReadTimeout = ANSWER_TIMEOUT_LONG;
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }
            return false;
        }

        public AppInfo get_loaded_application()
        {
            // Command 0x04 needs no escaping, so the frame is written in one piece. The answer is
            // 0x84 followed by an id byte and a version byte; anything else, or a timeout, yields
            // null.
            byte[] c = new byte[] { 0xFE, 0x00, 0x04, 0xFE, 0x01 };
            try
            {
                m_port.Write(c, 0, c.Length);
                int k = m_port.ReadByte();
                if (k == 0x84)
                {
                    AppInfo app = new AppInfo();
                    app.id = m_port.ReadByte();
                    app.version = m_port.ReadByte();
                    return app;
                }
            }
            catch (Exception)
            {
            }
            return null;
        }

        /// <summary>
        /// Inserts command byte 0x03 ahead of the escaped payload; send_raw_command leaves it out,
        /// so there the payload's first byte is the command.
        /// </summary>
        public void send_command(byte[] command)
        {
            try
            {
                m_port.Write(PROLOG, 0, PROLOG.Length);
                m_port.Write(CMD_SEND_BYTES, 0, CMD_SEND_BYTES.Length);
                send_escaped_bytes(command, 0, command.Length);
                m_port.Write(EPILOG, 0, EPILOG.Length);
            }
            catch (Exception)
            {
            }
        }

        public void send_raw_command(byte[] command)
        {
            try
            {
                m_port.Write(PROLOG, 0, PROLOG.Length);
                send_escaped_bytes(command, 0, command.Length);
                m_port.Write(EPILOG, 0, EPILOG.Length);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unlike the send methods, these let port exceptions, such as a read timeout, reach the
        /// caller.
        /// </summary>
        public int ReadByte()
        {
            return m_port.ReadByte();
        }

        public int Read(byte[] buffer, int offset, int count)
        {
            return m_port.Read(buffer, offset, count);
        }

        /// <summary>
        /// Does nothing when open was never called or the port is already closed.
        /// </summary>
        public void close()
        {
            if ((m_port != null) && (m_port.IsOpen))
                m_port.Close();
        }
    }
}
