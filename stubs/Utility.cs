// Stand-in for the maker's Utility library (module search, files, logs), which cannot be had here.
using System;
using System.Collections.Generic;
using System.IO;
using CommuIO;
using LANNOTRA;
using Stubs;

namespace Utility
{
    /// <summary>
    /// The port to search and the data formats to try.
    /// </summary>
    public class SearchComportOption
    {
        public short portNumber;
        public bool useN81 = true;
        public bool useN82;
        public bool useEven;
        public bool useOdd;
    }

    public class Utility
    {
        public static SearchComportOption sOption = new SearchComportOption();

        /// <summary>
        /// 0 a PC; 1 to 3 a controller with a backplane.
        /// </summary>
        public static int OSPlatform
        {
            get { return Modules.Read().Platform; }
        }

        public static string GetVersion()
        {
            return typeof(Utility).Assembly.GetName().Version.ToString();
        }

        /// <summary>
        /// Opens the port and gives it an empty interface in IOAPI.InterfaceContainer.
        /// </summary>
        public static void OpenCom(int port)
        {
            NewInterface(port);
            try
            {
                IOAPI.uart_Open((short)port, 115200, 8, 0, 1);
            }
            catch (IOException e)
            {
                EventCenter.Raise("Open COM" + port + " Failed", e.Message);
            }
        }

        public static void CloseCom(int port)
        {
            IOAPI.uart_Close((short)port);
        }

        public static void SearchComport()
        {
            Search(sOption.portNumber, false);
        }

        public static void SearchBackPlane()
        {
            NewInterface(sOption.portNumber);
            IOAPI.uart_Open(sOption.portNumber, 115200, 8, 0, 1);
            Search(sOption.portNumber, true);
        }

        static void NewInterface(int port)
        {
            IOAPI.InterfaceContainer.RemoveAll(c => c.portIndex == port);
            IOAPI.InterfaceContainer.Add(new ClientInterface(port));
        }

        /// <summary>
        /// Asks every address (or slot) for its name with DCON, at every chosen data format, baud rate
        /// and checksum setting; runs until done or until CloseCom closes the port.
        /// </summary>
        static void Search(short port, bool backPlane)
        {
            ClientInterface found = IOAPI.InterfaceContainer.Find(c => c.portIndex == port);
            int platform = OSPlatform;
            int first = backPlane && platform != 1 ? 1 : 0;
            int last = backPlane ? first + Platform.Platform.GetSlotCount() - 1 : 255;
            bool[] formats = { sOption.useN81, sOption.useN82, sOption.useEven, sOption.useOdd };
            short[] parities = { 0, 0, 2, 1 };
            for (int format = 0; format < formats.Length; format++)
            {
                if (!formats[format]) continue;
                for (int at = first; at <= last; at++)
                    for (int baud = 10; baud >= 3; baud--)
                        for (short checksum = 0; checksum <= 1; checksum++)
                        {
                            CIO io = new CIO();
                            io.usePort = port;
                            io.useBaudrate = baud;
                            io.useDataBit = 8;
                            io.useParity = parities[format];
                            io.useStopBit = (short)(format == 1 ? 2 : 1);
                            io.useChecksum = checksum;
                            io.useTimeout = 200;
                            io.slotLocate = (short)(backPlane ? at : -1);
                            io.netAddress = (short)(backPlane ? 0 : at);
                            EventCenter.RaiseSearching(io);
                            if (!IOAPI.IsOpen(port)) return;
                            if (backPlane) Platform.Platform.ChangeToSlot((byte)at);
                            IOAPI.uart_ChangeBaudrate(port, int.Parse(Var.BaudRateSelection[baud]));
                            IOAPI.uart_ChangeFormat(port, 8, (byte)io.useParity, (byte)io.useStopBit);
                            CmdDebug cmd = new CmdDebug("Get Module Name");
                            CmdParser.GetCmdByName(io, ref cmd);
                            string rec = string.Empty;
                            short byteCnt = 0, sendCnt = 0;
                            if (IOAPI.doDCONCmd(io, cmd, ref byteCnt, cmd.cmd, ref rec, ref sendCnt) != 0 || !rec.StartsWith("!"))
                                continue;
                            io.module.ID = rec.Substring(3);
                            io.module.searchedIDResult = rec;
                            found.Add(io);
                            EventCenter.RaiseFound(io);
                        }
            }
        }
    }

    public class FileUtil
    {
        /// <summary>
        /// The folder of the running program, ending in a separator.
        /// </summary>
        public static string GetAppPath()
        {
            string path = AppDomain.CurrentDomain.BaseDirectory;
            return path.EndsWith(Path.DirectorySeparatorChar.ToString()) ? path : path + Path.DirectorySeparatorChar;
        }

        public static void MKDir(string path)
        {
            Directory.CreateDirectory(path);
        }
    }

    /// <summary>
    /// A text file of lines, the first a header.
    /// </summary>
    public class Log
    {
        readonly string file;

        public Log(string path, string fileName)
        {
            file = path + fileName;
        }

        public void OpenOverwrite(string header)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            File.WriteAllLines(file, new string[] { header });
        }

        public void Overwrite(List<string> lines)
        {
            File.AppendAllLines(file, lines);
        }

        /// <summary>
        /// The lines from start, the header first; count lines, or all for -1; none for a file that
        /// is not there. The separator and flag are the caller's and change nothing here.
        /// </summary>
        public List<string> ReadAll(int count, char separator, int start, bool flag)
        {
            if (!File.Exists(file)) return new List<string>();
            List<string> lines = new List<string>(File.ReadAllLines(file));
            lines.RemoveRange(0, Math.Min(start, lines.Count));
            if (count >= 0 && count < lines.Count) lines.RemoveRange(count, lines.Count - count);
            return lines;
        }
    }

    public class Document
    {
        /// <summary>
        /// Writes Utility.sOption beside the binaries, one "name=value" a line.
        /// </summary>
        public static void SaveSearchOption()
        {
            SearchComportOption o = Utility.sOption;
            File.WriteAllLines(FileUtil.GetAppPath() + "search_option.txt", new string[] {
                "portNumber=" + o.portNumber, "useN81=" + o.useN81, "useN82=" + o.useN82,
                "useEven=" + o.useEven, "useOdd=" + o.useOdd });
        }
    }
}
