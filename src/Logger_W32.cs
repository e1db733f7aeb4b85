using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace LANNOTRA {
    #region Structure
    public struct FilePattern {
        public Int16 saveMode;            // Data save file mode.
        public Int16 saveInterval;        // Auto save file Sampling Interval.
        public Boolean ifDefaultName;     // True : use default name , False : user setting.
        public String fileName;           // File name to use.
        public StreamWriter useLog;       // StreamWriter pointer.
        public String fileStamp;          // The datetime string when Logger activated.
    };

    public struct LogPattern {
        public CIO      io;            // CIO object.
        /// <summary>
        /// Tick values are milliseconds from HiResTimer.Value.
        /// </summary>
        public long     preTicks;       // When this command's last send began.
        public long     nextCmdTicks;   // Record next delay time.
        public String   comparedStr;    // Back comparison string.
        public Int16    compareMode;    // Compare Method: 0 full, 1 length, 2 partial match, 3 none.
        public CmdDebug cmdPtn;         // Parameter of command Structure.
        public UInt32   sendLoopCnt;    // Send command count.
        public Int16    errType;        // Error type.
        public UInt32   timeoutCnt;     // Timeout count.
        public UInt32   errorCnt;       // Error count.
        public Boolean  finished;       // Check this IO is finished or not.
    };
    #endregion

    public class Logger_W32 : IPlugin {
        public void Execute(CIO io, bool ifOffline) {
            try {
                // Disposed also when the form throws while loading or showing.
                using (frm_Logger dlg = new frm_Logger()) {
                    dlg.ShowDialog();
                }
            } catch (Exception ex) {
                // The event name is the module ID with "Load Form Failed" appended directly, with
                // no separator, so a handler must match that exact concatenation.
                EventCenter.Raise(io.module.ID + "Load Form Failed", ex.Message);
            }
        }
    }
}
