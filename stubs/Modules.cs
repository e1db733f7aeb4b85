// Stand-in for the I/O modules on the serial lines and in the controller's backplane slots: they cannot
// be had here. modules.txt beside the binaries lists them; each reply is computed from the request
// and the module's settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using CommuIO;

namespace Stubs
{
    internal class Module
    {
        public short Port = -1;          // COM number, or -1 for a slot module.
        public int Slot = -1;
        public int Address;
        public int Baudrate;
        public string Format;            // e.g. "N81": parity N, O or E, data bits, stop bits.
        public int Checksum;
        public string Name;
    }

    internal class Modules
    {
        /// <summary>
        /// The slot that the backplane port talks to, chosen by Platform.ChangeToSlot.
        /// </summary>
        public static int Slot;
        public int Platform;
        public int SlotCount;
        public List<Module> List = new List<Module>();

        /// <summary>
        /// Read anew on each call, so that a change to the file counts at once.
        /// </summary>
        public static Modules Read()
        {
            Modules table = new Modules();
            foreach (string line in File.ReadAllLines(Utility.FileUtil.GetAppPath() + "modules.txt"))
            {
                string[] f = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 0 || f[0].StartsWith("#")) continue;
                if (f[0] == "platform") table.Platform = int.Parse(f[1]);
                else if (f[0] == "slots") table.SlotCount = int.Parse(f[1]);
                else
                {
                    Module m = new Module();
                    if (f[0].StartsWith("SLOT")) m.Slot = int.Parse(f[0].Substring(4));
                    else m.Port = short.Parse(f[0].Substring(3));
                    m.Address = int.Parse(f[1], NumberStyles.HexNumber);
                    m.Baudrate = int.Parse(f[2]);
                    m.Format = f[3];
                    m.Checksum = int.Parse(f[4]);
                    m.Name = f[5];
                    table.List.Add(m);
                }
            }
            return table;
        }

        /// <summary>
        /// COM0 on platform 1, COM1 on platforms 2 and 3, -1 on a PC.
        /// </summary>
        public short BackplanePort
        {
            get { return (short)(Platform == 1 ? 0 : Platform == 2 || Platform == 3 ? 1 : -1); }
        }

        public bool Holds(short port)
        {
            return port == BackplanePort || List.Exists(m => m.Port == port);
        }

        /// <summary>
        /// The module at this address that hears the port with its line settings (baud rate, data
        /// bits, parity, stop bits): on the backplane port the module in the chosen slot.
        /// </summary>
        Module Find(short port, int[] line, int address)
        {
            return List.Find(m => (port == BackplanePort ? m.Slot == Slot : m.Port == port)
                && m.Address == address && m.Baudrate == line[0]
                && m.Format == "NOE"[line[2]].ToString() + line[1] + line[3]);
        }

        /// <summary>
        /// A DCON command with its checksum (if any) and CR; the reply likewise, or null for none.
        /// </summary>
        public static string Dcon(short port, int[] line, string framed, int checksum)
        {
            string text = framed.TrimEnd('\r');
            if (checksum == 1) text = IOAPI.StripChecksum(text);
            int address;
            if (text == null || text.Length < 3 || "$#%@~".IndexOf(text[0]) < 0
                || !int.TryParse(text.Substring(1, 2), NumberStyles.HexNumber, null, out address))
                return null;
            Module m = Read().Find(port, line, address);
            if (m == null || m.Checksum != checksum) return null;
            string aa = address.ToString("X2");
            string reply = "?" + aa;
            if (text == "$" + aa + "M")
                reply = "!" + aa + m.Name;
            else if (text == "$" + aa + "2")
                reply = "!" + aa + "00" + Array.IndexOf(Var.BaudRateSelection, m.Baudrate.ToString()).ToString("X2")
                    + (checksum == 1 ? "40" : "00");
            if (checksum == 1) reply += IOAPI.DconChecksum(reply);
            return reply + "\r";
        }

        /// <summary>
        /// A Modbus request without its check (address, function, data); the reply likewise, or null.
        /// Registers hold their own addresses; functions other than 3 and 4 get exception 1.
        /// </summary>
        public static byte[] Modbus(short port, int[] line, byte[] request)
        {
            if (request.Length < 2 || Read().Find(port, line, request[0]) == null) return null;
            int start = request.Length == 6 ? request[2] << 8 | request[3] : 0;
            int count = request.Length == 6 ? request[4] << 8 | request[5] : 0;
            if (request[1] != 3 && request[1] != 4)
                return new byte[] { request[0], (byte)(request[1] | 0x80), 1 };
            if (count < 1 || count > 125)
                return new byte[] { request[0], (byte)(request[1] | 0x80), 3 };
            byte[] reply = new byte[3 + 2 * count];
            reply[0] = request[0];
            reply[1] = request[1];
            reply[2] = (byte)(2 * count);
            for (int i = 0; i < count; i++)
            {
                reply[3 + 2 * i] = (byte)((start + i) >> 8);
                reply[4 + 2 * i] = (byte)(start + i);
            }
            return reply;
        }
    }
}
