// Stand-in for the maker's CommuIO library (serial ports, DCON and Modbus), which cannot be had here.
// It talks to the module stand-in of Modules.cs in place of a serial line.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using LANNOTRA;
using Stubs;

namespace CommuIO
{
    /// <summary>
    /// The modules found on one port.
    /// </summary>
    public class ClientInterface : List<CIO>
    {
        public int portIndex;

        public ClientInterface(int port)
        {
            portIndex = port;
        }
    }

    public class IOAPI
    {
        public static List<ClientInterface> InterfaceContainer = new List<ClientInterface>();
        /// <summary>
        /// Each open port's line settings: baud rate, data bits, parity, stop bits.
        /// </summary>
        static Dictionary<short, int[]> ports = new Dictionary<short, int[]>();

        public static string GetVersion()
        {
            return typeof(IOAPI).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Opening an open port again takes the new settings.
        /// </summary>
        public static short uart_Open(short port, int baudrate, byte dataBit, byte parity, byte stopBit)
        {
            if (!Modules.Read().Holds(port)) throw new IOException("COM" + port + " does not exist.");
            ports[port] = new int[] { baudrate, dataBit, parity, stopBit };
            return 0;
        }

        public static void uart_Close(short port)
        {
            ports.Remove(port);
        }

        internal static bool IsOpen(short port)
        {
            return ports.ContainsKey(port);
        }

        public static void uart_ChangeBaudrate(short port, int baudrate)
        {
            if (IsOpen(port)) ports[port][0] = baudrate;
        }

        public static void uart_ChangeFormat(short port, byte dataBit, byte parity, byte stopBit)
        {
            if (IsOpen(port)) ports[port] = new int[] { ports[port][0], dataBit, parity, stopBit };
        }

        /// <summary>
        /// Two hex digits of the sum of the characters.
        /// </summary>
        internal static string DconChecksum(string text)
        {
            int sum = 0;
            foreach (char c in text) sum += c;
            return (sum & 0xFF).ToString("X2");
        }

        /// <summary>
        /// The text without its last two characters if they are its checksum, else null.
        /// </summary>
        internal static string StripChecksum(string text)
        {
            if (text.Length < 2 || DconChecksum(text.Substring(0, text.Length - 2)) != text.Substring(text.Length - 2))
                return null;
            return text.Substring(0, text.Length - 2);
        }

        /// <summary>
        /// Returns 0 with the reply in rec, 1 when the port is not open, 2 when the reply's
        /// checksum is wrong, 15 when no reply comes.
        /// </summary>
        public static short doDCONCmd(CIO io, CmdDebug cmd, ref short byteCnt, string command, ref string rec, ref short sendCnt)
        {
            if (!IsOpen(io.usePort)) return 1;
            if (io.useChecksum == 1) command += DconChecksum(command);
            sendCnt = (short)(command.Length + 1);
            string reply = Modules.Dcon(io.usePort, ports[io.usePort], command + "\r", io.useChecksum);
            if (reply == null) return 15;
            reply = reply.TrimEnd('\r');
            if (io.useChecksum == 1)
            {
                reply = StripChecksum(reply);
                if (reply == null) return 2;
            }
            byteCnt = (short)reply.Length;
            rec = reply;
            cmd.rec = reply;
            return 0;
        }

        /// <summary>
        /// Sends a Modbus RTU frame (protocol 1) or ASCII frame (protocol 3). The RTU reply goes
        /// into p with its length in byteCnt, the ASCII reply as text into cmd.rec. Codes as
        /// doDCONCmd; a frame whose check is wrong gets no reply.
        /// </summary>
        public static short doModbusCmd(CIO io, CmdDebug cmd, short len, byte[] data, ref short byteCnt, byte[] p, ref short sendCnt)
        {
            if (!IsOpen(io.usePort)) return 1;
            sendCnt = len;
            byte[] request, reply;
            if (io.useProtocol == 1)
            {
                if (len < 4 || Modbus.Crc(data, len - 2) != (data[len - 2] | data[len - 1] << 8)) return 15;
                request = new byte[len - 2];
                Array.Copy(data, request, request.Length);
                reply = Modules.Modbus(io.usePort, ports[io.usePort], request);
                if (reply == null) return 15;
                reply = Modbus.WithCrc(reply);
                Array.Copy(reply, p, reply.Length);
                byteCnt = (short)reply.Length;
                return 0;
            }
            string frame = Encoding.ASCII.GetString(data, 0, len);
            if (!frame.StartsWith(":") || !frame.EndsWith("\r\n")) return 15;
            request = Modbus.Hex(frame.Substring(1, frame.Length - 3));
            if (request.Length < 2 || Modbus.Lrc(request, request.Length - 1) != request[request.Length - 1]) return 15;
            Array.Resize(ref request, request.Length - 1);
            reply = Modules.Modbus(io.usePort, ports[io.usePort], request);
            if (reply == null) return 15;
            cmd.rec = Modbus.AsciiFrame(reply);
            byteCnt = (short)cmd.rec.Length;
            return 0;
        }
    }

