// Stand-in for the host program's types that the plug-in uses: the host cannot be had here.
using System;

namespace LANNOTRA
{
    /// <summary>
    /// What the host calls on a plug-in.
    /// </summary>
    public interface IPlugin
    {
        void Execute(CIO io, bool ifOffline);
    }

    /// <summary>
    /// An I/O module as found by a search.
    /// </summary>
    public class ModuleInfo
    {
        public string ID;
        /// <summary>A slot module reached by its network address; the module table has none.</summary>
        public bool ru87K;
        public string searchedIDResult;
    }

    /// <summary>
    /// One module on a port: how to reach it and how to talk to it.
    /// </summary>
    public class CIO
    {
        public short usePort;
        public int useBaudrate;          // Baud code: 3 to 10 give 1200 to 115200.
        public short useDataBit;
        public short useParity;          // 0 none, 1 odd, 2 even.
        public short useStopBit;
        public short useChecksum;
        public short useProtocol;        // 0 DCON, 1 Modbus RTU, 3 Modbus ASCII.
        public short slotLocate;         // -1 when the module is reached by its address.
        public short netAddress;
        public short useTimeout;
        public ModuleInfo module = new ModuleInfo();
    }

    /// <summary>
    /// One command: its name, the text sent and the reply.
    /// </summary>
    public class CmdDebug
    {
        public string cmdName;
        public string cmd;
        public string originalCmd;
        public string rec;

        public CmdDebug(string name)
        {
            cmdName = name;
        }
    }

    /// <summary>
    /// The host's events, shared by every form that subscribes.
    /// </summary>
    public class EventCenter
    {
        public delegate void ConfigEventHandler(int grade, string title, string message);
        public delegate void ExceptionHandler(string exceptionSource, string msg);
        public delegate void SearchingProgressHandler(CIO io);
        public delegate void IOFoundEventHandler(CIO io);

#pragma warning disable 67 // Raised by the host's configuration, which this stand-in does not have.
        public static event ConfigEventHandler doConfigEvent;
#pragma warning restore 67
        public static event ExceptionHandler ExceptionEvent;
        public static event SearchingProgressHandler SearchingEvent;
        public static event IOFoundEventHandler FindIOEvent;

        public static void Raise(string name, string message)
        {
            ExceptionHandler handler = ExceptionEvent;
            if (handler != null) handler(name, message);
        }

        internal static void RaiseSearching(CIO io)
        {
            SearchingProgressHandler handler = SearchingEvent;
            if (handler != null) handler(io);
        }

        internal static void RaiseFound(CIO io)
        {
            IOFoundEventHandler handler = FindIOEvent;
            if (handler != null) handler(io);
        }
    }
}
