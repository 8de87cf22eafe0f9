// Stand-in for the handheld RFID reader: it speaks the reader's side of RTComm's protocol on
// standard input and output, and is meant to run behind a pseudo-terminal:
//   socat PTY,link=COM3,raw,echo=0 EXEC:"mono Reader.exe [options]"
// Options: --app ID VERSION (the application it starts with; default 2 4);
//   --tag FDXB PHONES UID (a transponder on it: 8, 16 and 4 bytes in hex);
//   --bad-phones, --bad-uid (its phone block or its UID can't be read);
//   --bad-slice N (the Nth slice of a firmware update fails and is not acknowledged).
// It tells what it did on standard error, a line a command.
using System;
using System.Collections.Generic;
using System.IO;

namespace Stubs.Reader
{
    static class Reader
    {
        static int appId = 2, appVersion = 4;
        static byte[] fdxb, phones, uid;
        static bool badPhones, badUid;
        static byte[] header;
        static int slices, badSlice;
        static Stream output;

        static int Main(string[] args)
        {
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--app")
                {
                    appId = int.Parse(args[++i]);
                    appVersion = int.Parse(args[++i]);
                }
                else if (args[i] == "--tag")
                {
                    fdxb = Hex(args[++i], 8);
                    phones = Hex(args[++i], 16);
                    uid = Hex(args[++i], 4);
                }
                else if (args[i] == "--bad-phones")
                    badPhones = true;
                else if (args[i] == "--bad-uid")
                    badUid = true;
                else if (args[i] == "--bad-slice")
                    badSlice = int.Parse(args[++i]);
                else
                {
                    Console.Error.WriteLine("unknown option: " + args[i]);
                    return 2;
                }
            }

            Stream input = Console.OpenStandardInput();
            output = Console.OpenStandardOutput();
            List<byte> frame = null;
            bool marker = false;
            int b;
            Console.Error.WriteLine("ready");
            while ((b = input.ReadByte()) != -1)
            {
                if (marker)
                {
                    marker = false;
                    if (b == 0x00)
                        frame = new List<byte>();
                    else if (b == 0x01 && frame != null)
                    {
                        Answer(frame.ToArray());
                        frame = null;
                    }
                    else if (b == 0xFE && frame != null)
                        frame.Add(0xFE);
                }
                else if (b == 0xFE)
                    marker = true;
                else if (frame != null)
                    frame.Add((byte)b);
            }
            return 0;
        }

        static byte[] Hex(string hex, int length)
        {
            byte[] bytes = new byte[length];
            for (int i = 0; i < length; i++)
                bytes[i] = Convert.ToByte(hex.Substring(2 * i, 2), 16);
            return bytes;
        }

        static void Send(params byte[][] blocks)
        {
            foreach (byte[] block in blocks)
                output.Write(block, 0, block.Length);
            output.Flush();
        }

        static void Answer(byte[] frame)
        {
            if (frame.Length == 0)
            {
                Console.Error.WriteLine("ping");
                Send(new byte[] { 0x80 });
            }
            else if (frame[0] == 0x04)
            {
                Console.Error.WriteLine("application " + appId + "/" + appVersion);
                Send(new byte[] { 0x84, (byte)appId, (byte)appVersion });
            }
            else if (frame[0] == 0x00 && frame.Length == 17)
            {
                header = new byte[16];
                Array.Copy(frame, 1, header, 0, 16);
                slices = 0;
                Console.Error.WriteLine("lock");
                Send(new byte[] { 129 });
            }
            else if (frame[0] == 0x01 && frame.Length == 81 && header != null)
            {
                slices++;
                Console.Error.WriteLine("slice " + slices + (slices == badSlice ? " failed" : ""));
                Send(new byte[] { (byte)(slices == badSlice ? 0x7E : 130) });
            }
            else if (frame[0] == 0x02 && header != null)
            {
                appId = header[0];
                appVersion = header[1];
                header = null;
                Console.Error.WriteLine("unlock after " + slices + " slices");
                Send(new byte[] { 131 });
            }
            else if (frame[0] == 0x03 && frame.Length == 2 && frame[1] == 0x00)
                Read();
            else if (frame[0] == 0x03 && frame.Length > 2 && frame[1] == 0x0C)
                Write(frame);
            else
                Console.Error.WriteLine("unknown command " + BitConverter.ToString(frame));
        }

        /// <summary>The status byte, then the blocks that it announces.</summary>
        static void Read()
        {
            if (fdxb == null)
            {
                Console.Error.WriteLine("read: no transponder");
                Send(new byte[] { 0x7E });
                return;
            }
            byte status = (byte)(0x10 | (badPhones ? 1 : 0) | (badUid ? 2 : 0));
            Console.Error.WriteLine("read: " + status.ToString("X2"));
            if (status == 0x10)
                Send(new byte[] { status }, fdxb, phones, uid);
            else if (status == 0x12)
                Send(new byte[] { status }, fdxb, uid);
            else
                Send(new byte[] { status }, fdxb);
        }

        /// <summary>0C, the phone selector (00 or 01 with 8 bytes, 02 with 16), 4 UID bytes and
        /// 8 FDX-B bytes: the phones are stored on the transponder.</summary>
        static void Write(byte[] frame)
        {
            int selector = frame[2];
            int length = (selector == 2) ? 16 : 8;
            if (selector > 2 || frame.Length != 3 + length + 4 + 8)
            {
                Console.Error.WriteLine("write: bad frame " + BitConverter.ToString(frame));
                return;
            }
            if (phones == null)
                phones = new byte[16];
            Array.Copy(frame, 3, phones, (selector == 1) ? 8 : 0, length);
            Console.Error.WriteLine("write: phone " + (selector == 2 ? "1+2" : (selector + 1).ToString()) + " " + BitConverter.ToString(frame, 3, length));
            Send(new byte[] { 0x80 });
        }
    }
}