    public class Modbus
    {
        /// <summary>
        /// Hex text of an RTU frame without its CRC, e.g. "010300000002"; the bytes with the CRC.
        /// </summary>
        public static byte[] ModbusStrToByte(string text)
        {
            return WithCrc(Hex(text));
        }

        /// <summary>
        /// The same hex text as an ASCII frame: ':', the text, its LRC, CR LF.
        /// </summary>
        public static byte[] ModbusASCIIToByte(string text)
        {
            return Encoding.ASCII.GetBytes(AsciiFrame(Hex(text)) + "\r\n");
        }

        public static string ModbusByteToStr(byte[] p, short byteCnt)
        {
            return BitConverter.ToString(p, 0, byteCnt).Replace("-", "");
        }

        /// <summary>
        /// The frame with its CRC, low byte first.
        /// </summary>
        internal static byte[] WithCrc(byte[] frame)
        {
            ushort crc = Crc(frame, frame.Length);
            byte[] framed = new byte[frame.Length + 2];
            frame.CopyTo(framed, 0);
            framed[frame.Length] = (byte)crc;
            framed[frame.Length + 1] = (byte)(crc >> 8);
            return framed;
        }

        /// <summary>
        /// ':', the frame in hex and its LRC, without CR LF.
        /// </summary>
        internal static string AsciiFrame(byte[] frame)
        {
            return ":" + ModbusByteToStr(frame, (short)frame.Length) + Lrc(frame, frame.Length).ToString("X2");
        }

        /// <summary>
        /// Throws FormatException for text that is not pairs of hex digits.
        /// </summary>
        internal static byte[] Hex(string text)
        {
            if (text.Length % 2 != 0) throw new FormatException("\"" + text + "\" is not hex bytes.");
            byte[] bytes = new byte[text.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
                bytes[i] = byte.Parse(text.Substring(2 * i, 2), NumberStyles.AllowHexSpecifier);
            return bytes;
        }

        internal static ushort Crc(byte[] data, int count)
        {
            int crc = 0xFFFF;
            for (int i = 0; i < count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1;
            }
            return (ushort)crc;
        }

        internal static byte Lrc(byte[] data, int count)
        {
            int sum = 0;
            for (int i = 0; i < count; i++) sum += data[i];
            return (byte)-sum;
        }
    }

    /// <summary>
    /// The DCON commands that every module of the stand-in answers.
    /// </summary>
    public class CmdParser
    {
        static readonly string[,] commands = { { "Get Module Name", "M" }, { "Read Configuration", "2" } };

        public static void LoadSupportCmdName(CIO io, List<string> names)
        {
            for (int i = 0; i < commands.GetLength(0); i++) names.Add(commands[i, 0]);
        }

        /// <summary>
        /// e.g. "Get Module Name" for address 1 gives "$01M".
        /// </summary>
        public static void GetCmdByName(CIO io, ref CmdDebug cmd)
        {
            for (int i = 0; i < commands.GetLength(0); i++)
                if (commands[i, 0] == cmd.cmdName) cmd.cmd = "$" + io.netAddress.ToString("X2") + commands[i, 1];
        }
    }

    /// <summary>
    /// Texts for the form; written for this project.
    /// </summary>
    public class Var
    {
        public static readonly Dictionary<int, string> ErrorCodeStr = new Dictionary<int, string>
        {
            { 1, "COM port not open" }, { 2, "Reply checksum error" }, { 15, "Timeout" }
        };
        public static readonly string[] parityS = { "N,8,1", "N,8,2", "E,8,1", "O,8,1" };
        public static readonly string[] BaudRateSelection = { "", "", "", "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" };
        public static readonly string[] checksumStr = { "Disable", "Enable" };
        public static readonly string communicationConfigInfo = "The communication settings do not fit; the logger stops.";
        public static readonly string communicationConfigError = "The communication settings are wrong.";
        public static readonly string possibleInitConfigInfo = "Check the communication settings before going on.";
    }

    /// <summary>
    /// Counts milliseconds.
    /// </summary>
    public class HiResTimer
    {
        readonly Stopwatch watch = Stopwatch.StartNew();

        public long Value
        {
            get { return watch.ElapsedMilliseconds; }
        }
    }
}
