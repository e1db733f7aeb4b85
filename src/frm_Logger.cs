/*
 * Lets a user build a list of serial commands for I/O modules (DCON, Modbus RTU or Modbus ASCII),
 * run them in a repeating loop, check each reply against expected data, and record the results on
 * screen and in CSV log files. On the edit tab, a module search or the client interface container
 * fills lstID and portIOList in step; picking a module or a saved command fills the editing
 * controls, and Add, Modify and Remove change loggerList, which Save and Load write to and read
 * from a CSV command file. Start opens the ports of the commands in loggerList and calls
 * runMonitor, which loops on the UI thread and pumps events between passes so Stop, Pause and
 * closing can act through runFlag and ckPause. The log writer, its file stamp and roll-over
 * settings live in fPattern, and fileClosed tells whether a writer is open. Many lookups depend on
 * combo box item order matching the index arrays baud, timeoutArr and spanArr.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Threading;

using CommuIO;
using Utility;
using Platform;

namespace LANNOTRA
{
    public class frm_Logger : Form
    {
        /// <summary>
        /// The command set being edited and run. Index i here matches lstCmd item i and, during a
        /// run, LV row i. It is static, so every instance of the form shares it, and the
        /// constructor replaces it with an empty list.
        /// </summary>
        private static List<LogPattern> loggerList;
        /// <summary>
        /// Modules of the currently loaded client port. LoadClientIO fills it together with lstID,
        /// so list box index i picks portIOList[i].
        /// </summary>
        private static List<CIO> portIOList;
        /// <summary>
        /// Port number that stands for the backplane (slot I/O) rather than a serial network.
        /// cboClientPort_SelectedIndexChanged sets it to 0 on platform 1 and to 1 on platforms 2
        /// and 3, and Add and Modify compare the chosen port with it.
        /// </summary>
        private static short backPlanePort = 0;
        /// <summary>
        /// Counts completed passes over the command list while not paused; it is reset to 0 at each
        /// Start.
        /// </summary>
        private static uint totalLoopCnt = 0;
        /// <summary>
        /// Keeps runMonitor looping. It is cleared by Stop, by closing the form, by a grade 2
        /// config event, or by a command that cannot be converted to Modbus bytes.
        /// </summary>
        private static bool runFlag = false;
        /// <summary>
        /// Set at the end of Load; before that, the exception and config event handlers show
        /// nothing.
        /// </summary>
        private static bool activated = false;
        /// <summary>
        /// Name, without extension, of the command CSV that Modify saves to, with configPath below
        /// holding its folder. Save and Load replace both. By default Modify writes cmd_config.csv
        /// inside the app's cmd_config folder.
        /// </summary>
        private static string configFile = "cmd_config";
        private static string configPath = FileUtil.GetAppPath() + "cmd_config\\";
        /// <summary>
        /// Maps a baud code to a rate: codes 3 to 10 give 1200 to 115200, and codes 0 to 2 give 0.
        /// cboBaudrate lists rates from 115200 down, so code = 10 - index. For example "9600" at
        /// index 4 is code 6, and baud[6] is 9600.
        /// </summary>
        private static int[] baud = new int[] { 0, 0, 0, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200 };
        /// <summary>
        /// Timeouts in ms, in the same order as cboTimeout's items, so a combo index selects the
        /// value directly.
        /// </summary>
        private static int[] timeoutArr = new int[] { 100, 200, 300, 500, 1000, 1500, 3000, 6000};
        /// <summary>
        /// Delays in ms between commands, in cboSpan's item order, where -1 means send once. The
        /// first seven entries equal timeoutArr's, which lets Add and Modify compare the two combo
        /// indexes directly.
        /// </summary>
        private static int[] spanArr = new int[] {100,200,300,500, 1000, 1500, 3000,
                                                10000, 30000, 60000, 300000, 600000, -1};
        /// <summary>
        /// Name and version of the executing assembly, filled by LoadVer for the About tab.
        /// </summary>
        public string assemName = string.Empty;
        public string assemVer = string.Empty;
        /// <summary>
        /// Client port number that btnSearch_Click parses from cboClientPort.
        /// </summary>
        short port;
        /// <summary>
        /// True while no log writer is open. runMonitor clears it when it opens the log, and
        /// CloseLog sets it again.
        /// </summary>
        bool fileClosed = true;
        /// <summary>
        /// While true, the search event handlers show progress and found modules. StopSearch and
        /// picking a module in lstID clear it.
        /// </summary>
        bool searchFlag = false;
        /// <summary>
        /// Collects modules reported by the search event handler; StartSearch empties it for some
        /// platform and port combinations.
        /// </summary>
        ArrayList IOList = new ArrayList();
        /// <summary>
        /// Log settings captured by SaveFileMode at Start, plus the open writer and the stamp of
        /// the current file.
        /// </summary>
        FilePattern fPattern = new FilePattern();
        /// <summary>
        /// Folder of the CSV log files. runMonitor writes there, and btnView reads the file chosen
        /// in cboReportList from it.
        /// </summary>
        string reportPath = FileUtil.GetAppPath() + "log_report\\";
        /// <summary>
        /// Subscribes to the four EventCenter events before building the controls. FormClosing
        /// removes the same handlers, which works because delegates with the same target and method
        /// compare equal.
        /// </summary>
        public frm_Logger()
        {
            loggerList = new List<LogPattern>();
            portIOList = new List<CIO>();
            //初始化 event
            EventCenter.doConfigEvent += new EventCenter.ConfigEventHandler(OnConfigEvent);
            EventCenter.ExceptionEvent += new EventCenter.ExceptionHandler(OnExceptionMessage);
            EventCenter.SearchingEvent += new EventCenter.SearchingProgressHandler(OnSearchChangeEvent);
            EventCenter.FindIOEvent += new EventCenter.IOFoundEventHandler(OnSearchEvent);
            InitializeComponent();
        }

        /// <summary>
        /// Captures the log options and opens the port of each command with that command's own baud
        /// and format. If every open succeeds, it resets the counters, clears the result view,
        /// locks the options and enters runMonitor, which does not return until the run stops. With
        /// an empty command list no port is opened, and the loop just pumps events until Stop.
        /// </summary>
        private void btnStart_Click(object sender, EventArgs e)
        {
            short rt = 0;
            bool erFlag = false;

            SaveFileMode();//儲存 Log模式
            if (loggerList.Count > 0)
            {
                foreach (LogPattern t in loggerList)
                {
                    try
                    {
                        rt = IOAPI.uart_Open(t.io.usePort, baud[t.io.useBaudrate], (byte)t.io.useDataBit,
                                              (byte)t.io.useParity, (byte)t.io.useStopBit);
                        sbar.Text = "Open COM Port " + t.io.usePort + " OK";
                    }
                    catch (IOException ioe)
                    {
                        MessageBox.Show("Open COM Port error code =" + rt + " ;" + ioe.Message, "Error");
                        erFlag = true;
                    }
                }
                // Any failed open aborts the start: after closing the ports below, the method
                // returns with runFlag unchanged and the options still editable.
                if (erFlag)
                {
                    //表示開啟連接埠時，有發生錯誤，需要關閉其它正常開啟的連接埠

                    foreach (LogPattern t in loggerList)
                    {
                        //連接埠開啟失敗時，將關閉已開啟的連接埠
                        IOAPI.uart_Close(t.io.usePort);
                        sbar.Text = "Open COM Port " + t.io.usePort + " Failed and Closed";
                    }
                    return;
                }
            }
            //重設迴圈次數
            totalLoopCnt = 0;

            // runMonitor runs on the UI thread. The form stays usable only through its
            // Application.DoEvents calls, which is where a Stop click sets runFlag back to false.
            runFlag =true ;
            LV.Items.Clear();
            ChangeEnableOption(0);//執行時禁止修改選項
            //執行命令交談迴圈
            runMonitor();
        }

        //command test mode, mode : 0 => disable(start)
        //                         others => enable(stop)
        private void ChangeEnableOption(int mode)
        {
            // The option controls are locked during a run because fPattern was taken from them at
            // Start and is not read again. Start and Stop are toggled so that only one of them is
            // active.
            if (mode == 0) //disable
            {
                ckFileName.Enabled = false;
                cboFileMode.Enabled = false;
                cboFileInterval.Enabled = false;
                txtFileName.Enabled = false;
                btnStart.Enabled = false;
                btnStop.Enabled = true;
            }
            else //enable
            {
                ckFileName.Enabled = true;
                cboFileMode.Enabled = true;
                cboFileInterval.Enabled = true;
                txtFileName.Enabled = true;
                btnStart.Enabled = true;
                btnStop.Enabled = false;
            }
        }
        //Save File Mode and File Interval
        void SaveFileMode()
        {
            // A fresh FilePattern at each Start drops the previous run's writer and stamp;
            // runMonitor opens a new writer if logging is on.
            fPattern = new FilePattern();
            fPattern.saveMode = (short)cboFileMode.SelectedIndex;
            // Turns the interval choice into hours between new files: indexes 0 to 5 give 1, 6,
            // 12, 24, 48 and 72, and index 6 ("Endless") gives -1, which runMonitor treats as
            // never rolling. Any other index leaves the value as the fresh FilePattern set it.
            switch (cboFileInterval.SelectedIndex)
            {
                case 0:
                    fPattern.saveInterval = 1;
                    break;
                case 1:
                    fPattern.saveInterval = 6;
                    break;
                case 2:
                    fPattern.saveInterval = 12;
                    break;
                case 3:
                    fPattern.saveInterval = 24;
                    break;
                case 4:
                    fPattern.saveInterval = 48;
                    break;
                case 5:
                    fPattern.saveInterval = 72;
                    break;
                case 6:
                    fPattern.saveInterval = -1;
                    break;
            }
            fPattern.ifDefaultName = ckFileName.Checked;
            // With the default name the file name is "Logger" whatever the text box shows.
            // runMonitor appends the stamp directly with no separator, giving names such as
            // "Logger3_9_14.csv".
            if (ckFileName.Checked)
            {
                fPattern.fileName = "Logger";
            }
            else
            {
                fPattern.fileName = txtFileName.Text;
            }
        }

        //Execute the command transaction Engine
        private void runMonitor()
        {
            // startTicks marks the start of a command's time slot, and timeSpan is the slot length
            // in ms taken from the command's span.
            long startTicks = 0;
            long timeSpan = 0;
            short rt = 0;

            // The DCON and Modbus calls fill byteCnt and sendCnt by reference; rec carries the
            // reply text that is shown and compared.
            short byteCnt = 0;
            short sendCnt = 0;
            bool Success;
            string rec = string.Empty;
            
            // Twelve columns. Each row built below adds the same twelve fields in this order, each
            // followed by a comma, and btnView reads them back by position.
            string strHeader = "Time,Command Index,COM,Command,Response Data,Compared Data,Response Time,Compare Mode,Result,Send Count,Compared Error Count,Timeout Count";

            // The stamp at Start names the first log file: month 3, day 9 and hour 14 give
            // "3_9_14.csv".
            fPattern.fileStamp = DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + ".csv";
            // The last hour stamp seen, and how often it has changed since Start.
            string hourStamp = fPattern.fileStamp;
            int hourChanges = 0;

            string path;
            // Index of the report list entry most recently added in this run; starting at -1 makes
            // the first added name index 0.
            int reportCnt = -1;
            //若回報檔名改變，則在report cobobox中加入新檔名項目

            if (ckLogToFile.Checked)
            {
                // The file is opened only if logging is ticked at Start.
                path = reportPath + fPattern.fileName + fPattern.fileStamp;
                //fPattern.saveMode == 0 : overwrite to a new file. 
                if (fPattern.saveMode == 0)
                {
                    fPattern.useLog = new StreamWriter(path, false, Encoding.Default);
                }
                else
                {
                    // Append mode still writes the header, so an appended file gets one header
                    // line per run.
                    fPattern.useLog = new StreamWriter(path, true, Encoding.Default);
                }
                fPattern.useLog.WriteLine(strHeader);
                fileClosed = false;
            }

            // The code treats differences of timer.Value as milliseconds, both for the response
            // time and when comparing against the span values.
            HiResTimer timer = new HiResTimer();
            //初始化 diagnostic
            for (int i = 0; i < loggerList.Count; i++)
            {
                // Counters restart at zero on every Start. Because sendLoopCnt becomes 0, each
                // command, including send-once ones, is sent again in the first pass.
                LogPattern logger = loggerList[i];
                logger.errorCnt = 0;
                logger.sendLoopCnt = 0;
                logger.timeoutCnt = 0;
                loggerList[i] = logger;
            }

            // One iteration is one pass over all commands. This loop pumps events only once per
            // pass, so a Stop click takes effect after the current pass, including every command's
            // wait, has finished.
            while (runFlag)
            {
                // While paused the loop keeps spinning and only pumps events; the counters and the
                // log stay as they are.
                if (ckPause.Checked == false)
                {
                    for (int i = 0; i < loggerList.Count; i++)
                    {
                        rt = 0;
                        // The stamp is month_day_hour with no zero padding. It changes at the top
                        // of each hour, and the file-change step below then rolls the log to a new
                        // file at every saveInterval-th change, and never for Endless.
                        string logFileStamp = DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + ".csv";
                        string logTime = DateTime.Now.Month.ToString() + "_" + DateTime.Now.Day.ToString() + "_" + DateTime.Now.Hour.ToString() + 
                                           ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString() + ":" + DateTime.Now.Millisecond.ToString();
                        string logToFileStr = string.Empty;
                        string[] arrStr = new string[6];
                        LogPattern logger = loggerList[i];
                        
                        logToFileStr += logTime + ",";
                        logToFileStr += i.ToString() + ",";
                        // Both marks are taken before the send: startTicks begins the command's
                        // slot, and preTicks is the base of the response time.
                        startTicks = timer.Value;
                        logger.preTicks = timer.Value;
                        // A command with span -1 ("Send only one time") stays finished once sent.
                        logger.finished = logger.nextCmdTicks < 0 && logger.sendLoopCnt > 0;
                        // Each command gets one slot of nextCmdTicks ms, measured from startTicks.
                        timeSpan = logger.nextCmdTicks;


                        // The body sends at most once, because finished is set after the send;
                        // later iterations only busy-wait until the slot has run out. For example,
                        // a span of 1000 ms and a reply after 120 ms leave about 880 ms of waiting
                        // before the next command. A span of -1 ends the loop after one iteration.
                        do
                        {
                            // Baud rate and format are applied again before each send, so commands
                            // on the same port may use different settings.
                            if (!logger.finished)
                            {
                                //Change new baudrate into port.
                                IOAPI.uart_ChangeBaudrate(logger.io.usePort, baud[logger.io.useBaudrate]);

                                //1. 顯示欲傳送的命令,
                                arrStr[0] = "COM" + logger.io.usePort;
                                // logToFileStr gathers the CSV row for this send in header order,
                                // and arrStr holds the same values for the list view row.
                                logToFileStr += arrStr[0] + ",";

                                //1.1 Change new format into port.
                                IOAPI.uart_ChangeFormat(logger.io.usePort, (byte)logger.io.useDataBit,
                                                    (byte)logger.io.useParity, (byte)logger.io.useStopBit);

                                arrStr[1] = logger.cmdPtn.cmd;
                                logToFileStr += arrStr[1] + ",";

                                //2. 傳送命令,並等待回應(DCON/Modbus)
                                arrStr[3] = logger.comparedStr; //display compared str
                                // errType 0 means success, 1 a compare mismatch and 2 a timeout;
                                // it decides what the error-only log keeps.
                                logger.errType = 0;
                                
                                //SDIO 中工作
                                if (logger.io.slotLocate >= 0)
                                {
                                    //系統槽位需要改變到適當Slot
                                    Platform.Platform.ChangeToSlot((byte)logger.io.slotLocate);
                                }
                                //2.1 DCON
                                if (logger.io.useProtocol == 0)
                                {
                                    // The DCON call fills rec, byteCnt and sendCnt by reference.
                                    rt = IOAPI.doDCONCmd(logger.io, logger.cmdPtn, ref byteCnt, logger.cmdPtn.originalCmd, ref rec, ref sendCnt);
                                }
                                else
                                {
                                    // Protocol 1 text is converted with ModbusStrToByte. Any other
                                    // non-DCON code, which Add stores as 3 for Modbus ASCII, goes
                                    // through ModbusASCIIToByte.
                                    byte[] modbusData;
                                    try
                                    {
                                        if (logger.io.useProtocol == 1)
                                            modbusData = Modbus.ModbusStrToByte(logger.cmdPtn.originalCmd);
                                        else
                                        {
                                            modbusData = Modbus.ModbusASCIIToByte(logger.cmdPtn.originalCmd);
                                        }
                                    }
                                    catch (Exception e)
                                    {
                                        EventCenter.Raise("Command String Format Error", e.Message);
                                        // A command that cannot be converted to Modbus bytes ends
                                        // the whole run loop here, closing its port and, as the
                                        // end of the loop does, the log.
                                        IOAPI.uart_Close(logger.io.usePort);
                                        CloseLog();
                                        runFlag = false;
                                        return;
                                    }
                                    // Reply buffer; doModbusCmd reports through byteCnt how many
                                    // bytes it filled.
                                    byte[] p = new byte[1024];

                                    rt = IOAPI.doModbusCmd(logger.io, logger.cmdPtn, (short)modbusData.Length,
                                                       modbusData, ref byteCnt, p, ref sendCnt);

                                    // After the call, the shown command text is set back to the
                                    // text as entered.
                                    logger.cmdPtn.cmd = logger.cmdPtn.originalCmd;

                                    // Result codes other than 0 and 13 put the error text for that
                                    // code in place of a reply; code 13 is handled like success.
                                    if (rt != 0 && rt != 13)
                                    {
                                        logger.cmdPtn.rec = Var.ErrorCodeStr[rt];

                                    }
                                    else
                                    {
                                        if (logger.io.useProtocol == 1)
                                        {
                                            // For RTU the reply bytes are turned into text; for
                                            // the other codes in this branch, cmdPtn.rec is left
                                            // as it was.
                                            logger.cmdPtn.rec = Modbus.ModbusByteToStr(p, byteCnt);
                                        }
                                        else
                                        {
                                            //do nothing.
                                        }
                                    }
                                    rec = logger.cmdPtn.rec;//Display Response

                                }
                                // sendLoopCnt counts sends in this run, and below it also decides
                                // whether the list view row is created or updated.
                                logger.sendLoopCnt++;
                                logger.finished = true;
                                //若不為 Timeout
                                if (rt != 15)
                                {
                                    // Reached for every result except 15, which is handled as a
                                    // timeout. Error texts from the Modbus path are compared just
                                    // like replies.
                                    arrStr[2] = rec;
                                    logToFileStr += arrStr[2] + ",";
                                    logToFileStr += arrStr[3] + ",";
                                    //Compare the data
                                    if (logger.compareMode == 0)//Full match
                                    {
                                        // Full match is exact, case-sensitive string equality.
                                        if (rec == logger.comparedStr)
                                        {
                                            Success = true;
                                        }
                                        else
                                        {
                                            logger.errType = 1;
                                            logger.errorCnt++;
                                            Success = false;
                                        }
                                    }
                                    else if (logger.compareMode == 1)//length match
                                    {
                                        // comparedStr must hold a decimal integer here. Anything
                                        // else, including the hint text
                                        // cboCmpMode_SelectedIndexChanged puts into the box, is a
                                        // mismatch. Example: an expected "7" passes any
                                        // 7-character reply.
                                        if (int.TryParse(logger.comparedStr, out int length) && rec.Length == length)
                                        {
                                            Success = true;
                                        }
                                        else
                                        {
                                            logger.errType = 1;
                                            logger.errorCnt++;
                                            Success = false;
                                        }
                                    }
                                    else if (logger.compareMode == 2)//partial match
                                    {
                                        // Partial match succeeds when comparedStr occurs anywhere
                                        // in the reply; an empty comparedStr matches every reply.
                                        if (rec.IndexOf(logger.comparedStr) >= 0)
                                        {
                                            Success = true;
                                        }
                                        else
                                        {
                                            logger.errType = 1;
                                            logger.errorCnt++;
                                            Success = false;
                                        }
                                    }
                                    else
                                    {
                                        // Mode 3 ("None") passes every reply that is not a
                                        // timeout.
                                        Success = true;
                                    }
                                }
                                else
                                {
                                    //timeout error
                                    logger.errType = 2;
                                    // A timeout is counted only in timeoutCnt, not in errorCnt.
                                    logger.timeoutCnt++;
                                    arrStr[2] = "Timeout Error";
                                    logToFileStr += "Timeout Error,";
                                    logToFileStr += arrStr[3] + ",";
                                    Success = false;
                                }
                                // The response time covers the whole send step from preTicks,
                                // including the baud and format change, the slot switch and the
                                // byte conversion, not only the exchange on the line.
                                arrStr[4] = (timer.Value - logger.preTicks).ToString();
                                logToFileStr += arrStr[4] + ",";
                                //執行命令比較檢查模式

                                if (logger.compareMode == 0)
                                    logToFileStr += "Full Match,";
                                else if (logger.compareMode == 1)
                                    logToFileStr += "String Length Match,";
                                else if (logger.compareMode == 2)
                                        logToFileStr += "Partial Match,";
                                    else
                                        logToFileStr += "No Compared,";

                                // The result is written as True or False, which is the text
                                // btnView shows in the Result column.
                                arrStr[5] = Success.ToString();
                                logToFileStr += arrStr[5] + ",";

                                // Every command is sent on the first pass, in index order, so rows
                                // are added in that order and LV.Items[i] is command i's row from
                                // then on.
                                if (logger.sendLoopCnt == 1)
                                {
                                    ListViewItem lvi = new ListViewItem();
                                    lvi.Text = arrStr[0];
                                    LV.Items.Add(lvi);
                                    ListViewItem.ListViewSubItem subLvi = new
                                           ListViewItem.ListViewSubItem();
                                    subLvi.Text = arrStr[1];
                                    LV.Items[i].SubItems.Add(subLvi);
                                    subLvi = new
                                       ListViewItem.ListViewSubItem();
                                    subLvi.Text = arrStr[2];
                                    LV.Items[i].SubItems.Add(subLvi);
                                    subLvi = new
                                       ListViewItem.ListViewSubItem();
                                    subLvi.Text = arrStr[3];//display compared str
                                    LV.Items[i].SubItems.Add(subLvi);
                                    subLvi = new
                                       ListViewItem.ListViewSubItem();
                                    subLvi.Text = arrStr[4];
                                    LV.Items[i].SubItems.Add(subLvi);
                                    subLvi = new
                                       ListViewItem.ListViewSubItem();
                                    subLvi.Text = arrStr[5];
                                    LV.Items[i].SubItems.Add(subLvi);
                                    subLvi = new
                                       ListViewItem.ListViewSubItem();
                                    subLvi.Text = logger.sendLoopCnt.ToString();
                                    LV.Items[i].SubItems.Add(subLvi);
                                    logToFileStr += logger.sendLoopCnt.ToString() + ",";
                                    subLvi = new
                                       ListViewItem.ListViewSubItem();
                                    subLvi.Text = logger.errorCnt.ToString();
                                    LV.Items[i].SubItems.Add(subLvi);
                                    logToFileStr += logger.errorCnt.ToString() + ",";
                                    subLvi = new
                                       ListViewItem.ListViewSubItem();
                                    subLvi.Text = logger.timeoutCnt.ToString();
                                    LV.Items[i].SubItems.Add(subLvi);
                                    logToFileStr += logger.timeoutCnt.ToString() + ",";
                                }
                                else
                                {
                                    // Later sends update only the sub-items that change: response
                                    // (2), response time (4), result (5) and the three counters (6
                                    // to 8). COM, command and compared text stay as first shown.
                                    LV.Items[i].SubItems[2].Text = arrStr[2];
                                    LV.Items[i].SubItems[4].Text = arrStr[4];
                                    LV.Items[i].SubItems[5].Text = arrStr[5];
                                    LV.Items[i].SubItems[6].Text = logger.sendLoopCnt.ToString();
                                    // The counters are appended to the row in both branches, so
                                    // every row has the twelve header fields.
                                    logToFileStr += logger.sendLoopCnt.ToString() + ",";
                                    LV.Items[i].SubItems[7].Text = logger.errorCnt.ToString();
                                    logToFileStr += logger.errorCnt.ToString() + ",";
                                    LV.Items[i].SubItems[8].Text = logger.timeoutCnt.ToString();
                                    logToFileStr += logger.timeoutCnt.ToString() + ",";

                                }

                                // Only into the log opened at Start: checking the box later logs nothing.
                                if (ckLogToFile.Checked && !fileClosed)
                                {
                                    // hourChanges counts how many times the hour stamp has changed
                                    // since Start.
                                    if (hourStamp != logFileStamp)
                                    {
                                        hourStamp = logFileStamp;
                                        hourChanges++;
                                    }
                                    // Rolls to a new file when the stamp differs from the open
                                    // file's, saveInterval is positive, and the number of hour
                                    // changes is a multiple of saveInterval. For example, an
                                    // interval of 6 and a Start at hour 14 reach the sixth change
                                    // at hour 20, so the log moves from Logger3_9_14.csv to
                                    // Logger3_9_20.csv.
                                    if (fPattern.fileStamp != logFileStamp && fPattern.saveInterval > 0 && hourChanges % fPattern.saveInterval == 0)
                                    { //fileStamp changed : save to new file
                                        // The name of the file about to be closed is offered in
                                        // the report list for btnView.
                                        cboReportList.Items.Add(fPattern.fileName + fPattern.fileStamp);//將下一個回報檔名加到ReportList裏
                                        reportCnt++;
                                        cboReportList.SelectedIndex = reportCnt;
                                        fPattern.fileStamp = logFileStamp;

                                        // The old writer is flushed and closed before the new one
                                        // is opened. In Overwrite mode an existing file with the
                                        // new name is replaced, in Append mode it is extended, and
                                        // both modes write a header line.
                                        fPattern.useLog.Flush();
                                        fPattern.useLog.Close();
                                        path = reportPath + fPattern.fileName + fPattern.fileStamp;
                                        if (fPattern.saveMode == 0)
                                        {
                                            fPattern.useLog = new StreamWriter(path, false, Encoding.Default);
                                            fPattern.useLog.WriteLine(strHeader);
                                        }
                                        else
                                        {
                                            fPattern.useLog = new StreamWriter(path, true, Encoding.Default);
                                            fPattern.useLog.WriteLine(strHeader);
                                        }
                                    }
                                    if (ckErrorOnly.Checked)
                                    {//log error only
                                        // In error-only mode only mismatches and timeouts reach
                                        // the file.
                                        if (logger.errType != 0)//error
                                            fPattern.useLog.WriteLine(logToFileStr);
                                    }
                                    else
                                    {//logging any event
                                        fPattern.useLog.WriteLine(logToFileStr);
                                    }
                                    // Flushing after every row keeps the file on disk up to date
                                    // row by row.
                                    fPattern.useLog.Flush();//write buffer to disk
                                }
                                // The updated counters, finished flag and command data are stored
                                // back in the list for the next pass.
                                loggerList[i] = logger;
                            }//輪詢機制
                            

                        } while (timer.Value - startTicks < timeSpan);
                    }
                    totalLoopCnt++; //總共執行次數，每輪加一
                }//end check Pause.    
                    // Pumping events once per pass is what lets Stop, Pause, closing and other UI
                    // actions run while the loop holds the UI thread.
                    Application.DoEvents();
            }
            // After stopping, the current file name is added to the report list if a log was
            // opened, unless it is already the selected entry.
            if (fPattern.useLog != null && cboReportList.Text != fPattern.fileName + fPattern.fileStamp)
            {
                cboReportList.Items.Add(fPattern.fileName + fPattern.fileStamp);//將下一個回報檔名加到ReportList裏
                reportCnt++;
                cboReportList.SelectedIndex = reportCnt;
            }
            // Closing here also covers runs ended by Stop; if the form has already closed the log,
            // CloseLog does nothing.
            CloseLog();
   
        }

        /// <summary>
        /// Flushes and closes the run's log; skipped when no log file was opened for this run.
        /// </summary>
        private void CloseLog()
        {
            if (!fileClosed)
            {
                fPattern.useLog.Flush();
                fPattern.useLog.Close();
            }
            // Setting the flag on every call makes a second call harmless. When the form closes
            // during a run, FormClosing closes the log first, and runMonitor's own call at the end
            // of its loop then skips.
            fileClosed = true;
        }

        private void btnStop_Click(object sender, EventArgs e)
        {
            // The loop sees the cleared flag at the start of its next pass. During a run this
            // handler is reached through the loop's DoEvents call between passes, so the ports
            // close before the loop exits.
            runFlag = false;
            ChangeEnableOption(1);

            // Closes the port of each command, whether or not it was opened at Start.
            foreach (LogPattern t in loggerList)
            {
                IOAPI.uart_Close(t.io.usePort);
                sbar.Text = "Stop Data Logger COM Port " + t.io.usePort + " Closed";
            }
        }

        private void frm_Logger_Load(object sender, EventArgs e)
        {
            try
            {
                // Both lists start empty on every load.
                if (loggerList != null) loggerList.Clear();
                if (portIOList != null) portIOList.Clear();
            }
            catch (Exception)
            {
                //沒必要進行如何處理
            }

            // sOption.portNumber is the port of the last search, which StartSearch records.
            SearchComportOption option = Utility.Utility.sOption;

            int portNum = option.portNumber;

            // cboClientPort gets the system's serial port names, in the form "COMn", which other
            // handlers parse after the third character.
            foreach (var item in System.IO.Ports.SerialPort.GetPortNames())
            {
                cboClientPort.Items.Add(item);
            }
            int setting = 0;
            int comIndex = 0;
            //如果Client interface container大於 0,則匯入到 cboClient
            if (IOAPI.InterfaceContainer.Count > 0)
            {
                // Looks for the interface whose portIndex equals the saved search port. Its "COMn"
                // entry becomes the cboClientPort selection, which runs
                // cboClientPort_SelectedIndexChanged, and its container index is kept in setting
                // for LoadClientIOList. With no match, setting stays 0 and the first interface is
                // loaded.
                foreach (ClientInterface c in IOAPI.InterfaceContainer)
                {
                    int comOrder = 0;
                    if (portNum == c.portIndex)
                    {
                        foreach (var item in cboClientPort.Items)
                        {
                            if ((string)item == "COM" + portNum)
                            {
                                cboClientPort.SelectedIndex = comOrder;
                                break;
                            }
                            comOrder++;
                        }
                        setting = comIndex;
                    }
                    comIndex++;
                }
                LoadClientIOList(setting);              
            }

            // The editing port list is filled with the same names and preselects the port chosen
            // in cboClientPort; if none matches, setting keeps its earlier value.
            comIndex = 0;
            foreach (var item in System.IO.Ports.SerialPort.GetPortNames())
            {
                cboComport.Items.Add(item);
                if (item == cboClientPort.Text) setting = comIndex;
                comIndex++;
            }
            cboComport.SelectedIndex = setting;

            // Default choices are DCON, N,8,1, 115200, checksum off, full match, Overwrite, a 200
            // ms timeout, a 200 ms span and 1-hour files. Setting cboCmpMode raises its handler,
            // which replaces the compare box text with a hint.
            cboProtocol.SelectedIndex = 0;
            cboFormat.SelectedIndex = 0;
            cboBaudrate.SelectedIndex = 0;
            cboChecksum.SelectedIndex = 0;
            cboCmpMode.SelectedIndex = 0;
            cboFileMode.SelectedIndex = 0;
            cboTimeout.SelectedIndex = 1;
            cboSpan.SelectedIndex = 1;
            cboFileInterval.SelectedIndex = 0;
            ckFileName.Checked = true;
            txtFileName.Enabled = false;
            // From here on the event handlers may show message boxes.
            activated = true;
            btnStop.Enabled = false;

            LoadVer();
            
            tbDataLogger.SelectedIndex = 0;
            
        }
        /// <summary>
        /// Lists the executing assembly and the three libraries, with their versions, on the About
        /// tab.
        /// </summary>
        private void LoadVer()
        {
            System.Reflection.Assembly theAssembly = System.Reflection.Assembly.GetExecutingAssembly(); 
            System.Reflection.AssemblyName asn = theAssembly.GetName();
            assemName = asn.Name;
            assemVer = asn.Version.ToString();
            lstAbout.Items.Add(assemName + ".dll Version :" + assemVer);
            lstAbout.Items.Add("CommuIO.dll Version :" + IOAPI.GetVersion());
            lstAbout.Items.Add("Platform.dll Version :" + Platform.Platform.GetVersion());
            lstAbout.Items.Add("Utility.dll Version :" + Utility.Utility.GetVersion());
        }
        /// <summary>
        /// 讀取Client中Port IO List + Backplane IO List, 並顯示在lstID上
        /// </summary>
        /// <param name="index"></param>

        private void LoadClientIO(int index)
        {
            // portIOList and lstID are rebuilt together, so item i in the list box is module i in
            // the list.
            lstID.Items.Clear();
            portIOList = new List<CIO>();
            ClientInterface medium = IOAPI.InterfaceContainer[index];
            foreach (CIO item in medium)
            {
                if (item.slotLocate >= 0)
                {
                    // Slot modules whose ID starts with "80" or "81" are left out of both lists,
                    // while modules on network addresses are all kept. The search handler applies
                    // the same ID filter.
                    if (item.module.ID.Substring(0, 2) != "80" && item.module.ID.Substring(0, 2) != "81")
                    {
                        portIOList.Add(item);
                        lstID.Items.Add("S[" + item.slotLocate + "]," + item.module.ID);
                    }
                }
                else
                {
                    portIOList.Add(item);
                    lstID.Items.Add("AA[" + item.netAddress + "]," + item.module.ID);
                }
                        
            }
        }
        //當Command清單更改時, 其Command內容也要同時更改
        private void lstCmd_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Shows the chosen command's settings in the editing controls, mapping stored codes
            // back to combo indexes the way btnAdd maps them forward.
            int index = lstCmd.SelectedIndex;
            if (index != -1)
            {
                LogPattern w = loggerList[index];
                // A port missing from cboComport leaves the previous one selected, so it is reported.
                int cntPort = -1;
                foreach (string s in cboComport.Items)
                {
                    cntPort++;
                    if ("COM" + w.io.usePort == s) cboComport.SelectedIndex = cntPort;
                }
                if (cboComport.Text != "COM" + w.io.usePort)
                    MessageBox.Show("Can not find COM" + w.io.usePort, "Error");
                // Protocol code 3 (Modbus ASCII) is shown at list index 2; any code other than 0,
                // 1 and 3 only raises a message.
                if (w.io.useProtocol == 0)
                    cboProtocol.SelectedIndex = 0;
                else if (w.io.useProtocol == 1)
                    cboProtocol.SelectedIndex = 1;
                else if (w.io.useProtocol == 3)
                    cboProtocol.SelectedIndex = 2;
                else
                    MessageBox.Show("Unknow Protocol " + w.io.useProtocol, "Error");

                // The format is rebuilt from stop bits and parity: 2 stop bits give N,8,2, parity
                // 2 gives E,8,1, parity 1 gives O,8,1, and anything else gives N,8,1.
                if (w.io.useStopBit == 2)
                    cboFormat.SelectedIndex = 1;
                else if (w.io.useParity == 2)
                    cboFormat.SelectedIndex = 2;
                else if (w.io.useParity == 1)
                    cboFormat.SelectedIndex = 3;
                else
                    cboFormat.SelectedIndex = 0;
                cboChecksum.SelectedIndex = w.io.useChecksum;

                // For example, baud code 6 selects index 4, "9600".
                cboBaudrate.SelectedIndex = 10 - w.io.useBaudrate;

 //更改 backplane setting                          
                if (w.io.slotLocate == -1)
                {
                    // Network modules and 87K modules in slots are shown by address, and other
                    // slot modules by slot. The box is left disabled here.
                    UpdateCboAddress(1, w.io.netAddress, false);
                }
                else
                {
                    if (w.io.module.ru87K)
                    {
                        UpdateCboAddress(1, w.io.netAddress, false);
                    }
                    else
                    {
                        UpdateCboAddress(0, w.io.slotLocate, false);
                    }
                }

                //更改 Timeout, time span setting
                bool chk = false;
                // The stored timeout is looked up in timeoutArr; a value not in the table shows
                // index 0 (100 ms).
                for (int j = 0; j < timeoutArr.Length; j++)
                {
                    if (w.io.useTimeout == timeoutArr[j])
                    {
                        chk = true; cboTimeout.SelectedIndex = j;
                    }
                }
                if (!chk)
                    cboTimeout.SelectedIndex = 0;

                chk = false;
                // The span, including -1 for send once, is looked up in spanArr the same way; an
                // unknown value shows index 0.
                for (int j = 0; j < spanArr.Length; j++)
                {
                    if (w.nextCmdTicks == spanArr[j])
                    {
                        chk = true; cboSpan.SelectedIndex = j;
                    }
                }
                if (!chk)
                    cboSpan.SelectedIndex = 0;
                // The compare text is set after the mode because the mode change handler
                // overwrites txtCmpResponse.
                cboCmpMode.SelectedIndex = w.compareMode;
                txtSendCmd.Text = w.cmdPtn.cmd;
                txtCmpResponse.Text = w.comparedStr;
                // Modify stays disabled until a command is selected, and btnModify_Click disables
                // it again afterwards.
                btnModify.Enabled = true;

            }
        }

        /// <summary>
        /// With the default name, the mode is forced to Overwrite and the box only shows a hint,
        /// whose text SaveFileMode then ignores. Unticking clears the box so the user can type a
        /// name.
        /// </summary>
        private void ckFileName_CheckedChanged(object sender, EventArgs e)
        {
            if (ckFileName.Checked)
            {
                cboFileMode.SelectedIndex = 0;
                txtFileName.Text = "Default(Logger_mm_dd_hh.csv style)";
                txtFileName.Enabled = false;
            }
            else
            {
                txtFileName.Text = "";
                txtFileName.Enabled = true;
            }
        }


        /// <summary>
        /// change speed 'and' checksum 'and' timeOut
        /// </summary>
        /// <param name="io"></param>
        private void UpdateFunction(CIO io)
        {
            // Fills the editing controls from a found module, loads the command names it supports
            // and proposes its ID search result as the expected reply.
            int index = 0;
            string str;

            // Selects the cboComport entry whose number after "COM" equals the module's port; with
            // no match the selection is unchanged.
            foreach (var item in cboComport.Items)
            {
                str = (string)item;
                if (Convert.ToInt16(str.Substring(3)) == io.usePort)
                {
                    cboComport.SelectedIndex = index;
                    break;
                }
                index++;
            }
            if (io.useProtocol == 0)
                cboProtocol.SelectedIndex = 0;
            else if (io.useProtocol == 1)
                cboProtocol.SelectedIndex = 1;
            else if (io.useProtocol == 3)
                cboProtocol.SelectedIndex = 2;
            else
                MessageBox.Show("Unknow Protocol " + io.useProtocol, "Error");

            if (io.useStopBit == 2)
                cboFormat.SelectedIndex = 1;
            else if (io.useParity == 2)
                cboFormat.SelectedIndex = 2;
            else if (io.useParity == 1)
                cboFormat.SelectedIndex = 3;
            else
                cboFormat.SelectedIndex = 0;
            // Modbus protocols disable the checksum box and leave its value as it is, while DCON
            // enables it and shows the module's setting.
            if (io.useProtocol > 0)
            {
                cboChecksum.Enabled = false;
            }
            else
            {
                cboChecksum.Enabled = true;
                cboChecksum.SelectedIndex = io.useChecksum;
            }
            cboBaudrate.SelectedIndex = 10 - io.useBaudrate;

            bool chk = false;
            for (int j = 0; j < timeoutArr.Length; j++)
            {
                if (io.useTimeout == timeoutArr[j])
                {
                    chk = true; cboTimeout.SelectedIndex = j;
                }
            }
            if (chk == false)
                cboTimeout.SelectedIndex = 0;

            if (io.slotLocate == -1)
            {
                UpdateCboAddress(1, io.netAddress, false);
            }
            else
            {
                if (io.module.ru87K)
                {
                    UpdateCboAddress(1, io.netAddress, false);
                }
                else
                {
                    UpdateCboAddress(0, io.slotLocate, false);
                }
            }

            // Refilling the reference list and selecting entry 0 runs
            // cboCmdSelector_SelectedIndexChanged, which writes that command into txtSendCmd.
            cboCmdSelector.Items.Clear();
            List<string> nameContainer = new List<string>();
            CmdParser.LoadSupportCmdName(io, nameContainer);
            foreach (string s in nameContainer)
            {
                cboCmdSelector.Items.Add(s);
            }
            cboCmdSelector.SelectedIndex = 0;
            txtCmpResponse.Text = io.module.searchedIDResult;
        }
        /// <summary>
        /// 增加一條Command Set
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Builds a new command entry from the editing controls and appends it to both
            // loggerList and lstCmd, so their indexes stay aligned.
            LogPattern w = new LogPattern();
            w.io = new CIO();
            // The port number is the text after "COM"; for example, "COM3" gives 3.
            w.io.usePort = Convert.ToInt16(cboComport.Text.Substring(3));

            // The baud code comes from the combo index; for example, index 4 ("9600") gives code
            // 6.
            w.io.useBaudrate = 10 - cboBaudrate.SelectedIndex;
            w.io.useChecksum = (short)cboChecksum.SelectedIndex;
            // On the backplane port the box lists slots. Platform 1 numbers them from 0 and other
            // platforms from 1 (see LoadSlotList), so index 0 means slot 1 there. On any other
            // port the box lists addresses 0 to 255, and the index is the address.
            if (w.io.usePort == backPlanePort)//使用槽位IO
            {
                if (Utility.Utility.OSPlatform == 1)
                    w.io.slotLocate = (short)cboSlotList.SelectedIndex;
                else
                    w.io.slotLocate = (short)(cboSlotList.SelectedIndex + 1);
                w.io.netAddress = 0;
            }
            else//使用網路位址
            {
                w.io.slotLocate = -1;
                w.io.netAddress = (short)cboSlotList.SelectedIndex;
            }
            // Modbus ASCII, at list index 2, is stored as protocol code 3, the code the run loop,
            // Save and Load use for it.
            if (cboProtocol.SelectedIndex > 1)
                w.io.useProtocol = 3;
            else
                w.io.useProtocol = (short)cboProtocol.SelectedIndex;
            // Every format uses 8 data bits; parity code 2 is even and code 1 is odd, matching the
            // E,8,1 and O,8,1 items.
            if (cboFormat.SelectedIndex == 0)
            {

                w.io.useDataBit = 8;
                w.io.useParity = 0;
                w.io.useStopBit = 1;
            }
            else if (cboFormat.SelectedIndex == 1)
            {

                w.io.useDataBit = 8;
                w.io.useParity = 0;
                w.io.useStopBit = 2;
            }
            else if (cboFormat.SelectedIndex == 2)
            {

                w.io.useDataBit = 8;
                w.io.useParity = 2;
                w.io.useStopBit = 1;
            }
            else if (cboFormat.SelectedIndex == 3)
            {

                w.io.useDataBit = 8;
                w.io.useParity = 1;
                w.io.useStopBit = 1;
            }

            w.io.useTimeout = (short)timeoutArr[cboTimeout.SelectedIndex];

            // The span is raised to the timeout when its index is not larger, since both arrays
            // share their first seven values. For example, a 1000 ms timeout (index 4) with a 300
            // ms span (index 2) sets the span to 1000 ms, and the 6000 ms timeout (index 7) yields
            // spanArr[7], 10000 ms.
            if (cboSpan.SelectedIndex <= cboTimeout.SelectedIndex)
            {
                cboSpan.SelectedIndex = cboTimeout.SelectedIndex;
                w.nextCmdTicks = spanArr[cboTimeout.SelectedIndex];
            }
            else
            {
                w.nextCmdTicks = spanArr[cboSpan.SelectedIndex];
            }

            // cmd is the text shown and logged, while originalCmd is the text converted for Modbus
            // and written by Save.
            w.cmdPtn = new CmdDebug("Cmd" + loggerList.Count.ToString());
            w.cmdPtn.cmd = txtSendCmd.Text;
            w.cmdPtn.originalCmd = txtSendCmd.Text;
            w.comparedStr = txtCmpResponse.Text;

            // The list text is "[n]command==>expected", with n the new entry's index.
            lstCmd.Items.Add("[" + loggerList.Count + "]" + w.cmdPtn.cmd + "==>" + w.comparedStr);
            w.compareMode = (short)cboCmpMode.SelectedIndex;

            loggerList.Add(w);
        }
        /// <summary>
        /// 修改一條Command Set
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnModify_Click(object sender, EventArgs e)
        {
            // Overwrites the selected entry with the current controls, building it the same way
            // btnAdd does, then saves the whole list to the current command file.
            int index = lstCmd.SelectedIndex;
            if (index != -1)//有挑選要修改的目標
            {
                LogPattern w = loggerList[index];


                w.io.usePort = Convert.ToInt16(cboComport.Text.Substring(3));

                w.io.useBaudrate = 10 - cboBaudrate.SelectedIndex;
                w.io.useChecksum = (short)cboChecksum.SelectedIndex;
                if (w.io.usePort == backPlanePort)//使用槽位IO
                {
                    if (Utility.Utility.OSPlatform == 1)
                        w.io.slotLocate = (short)cboSlotList.SelectedIndex;
                    else
                        w.io.slotLocate = (short)(cboSlotList.SelectedIndex + 1);
                    w.io.netAddress = 0;
                }
                else
                {
                    w.io.slotLocate = -1;
                    w.io.netAddress = (short)cboSlotList.SelectedIndex;
                }
                if (cboProtocol.SelectedIndex > 1)
                    w.io.useProtocol = 3;
                else
                    w.io.useProtocol = (short)cboProtocol.SelectedIndex;
                if (cboFormat.SelectedIndex == 0)
                {

                    w.io.useDataBit = 8;
                    w.io.useParity = 0;
                    w.io.useStopBit = 1;
                }
                else if (cboFormat.SelectedIndex == 1)
                {

                    w.io.useDataBit = 8;
                    w.io.useParity = 0;
                    w.io.useStopBit = 2;
                }
                else if (cboFormat.SelectedIndex == 2)
                {

                    w.io.useDataBit = 8;
                    w.io.useParity = 2;
                    w.io.useStopBit = 1;
                }
                else if (cboFormat.SelectedIndex == 3)
                {

                    w.io.useDataBit = 8;
                    w.io.useParity = 1;
                    w.io.useStopBit = 1;
                }

                w.io.useTimeout = (short)timeoutArr[cboTimeout.SelectedIndex];

                if (cboSpan.SelectedIndex <= cboTimeout.SelectedIndex)
                {
                    cboSpan.SelectedIndex = cboTimeout.SelectedIndex;
                    w.nextCmdTicks = spanArr[cboTimeout.SelectedIndex];
                }
                else
                {
                    w.nextCmdTicks = spanArr[cboSpan.SelectedIndex];
                }
                w.cmdPtn = new CmdDebug("Cmd" + index);
                w.cmdPtn.cmd = txtSendCmd.Text;
                w.cmdPtn.originalCmd = txtSendCmd.Text;
                w.comparedStr = txtCmpResponse.Text;
                lstCmd.Items[index] = "[" + index + "]" + w.cmdPtn.cmd + "==>" + w.comparedStr;
                w.compareMode = (short)cboCmpMode.SelectedIndex;
                loggerList[index] = w;
            }
            //若讀取成功,則直接進行資料寫入
            if (configPath != string.Empty)
            {
                // Saving happens even when nothing was selected, and always to configPath plus
                // configFile, which Save and Load change.
                SaveCmdConfig(configPath, configFile + ".csv");
            }

            btnModify.Enabled = false;
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Entries after the removed one move down one index, and lstCmd is rebuilt with the
            // new numbering so its items keep matching loggerList.
            int index = lstCmd.SelectedIndex;
            if (index != -1)
            {
                loggerList.RemoveAt(index);
                lstCmd.Items.Clear();
                for (int i = 0; i < loggerList.Count; i++)
                {
                    LogPattern li = loggerList[i];
                    CmdDebug cmdDbg = li.cmdPtn;
                    li.cmdPtn = new CmdDebug("Cmd" + i);
                    li.cmdPtn.cmd = cmdDbg.cmd;
                    lstCmd.Items.Add("[" +i +"]"+ li.cmdPtn.cmd+"==>"+li.comparedStr);
                }
            }
        }

        //儲存 Command 組,並可供重覆使用.
        private void btnSave_Click(object sender, EventArgs e)
        {
            // Command files default to the app's cmd_config folder, which is created if missing.
            string path = FileUtil.GetAppPath() + "cmd_config\\";
            FileUtil.MKDir(path);
            SaveFileDialog svDlg = new SaveFileDialog();
            svDlg.InitialDirectory = path;
            if (svDlg.ShowDialog() == DialogResult.OK)
            {
                string fullPath = svDlg.FileName;
                // Folder and name are split by hand at '\\'. The name, less a ".csv" it already
                // ends in, gets ".csv" appended and becomes the target of later Modify saves.
                string[] sArr = fullPath.Split('\\');
                string str = sArr[sArr.Length - 1];
                if (str.EndsWith(".csv", StringComparison.OrdinalIgnoreCase)) str = str.Substring(0, str.Length - 4);
                path = string.Empty;
                for (int i = 0; i < sArr.Length - 1; i++) path = path + sArr[i] + "\\";
                configFile = str;
                configPath = path;
                // Writes the current command list to the chosen folder and name.
                SaveCmdConfig(path, str + ".csv");
            }
        }

        /// <summary>
        /// Writes the command list as CSV through Log, header first, then one row per entry with
        /// the twelve fields of strHeader, each followed by a comma.
        /// </summary>
        private void SaveCmdConfig(string path, string fileName)
        {
            string strHeader = "COM,Protocol,Baudrate,DataFormat,Checksum,Address,Slot,"
                                 + "Timeout(ms),Timespan(ms),SendCmd,ComparedStr,ComparedMode";
            List<string> strCmdList = new List<string>();
            for (int i = 0; i < loggerList.Count; i++)
            {
                LogPattern cmdLogger = loggerList[i];
                string cmdLine = string.Empty;
                cmdLine += "COM" + cmdLogger.io.usePort + ",";
                if (cmdLogger.io.useProtocol == 0)
                    cmdLine += "DCON,";
                else if (cmdLogger.io.useProtocol == 1)
                    cmdLine += "RTU,";
                else if (cmdLogger.io.useProtocol == 3)
                    cmdLine += "ASCII,";
                // The actual rate is stored, such as 9600, not the code; btnLoad maps it back.
                cmdLine += baud[cmdLogger.io.useBaudrate] + ",";
                if (cmdLogger.io.useStopBit == 2)
                    cmdLine += "N82,";
                else if (cmdLogger.io.useParity == 2)
                    cmdLine += "E81,";
                else if (cmdLogger.io.useParity == 1)
                    cmdLine += "O81,";
                else
                    cmdLine += "N81,";
                cmdLine += cmdLogger.io.useChecksum + ",";
                // The address is written in hexadecimal, so 255 becomes "FF", and btnLoad parses
                // it with base 16.
                cmdLine += cmdLogger.io.netAddress.ToString("X") + ",";
                cmdLine += cmdLogger.io.slotLocate + ",";
                cmdLine += cmdLogger.io.useTimeout + ",";
                cmdLine += cmdLogger.nextCmdTicks + ",";
                cmdLine += cmdLogger.cmdPtn.originalCmd + ",";
                cmdLine += cmdLogger.comparedStr + ",";
                if (cmdLogger.compareMode == 0)
                    cmdLine += "Full Match,";
                else if (cmdLogger.compareMode == 1)
                    cmdLine += "Length Match,";
                else if (cmdLogger.compareMode == 2)
                    cmdLine += "Partial Match,";
                else
                    cmdLine += "None,";

                strCmdList.Add(cmdLine);
            }
            Log savelogger = new Log(path, fileName);
            savelogger.OpenOverwrite(strHeader);
            savelogger.Overwrite(strCmdList);
        }

        private void btnLoad_Click(object sender, EventArgs e)
        {
            // Reads a command CSV back into loggerList, replacing the current list only when the
            // read returns more than one line, the first being treated as the header.
            OpenFileDialog opDlg = new OpenFileDialog();
            opDlg.InitialDirectory = FileUtil.GetAppPath() + "cmd_config\\";
            string path = FileUtil.GetAppPath() + "cmd_config\\";
            FileUtil.MKDir(path);
            if (opDlg.ShowDialog() == DialogResult.OK)
            {
                string fullPath = opDlg.FileName;
                string[] sArr = fullPath.Split('\\');
                // The name is cut at its first dot and ".csv" is read, so choosing
                // "Cmd_Config.txt" reads "Cmd_Config.csv" from the same folder.
                configFile = sArr[sArr.Length - 1];
                string[] tempStr = configFile.Split('.');
                configFile = tempStr[0];
                path = string.Empty;
                for (int i = 0; i < sArr.Length - 1; i++) path = path + sArr[i] + "\\";
                Log configLog = new Log(path, configFile + ".csv");
                List<string> lines = configLog.ReadAll(-1, ',', 0, true);
                int cnt = 0;
                if (lines.Count > 1)
                {//若讀取成功,則直接進行資料讀出.
                    // A new list replaces the old one, and the result view LV is left unchanged.
                    loggerList = new List<LogPattern>();
                    lstCmd.Items.Clear();

                    foreach (string s in lines)
                    {
                        // The first line is the header and is skipped, so cnt - 1 is the entry's
                        // index.
                        if (cnt > 0)//跳過header
                        {
                            string[] ss = s.Split(',');
                            LogPattern li = new LogPattern();
                            li.io = new CIO();
                            li.io.usePort = Convert.ToInt16(ss[0].Substring(3));
                            if (ss[1] == "DCON")
                                li.io.useProtocol = 0;
                            else if (ss[1] == "RTU")
                                li.io.useProtocol = 1;
                            else if (ss[1] == "ASCII")
                                li.io.useProtocol = 3;
                            // Known rates map back to codes 3 to 10, and any other text falls back
                            // to code 6 (9600).
                            if (ss[2] == "115200")
                                li.io.useBaudrate = 10;
                            else if (ss[2] == "57600")
                                li.io.useBaudrate = 9;
                            else if (ss[2] == "38400")
                                li.io.useBaudrate = 8;
                            else if (ss[2] == "19200")
                                li.io.useBaudrate = 7;
                            else if (ss[2] == "9600")
                                li.io.useBaudrate = 6;
                            else if (ss[2] == "4800")
                                li.io.useBaudrate = 5;
                            else if (ss[2] == "2400")
                                li.io.useBaudrate = 4;
                            else if (ss[2] == "1200")
                                li.io.useBaudrate = 3;
                            else
                                li.io.useBaudrate = 6;
                            li.io.useDataBit = 8;
                            // Unknown format text falls back to N,8,1.
                            if (ss[3] == "N81")
                            {
                                li.io.useParity = 0; li.io.useStopBit = 1;
                            }
                            else if (ss[3] == "N82")
                            {
                                li.io.useParity = 0; li.io.useStopBit = 2;
                            }
                            else if (ss[3] == "E81")
                            {
                                li.io.useParity = 2; li.io.useStopBit = 1;
                            }
                            else if (ss[3] == "O81")
                            {
                                li.io.useParity = 1; li.io.useStopBit = 1;
                            }
                            else
                            {
                                li.io.useParity = 0; li.io.useStopBit = 1;
                            }
                            li.io.useChecksum = Convert.ToInt16(ss[4]);
                            // The address is parsed as hexadecimal, matching how SaveCmdConfig
                            // writes it.
                            li.io.netAddress = Convert.ToInt16(ss[5], 16);
                            li.io.slotLocate = Convert.ToInt16(ss[6]);
                            li.io.useTimeout = Convert.ToInt16(ss[7]);
                            li.nextCmdTicks = Convert.ToInt32(ss[8]);
                            li.cmdPtn = new CmdDebug("Cmd" + (cnt - 1));
                            li.cmdPtn.cmd = ss[9];
                            li.cmdPtn.originalCmd = ss[9];
                            li.comparedStr = ss[10];
                            lstCmd.Items.Add("[" + (cnt - 1) + "]" + li.cmdPtn.cmd + "==>" + li.comparedStr);
                            // Any compare mode text other than Full Match, Length Match and None,
                            // including "Partial Match", gives mode 2.
                            if (ss[11] == "Full Match")
                                li.compareMode = 0;
                            else if (ss[11] == "Length Match")
                                li.compareMode = 1;
                            else if (ss[11] == "None")
                                li.compareMode = 3;
                            else
                                li.compareMode = 2;

                            loggerList.Add(li);
                        }
                        cnt++;
                    }

                    // Selecting the first entry shows its settings through
                    // lstCmd_SelectedIndexChanged.
                    lstCmd.SelectedIndex = 0;

                    // Later Modify saves go back to the loaded file.
                    configPath = path;
                }

            }
        }

        /// <summary>
        /// Every mode change replaces the compare box text: mode 3 clears and disables the box, and
        /// the other modes put in a hint. Code that sets the mode must therefore set txtCmpResponse
        /// afterwards.
        /// </summary>
        private void cboCmpMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboCmpMode.SelectedIndex == 3)
            {
                txtCmpResponse.Text = "";
                txtCmpResponse.Enabled = false;
            }
            else
            {
                if (cboCmpMode.SelectedIndex == 1)
                {
                    txtCmpResponse.Text = "Input Data Length";
                }
                else
                {
                    txtCmpResponse.Text = "Input Compared Data";
                }
                txtCmpResponse.Enabled = true;
            }
        }

        private void cboClientPort_SelectedIndexChanged(object sender, EventArgs e)
        {
            // On platforms other than 1, 2 and 3, backPlanePort keeps its value.
            if (Utility.Utility.OSPlatform == 1)
            {
                backPlanePort = 0;
            }
            else if (Utility.Utility.OSPlatform == 2 || Utility.Utility.OSPlatform == 3)
            {
                backPlanePort = 1;
            }

//槽位IO更改
                if (cboClientPort.Text == "COM" + backPlanePort)
                {
                    // The backplane port shows the slot list at its first entry, and any other
                    // port shows addresses 0 to 255 at address 1; either box stays editable.
                    UpdateCboAddress(0, 0, true); 
                }
                else //位址IO顯示
                {
                    UpdateCboAddress(1, 1, true);
                }

// 顯示該Port上的	CIO內容 於 Port_IO_List
            if (cboClientPort.SelectedIndex != -1)
            {
                // If a client interface exists for the chosen port, its modules are loaded;
                // otherwise lstID and portIOList keep their previous contents.
                string portNo = (string)cboClientPort.Items[cboClientPort.SelectedIndex];
                int port = Convert.ToInt16(portNo.Substring(3));
                int clientIndex = GetClientPortIndex(port);
                if (clientIndex != -1)
                    LoadClientIOList(clientIndex);
            }
        }

        /// <summary>
        /// 搜尋 Client Interface內容有哪一些, 以便讀取其內容有那些
        /// </summary>
        /// <param name="portNo"></param>
        /// <returns></returns>
        private int GetClientPortIndex(int portNo)
        {
            // Scans the container without stopping at a match, so it returns the index of the last
            // interface with that port number, or -1 if there is none.
            int ret = -1;
            int index = 0;
            if (IOAPI.InterfaceContainer.Count > 0)
            {
                foreach (ClientInterface c in IOAPI.InterfaceContainer)
                {
                    if (portNo == c.portIndex)
                    {
                        ret = index;
                    }
                    index++;
                }
            }
            return ret;
        }
        //讀取Port裏, 有哪些module, 在ID list中
        private void LoadClientIOList(int clientIndex)
        {
            // Nothing is loaded while the container is empty.
            if (IOAPI.InterfaceContainer.Count > 0)
            {
                LoadClientIO(clientIndex);
            }
        }
        
        private void lstID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Selecting a module stops the display of search results. lstID is disabled while a
            // search runs and is refilled together with portIOList when the search stops, so its
            // index picks the matching module. An index out of range is caught and written to the
            // console.
            if (lstID.SelectedIndex != -1)
            {
                searchFlag = false;
                try
                {
                    CIO io = portIOList[lstID.SelectedIndex];
                    UpdateFunction(io);
                }
                catch (Exception except)
                {
                    Console.WriteLine(except.Message + "  ioCnt ={0}, index ={1}", portIOList.Count, lstID.SelectedIndex);
                }
            }
        }

        private void frm_Logger_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The run loop may still be on the stack if the form closes during a run; clearing
            // runFlag ends it once the current DoEvents returns, and CloseLog here turns the
            // loop's own later close into a no-op.
            runFlag = false; //停止執行命令 Loop
            CloseLog();
            try
            {
                EventCenter.doConfigEvent -= new EventCenter.ConfigEventHandler(OnConfigEvent);
                EventCenter.ExceptionEvent -= new EventCenter.ExceptionHandler(OnExceptionMessage);
                EventCenter.SearchingEvent -= new EventCenter.SearchingProgressHandler(OnSearchChangeEvent);
                EventCenter.FindIOEvent -= new EventCenter.IOFoundEventHandler(OnSearchEvent);
                // The ports of all commands are closed; any exception here is swallowed after
                // clearing runFlag.
                if (loggerList.Count > 0)
                {
                    foreach (LogPattern t in loggerList)
                    {
                        IOAPI.uart_Close(t.io.usePort);
                    }
                }
            }
            catch (Exception)
            {
                runFlag = false; 
            }
        
        }

        /// <summary>
        /// Pause needs no handler, because runMonitor reads ckPause.Checked at the start of each
        /// pass.
        /// </summary>
        private void ckPause_CheckedChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// The button text toggles between starting and stopping a search; lstID is disabled first
        /// and re-enabled by StopSearch.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            lstID.Enabled = false;
            if (cboClientPort.SelectedIndex == -1) return;
            port = Convert.ToInt16(cboClientPort.Text.Substring(3));
            if (btnSearch.Text == "Start Search")
            {
                btnSearch.Text = "Stop Search";
                StartSearch(port);
            }
            else
            {
                // After stopping, the port's module list is reloaded from the client interface
                // container, which also realigns lstID with portIOList.
                btnSearch.Text = "Start Search";
                StopSearch(port);
                int clientIndex = GetClientPortIndex(port);
                if (clientIndex != -1)
                    LoadClientIOList(clientIndex); //增加當有Stop Search時, 會自動讀取該Port的 IO List
            }
        }

        /// <summary>
        /// The backplane port (0 on platform 1, 1 on platforms 2 and 3) is searched with
        /// SearchBackPlane. Any other port, and any port on other platforms, is opened and searched
        /// with SearchComport after the search options are saved. The chosen port is recorded in
        /// sOption.portNumber, which Load uses to preselect it. Results appear through the search
        /// event handlers while searchFlag is set.
        /// </summary>
        private void StartSearch(int p)
        {
            searchFlag = true;
            if (Utility.Utility.OSPlatform == 1)
            {
                if (p == 0)
                {
                    Utility.Utility.sOption.portNumber =(short)p;
                    ClearLstV();
                    Utility.Utility.SearchBackPlane();
                }
                else
                {
                    Utility.Utility.sOption.portNumber = (short)p;
                    Document.SaveSearchOption();
                    ClearLstV();
                    Utility.Utility.OpenCom(p);
                    Utility.Utility.SearchComport();
                }
            }
            else if (Utility.Utility.OSPlatform == 2)
            {
                if (p == 1)
                {
                    Utility.Utility.sOption.portNumber = (short)p;
                    IOList.Clear();
                    ClearLstV();
                    Utility.Utility.SearchBackPlane();
                }
                else
                {
                    Utility.Utility.sOption.portNumber = (short)p;
                    Document.SaveSearchOption();
                    ClearLstV();
                    Utility.Utility.OpenCom(p);
                    Utility.Utility.SearchComport();
                }
            }
            else if (Utility.Utility.OSPlatform == 3)
            {
                if (p == 1)
                {
                    Utility.Utility.sOption.portNumber = (short)p;
                    ClearLstV();
                    Utility.Utility.SearchBackPlane();
                }
                else
                {
                    Utility.Utility.sOption.portNumber = (short)p;
                    Document.SaveSearchOption();
                    IOList.Clear();
                    ClearLstV();
                    Utility.Utility.OpenCom(p);
                    Utility.Utility.SearchComport();
                }
            }
            else
            {
                Utility.Utility.sOption.portNumber = (short)p;
                Document.SaveSearchOption();
                ClearLstV();
                Utility.Utility.OpenCom(p);
                Utility.Utility.SearchComport();
            }
            Document.SaveSearchOption();
        }
        private void ClearLstV()
        {
            lstID.Items.Clear();
        }
        /// <summary>
        /// Stops showing search events and closes the searched port.
        /// </summary>
        private void StopSearch(short p)
        {
            lstID.Enabled = true;
            searchFlag = false;
            Utility.Utility.CloseCom(p);
        }

        /// <summary>
        /// Shows search progress in the status bar: port, format, slot or address in decimal and
        /// hex, baud and checksum. For example, address 10 appears as "Address:10[0Ah]".
        /// </summary>
        private void OnSearchChangeEvent(CIO io)
        {
            if (searchFlag)
            {
                // The format index follows the first option flag that is set: N81 gives 0, N82 1,
                // even 2 and odd 3, with 0 if none is set.
                int parity = 0;
                if (Utility.Utility.sOption.useN81)
                    parity = 0;
                else if (Utility.Utility.sOption.useN82)
                    parity = 1;
                else if (Utility.Utility.sOption.useEven)
                    parity = 2;
                else if (Utility.Utility.sOption.useOdd)
                    parity = 3;

                string sMsg = "COM:" + Utility.Utility.sOption.portNumber +
                                  "[" + Var.parityS[parity] + "]";

                if (io.slotLocate >= 0)
                {
                    sMsg += " || Slot:" + io.slotLocate + string.Format("[{0:X2}h]", io.slotLocate);
                }
                else
                {
                    sMsg += " || Address:" + io.netAddress + string.Format("[{0:X2}h]", io.netAddress);
                }
                sMsg += " || Baud Rate:" + Var.BaudRateSelection[io.useBaudrate];
                sMsg += " || Checksum:" + Var.checksumStr[io.useChecksum];
                sbar.Text = sMsg;
                // Pumping events lets the status bar repaint during a long search.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Adds each found module to lstID and IOList unless its ID starts with "80" or "81",
        /// labelled the same way LoadClientIO labels them.
        /// </summary>
        private void OnSearchEvent(CIO io)
        {
            if (searchFlag)
            {
                if (io.module.ID.Substring(0, 2) != "80" && io.module.ID.Substring(0, 2) != "81")
                {
                    if(io.slotLocate==-1)
                        lstID.Items.Add("AA[" + io.netAddress +"]," + io.module.ID);
                    else
                        lstID.Items.Add("S[" + io.slotLocate +"]," + io.module.ID);
                    IOList.Add(io);
                }
                Application.DoEvents(); 
            }
        }

        private void cboCmdSelector_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Builds the chosen reference command for the selected module. The first entry
            // proposes the module's ID search result as the expected reply, and the others clear
            // it.
            if (lstID.SelectedIndex != -1)
            {
                CIO cIO = portIOList[lstID.SelectedIndex];
                CmdDebug cmdDbg = new CmdDebug("");
                if(cboCmdSelector.SelectedIndex !=-1){
                    cmdDbg.cmdName = cboCmdSelector.Items[cboCmdSelector.SelectedIndex].ToString();
                    CmdParser.GetCmdByName(cIO, ref cmdDbg);
                }
                txtSendCmd.Text = cmdDbg.cmd;
                if (cboCmdSelector.SelectedIndex == 0)
                    txtCmpResponse.Text = cIO.module.searchedIDResult;
                else
                    txtCmpResponse.Text = "";
            }
        }
        /// <summary>
        /// Refills the slot list, where n is the platform's slot count. Platform 1 shows Slot0 to
        /// Slot(n-1), platforms 2 and 3 show Slot1 to Slotn, and other platforms leave the list
        /// empty. For example, 8 slots give Slot0 to Slot7 or Slot1 to Slot8.
        /// </summary>
        private void LoadSlotList()
        {
                cboSlotList.Enabled = true;
                int count = 0;
                cboSlotList.Items.Clear();
            
                if (Utility.Utility.OSPlatform == 1)
                {
                    count = (byte)Platform.Platform.GetSlotCount();
                    for (int i = 0; i < count; i++)
                    {
                        cboSlotList.Items.Add("Slot" + i);
                    }
                }
                else if (Utility.Utility.OSPlatform == 2 || Utility.Utility.OSPlatform == 3)
                {
                    count = (byte)(Platform.Platform.GetSlotCount()+1);
                    for (int i = 1; i < count; i++)
                    {
                        cboSlotList.Items.Add("Slot" + i);
                    }
                }
        }
        /// <summary>
        /// Switches cboSlotList between slots (addType 0) and addresses 0 to 255 (any other
        /// addType), selects the given address, then sets whether the box is editable.
        /// </summary>
        private void UpdateCboAddress(int addType, int address, bool enable)
        {
            if (addType == 0)//Slot
            {
                lbAA.Text = "Slot";
                LoadSlotList();
                if(Utility.Utility.OSPlatform == 1)
                    cboSlotList.SelectedIndex = address;
                else
                {
                    // Slots are numbered from 1 here, so slot 3 is index 2; slot 0 is also shown
                    // as index 0.
                    if (address == 0) cboSlotList.SelectedIndex = 0;
                    else cboSlotList.SelectedIndex = address - 1 ;
                }
               
            }
            else//0~255
            {
                lbAA.Text = "Address";
                // Items read like "26[1Ah]", so each item's index equals its address.
                cboSlotList.Items.Clear();
                for (int i = 0; i < 256; i++)
                    cboSlotList.Items.Add(i + "[" + i.ToString("X2")+"h]");
                cboSlotList.SelectedIndex = address;
            }
            cboSlotList.Enabled = enable;
        }

        /// <summary>
        /// Shown only after Load has finished; exceptionSource is the message text and msg the
        /// caption.
        /// </summary>
        private void OnExceptionMessage(string exceptionSource, string msg)
        {
            if (activated)
            {
                MessageBox.Show(exceptionSource, msg);
            }
        }

        /// <summary>
        /// Acts only after Load. Grades 0, 1 and 4 and unknown grades show nothing; grade 2 shows a
        /// message, stops any run and closes the form; grades 3 and 5 show a message.
        /// </summary>
        private void OnConfigEvent(int grade, string title, string message)
        {
            if (activated)
            {
                switch (grade)
                {
                    case 0://nothing to do...
                    case 4://should be OK
                        break;
                    case 1:
                        break;
                    case 2://config error
                        MessageBox.Show(Var.communicationConfigInfo, message);
                        runFlag = false;
                        Close();
                        break;
                    case 3:
                        MessageBox.Show(Var.communicationConfigError, message);
                        break;
                    case 5:
                        MessageBox.Show(Var.possibleInitConfigInfo, title);
                        break;
                }
                Application.DoEvents();
            }
        }
        //擷取掃瞄結果
        private void btnView_Click(object sender, EventArgs e)
        {
            // Loads the selected report file into LV, dropping the header line and showing the
            // same nine columns as a live run.
            if(cboReportList.Items.Count>0){
                string str = (string)cboReportList.Items[cboReportList.SelectedIndex];
                
                LV.Items.Clear();

                Log reportLog = new Log(reportPath, str);
                List<string> strRowList = reportLog.ReadAll(-1,',',0,true);
                strRowList.RemoveAt(0);
                int i = 0;
                foreach(var item in strRowList)
                {
                    // Fields are taken by position from the log row: 2 COM, 3 command, 4 response,
                    // 5 compared, 6 response time, 8 result, and 9 to 11 the counters. Fields 0, 1
                    // and 7 (time, index and compare mode) are not shown.
                    string[] content = item.Split(',');
                    ListViewItem lvi = new ListViewItem();
                    lvi.Text = content[2];
                    LV.Items.Add(lvi);
                    ListViewItem.ListViewSubItem subLvi = new
                    ListViewItem.ListViewSubItem();
                    subLvi.Text = content[3];
                    LV.Items[i].SubItems.Add(subLvi);
                    subLvi = new
                    ListViewItem.ListViewSubItem();
                    subLvi.Text = content[4];
                    LV.Items[i].SubItems.Add(subLvi);
                    subLvi = new
                     ListViewItem.ListViewSubItem();
                    subLvi.Text = content[5];//display compared str
                    LV.Items[i].SubItems.Add(subLvi);
                    subLvi = new
                    ListViewItem.ListViewSubItem();
                    subLvi.Text = content[6];
                    LV.Items[i].SubItems.Add(subLvi);
                    subLvi = new
                    ListViewItem.ListViewSubItem();
                    subLvi.Text = content[8];
                    LV.Items[i].SubItems.Add(subLvi);
                    subLvi = new
                    ListViewItem.ListViewSubItem();
                    subLvi.Text = content[9];
                    LV.Items[i].SubItems.Add(subLvi);
                    subLvi = new
                    ListViewItem.ListViewSubItem();
                    subLvi.Text = content[10];
                    LV.Items[i].SubItems.Add(subLvi);
                    subLvi = new
                    ListViewItem.ListViewSubItem();
                    subLvi.Text = content[11];
                    LV.Items[i].SubItems.Add(subLvi);
                    i++;
                }

            }
        }

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The item order of cboBaudrate, cboTimeout, cboSpan, cboFormat,
        /// cboProtocol, cboCmpMode and cboFileInterval is relied on by the index mappings in the
        /// code above, so reordering items requires changing those mappings too.
        /// </summary>
        private void InitializeComponent()
        {
            this.sbar = new System.Windows.Forms.StatusBar();
            this.cboSpan = new System.Windows.Forms.ComboBox();
            this.cboTimeout = new System.Windows.Forms.ComboBox();
            this.clmResponseTime = new System.Windows.Forms.ColumnHeader();
            this.clmResult = new System.Windows.Forms.ColumnHeader();
            this.cboSlotList = new System.Windows.Forms.ComboBox();
            this.btnModify = new System.Windows.Forms.Button();
            this.clmCmpStr = new System.Windows.Forms.ColumnHeader();
            this.clmRec = new System.Windows.Forms.ColumnHeader();
            this.lbAA = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.clmSendCnt = new System.Windows.Forms.ColumnHeader();
            this.cboCmpMode = new System.Windows.Forms.ComboBox();
            this.clmTimeout = new System.Windows.Forms.ColumnHeader();
            this.clmErrorCnt = new System.Windows.Forms.ColumnHeader();
            this.clmCmd = new System.Windows.Forms.ColumnHeader();
            this.clmCOM = new System.Windows.Forms.ColumnHeader();
            this.btnStart = new System.Windows.Forms.Button();
            this.LV = new System.Windows.Forms.ListView();
            this.lbCmp = new System.Windows.Forms.Label();
            this.lbSendCmd = new System.Windows.Forms.Label();
            this.lbTimeout = new System.Windows.Forms.Label();
            this.tbAbout = new System.Windows.Forms.TabPage();
            this.lstAbout = new System.Windows.Forms.ListBox();
            this.lbSpan = new System.Windows.Forms.Label();
            this.lbFormat = new System.Windows.Forms.Label();
            this.lbChecksum = new System.Windows.Forms.Label();
            this.lbBaudrate = new System.Windows.Forms.Label();
            this.opDlg = new System.Windows.Forms.OpenFileDialog();
            this.svDlg = new System.Windows.Forms.SaveFileDialog();
            this.lbProtocol = new System.Windows.Forms.Label();
            this.lbComport = new System.Windows.Forms.Label();
            this.txtCmpResponse = new System.Windows.Forms.TextBox();
            this.txtSendCmd = new System.Windows.Forms.TextBox();
            this.cboChecksum = new System.Windows.Forms.ComboBox();
            this.btnStop = new System.Windows.Forms.Button();
            this.cboFormat = new System.Windows.Forms.ComboBox();
            this.cboBaudrate = new System.Windows.Forms.ComboBox();
            this.cboProtocol = new System.Windows.Forms.ComboBox();
            this.cboComport = new System.Windows.Forms.ComboBox();
            this.ckErrorOnly = new System.Windows.Forms.CheckBox();
            this.cboClientPort = new System.Windows.Forms.ComboBox();
            this.lbSelectCom = new System.Windows.Forms.Label();
            this.lstID = new System.Windows.Forms.ListBox();
            this.tbEditPage = new System.Windows.Forms.TabPage();
            this.cboCmdSelector = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnSearch = new System.Windows.Forms.Button();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnLoad = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.btnAdd = new System.Windows.Forms.Button();
            this.lstCmd = new System.Windows.Forms.ListBox();
            this.tbDataLogger = new System.Windows.Forms.TabControl();
            this.tbLogger = new System.Windows.Forms.TabPage();
            this.btnView = new System.Windows.Forms.Button();
            this.cboReportList = new System.Windows.Forms.ComboBox();
            this.lbFileInterval = new System.Windows.Forms.Label();
            this.cboFileInterval = new System.Windows.Forms.ComboBox();
            this.ckFileName = new System.Windows.Forms.CheckBox();
            this.txtFileName = new System.Windows.Forms.TextBox();
            this.lbFileMode = new System.Windows.Forms.Label();
            this.cboFileMode = new System.Windows.Forms.ComboBox();
            this.ckPause = new System.Windows.Forms.CheckBox();
            this.ckLogToFile = new System.Windows.Forms.CheckBox();
            this.tbAbout.SuspendLayout();
            this.tbEditPage.SuspendLayout();
            this.tbDataLogger.SuspendLayout();
            this.tbLogger.SuspendLayout();
            this.SuspendLayout();
            // 
            // sbar
            // 
            this.sbar.Location = new System.Drawing.Point(0, 404);
            this.sbar.Name = "sbar";
            this.sbar.Size = new System.Drawing.Size(719, 24);
            this.sbar.TabIndex = 2;
            // 
            // cboSpan
            // 
            this.cboSpan.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboSpan.Items.AddRange(new object[] {
            "100(ms)",
            "200(ms)",
            "300(ms)",
            "500(ms)",
            "1000(ms)",
            "1500(ms)",
            "3000(ms)",
            "10000(ms)",
            "30000(ms)",
            "60000(ms)",
            "300000(ms)",
            "600000(ms)",
            "-1 (Send only one time)"});
            this.cboSpan.Location = new System.Drawing.Point(261, 185);
            this.cboSpan.Name = "cboSpan";
            this.cboSpan.Size = new System.Drawing.Size(109, 23);
            this.cboSpan.TabIndex = 157;
            // 
            // cboTimeout
            // 
            this.cboTimeout.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboTimeout.Items.AddRange(new object[] {
            "100(ms)",
            "200(ms)",
            "300(ms)",
            "500(ms)",
            "1000(ms)",
            "1500(ms)",
            "3000(ms)",
            "6000(ms)"});
            this.cboTimeout.Location = new System.Drawing.Point(261, 160);
            this.cboTimeout.Name = "cboTimeout";
            this.cboTimeout.Size = new System.Drawing.Size(109, 23);
            this.cboTimeout.TabIndex = 156;
            // 
            // clmResponseTime
            // 
            this.clmResponseTime.Text = "Response(ms)";
            this.clmResponseTime.Width = 90;
            // 
            // clmResult
            // 
            this.clmResult.Text = "Result";
            this.clmResult.Width = 50;
            // 
            // cboSlotList
            // 
            this.cboSlotList.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboSlotList.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.cboSlotList.Location = new System.Drawing.Point(261, 134);
            this.cboSlotList.Name = "cboSlotList";
            this.cboSlotList.Size = new System.Drawing.Size(109, 23);
            this.cboSlotList.TabIndex = 155;
            // 
            // btnModify
            // 
            this.btnModify.Enabled = false;
            this.btnModify.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.btnModify.Location = new System.Drawing.Point(387, 122);
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size(79, 34);
            this.btnModify.TabIndex = 154;
            this.btnModify.Text = "Modify";
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // clmCmpStr
            // 
            this.clmCmpStr.Text = "Compared Data";
            this.clmCmpStr.Width = 110;
            // 
            // clmRec
            // 
            this.clmRec.Text = "Response Data";
            this.clmRec.Width = 110;
            // 
            // lbAA
            // 
            this.lbAA.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbAA.Location = new System.Drawing.Point(119, 134);
            this.lbAA.Name = "lbAA";
            this.lbAA.Size = new System.Drawing.Size(90, 23);
            this.lbAA.TabIndex = 158;
            this.lbAA.Text = "Slot Index";
            // 
            // label3
            // 
            this.label3.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.label3.Location = new System.Drawing.Point(119, 300);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(117, 20);
            this.label3.TabIndex = 159;
            this.label3.Text = "Compare Mode";
            // 
            // clmSendCnt
            // 
            this.clmSendCnt.Text = "Sent ";
            this.clmSendCnt.Width = 70;
            // 
            // cboCmpMode
            // 
            this.cboCmpMode.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboCmpMode.Items.AddRange(new object[] {
            "Full Match",
            "Data Length (Without CR)",
            "Partial Match",
            "None"});
            this.cboCmpMode.Location = new System.Drawing.Point(261, 297);
            this.cboCmpMode.Name = "cboCmpMode";
            this.cboCmpMode.Size = new System.Drawing.Size(228, 23);
            this.cboCmpMode.TabIndex = 126;
            this.cboCmpMode.SelectedIndexChanged += new System.EventHandler(this.cboCmpMode_SelectedIndexChanged);
            // 
            // clmTimeout
            // 
            this.clmTimeout.Text = "Timeout ";
            this.clmTimeout.Width = 88;
            // 
            // clmErrorCnt
            // 
            this.clmErrorCnt.Text = "Error ";
            this.clmErrorCnt.Width = 70;
            // 
            // clmCmd
            // 
            this.clmCmd.Text = "Command";
            this.clmCmd.Width = 70;
            // 
            // clmCOM
            // 
            this.clmCOM.Text = "COM";
            this.clmCOM.Width = 40;
            // 
            // btnStart
            // 
            this.btnStart.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnStart.Location = new System.Drawing.Point(3, 7);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(63, 26);
            this.btnStart.TabIndex = 16;
            this.btnStart.Text = "Start";
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // LV
            // 
            this.LV.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.clmCOM,
            this.clmCmd,
            this.clmRec,
            this.clmCmpStr,
            this.clmResponseTime,
            this.clmResult,
            this.clmSendCnt,
            this.clmErrorCnt,
            this.clmTimeout});
            this.LV.Location = new System.Drawing.Point(0, 40);
            this.LV.Name = "LV";
            this.LV.Size = new System.Drawing.Size(703, 283);
            this.LV.TabIndex = 14;
            this.LV.UseCompatibleStateImageBehavior = false;
            this.LV.View = System.Windows.Forms.View.Details;
            // 
            // lbCmp
            // 
            this.lbCmp.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbCmp.Location = new System.Drawing.Point(119, 269);
            this.lbCmp.Name = "lbCmp";
            this.lbCmp.Size = new System.Drawing.Size(131, 23);
            this.lbCmp.TabIndex = 162;
            this.lbCmp.Text = "Compared Response";
            // 
            // lbSendCmd
            // 
            this.lbSendCmd.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbSendCmd.Location = new System.Drawing.Point(119, 241);
            this.lbSendCmd.Name = "lbSendCmd";
            this.lbSendCmd.Size = new System.Drawing.Size(107, 23);
            this.lbSendCmd.TabIndex = 163;
            this.lbSendCmd.Text = "Send Command";
            // 
            // lbTimeout
            // 
            this.lbTimeout.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbTimeout.Location = new System.Drawing.Point(119, 159);
            this.lbTimeout.Name = "lbTimeout";
            this.lbTimeout.Size = new System.Drawing.Size(90, 23);
            this.lbTimeout.TabIndex = 164;
            this.lbTimeout.Text = "Timeout (ms)";
            // 
            // tbAbout
            // 
            this.tbAbout.Controls.Add(this.lstAbout);
            this.tbAbout.Location = new System.Drawing.Point(4, 23);
            this.tbAbout.Name = "tbAbout";
            this.tbAbout.Size = new System.Drawing.Size(706, 381);
            this.tbAbout.TabIndex = 2;
            this.tbAbout.Text = "About";
            this.tbAbout.UseVisualStyleBackColor = true;
            // 
            // lstAbout
            // 
            this.lstAbout.Location = new System.Drawing.Point(3, 3);
            this.lstAbout.Name = "lstAbout";
            this.lstAbout.Size = new System.Drawing.Size(695, 355);
            this.lstAbout.TabIndex = 1;
            // 
            // lbSpan
            // 
            this.lbSpan.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbSpan.Location = new System.Drawing.Point(119, 185);
            this.lbSpan.Name = "lbSpan";
            this.lbSpan.Size = new System.Drawing.Size(131, 20);
            this.lbSpan.TabIndex = 165;
            this.lbSpan.Text = "Delay for Next (ms)";
            // 
            // lbFormat
            // 
            this.lbFormat.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbFormat.Location = new System.Drawing.Point(119, 82);
            this.lbFormat.Name = "lbFormat";
            this.lbFormat.Size = new System.Drawing.Size(90, 23);
            this.lbFormat.TabIndex = 166;
            this.lbFormat.Text = "Data Format";
            // 
            // lbChecksum
            // 
            this.lbChecksum.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbChecksum.Location = new System.Drawing.Point(119, 108);
            this.lbChecksum.Name = "lbChecksum";
            this.lbChecksum.Size = new System.Drawing.Size(90, 23);
            this.lbChecksum.TabIndex = 167;
            this.lbChecksum.Text = "Checksum";
            // 
            // lbBaudrate
            // 
            this.lbBaudrate.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbBaudrate.Location = new System.Drawing.Point(119, 56);
            this.lbBaudrate.Name = "lbBaudrate";
            this.lbBaudrate.Size = new System.Drawing.Size(90, 23);
            this.lbBaudrate.TabIndex = 168;
            this.lbBaudrate.Text = "Baud Rate";
            // 
            // opDlg
            // 
            this.opDlg.FileName = "Cmd_Config";
            this.opDlg.Filter = "*.txt | *.csv";
            // 
            // svDlg
            // 
            this.svDlg.FileName = "Cmd_Config";
            this.svDlg.Filter = "*.txt | *.csv";
            // 
            // lbProtocol
            // 
            this.lbProtocol.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbProtocol.Location = new System.Drawing.Point(119, 30);
            this.lbProtocol.Name = "lbProtocol";
            this.lbProtocol.Size = new System.Drawing.Size(90, 23);
            this.lbProtocol.TabIndex = 169;
            this.lbProtocol.Text = "Protocol";
            // 
            // lbComport
            // 
            this.lbComport.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbComport.Location = new System.Drawing.Point(119, 5);
            this.lbComport.Name = "lbComport";
            this.lbComport.Size = new System.Drawing.Size(90, 23);
            this.lbComport.TabIndex = 170;
            this.lbComport.Text = "COM Port";
            // 
            // txtCmpResponse
            // 
            this.txtCmpResponse.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.txtCmpResponse.Location = new System.Drawing.Point(261, 268);
            this.txtCmpResponse.Name = "txtCmpResponse";
            this.txtCmpResponse.Size = new System.Drawing.Size(228, 25);
            this.txtCmpResponse.TabIndex = 120;
            this.txtCmpResponse.Text = "!017060";
            // 
            // txtSendCmd
            // 
            this.txtSendCmd.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.txtSendCmd.Location = new System.Drawing.Point(261, 239);
            this.txtSendCmd.Name = "txtSendCmd";
            this.txtSendCmd.Size = new System.Drawing.Size(228, 25);
            this.txtSendCmd.TabIndex = 119;
            this.txtSendCmd.Text = "$01M";
            // 
            // cboChecksum
            // 
            this.cboChecksum.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboChecksum.Items.AddRange(new object[] {
            "Disable",
            "Enable"});
            this.cboChecksum.Location = new System.Drawing.Point(261, 108);
            this.cboChecksum.Name = "cboChecksum";
            this.cboChecksum.Size = new System.Drawing.Size(109, 23);
            this.cboChecksum.TabIndex = 117;
            // 
            // btnStop
            // 
            this.btnStop.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnStop.Location = new System.Drawing.Point(70, 8);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(61, 26);
            this.btnStop.TabIndex = 17;
            this.btnStop.Text = "Stop";
            this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
            // 
            // cboFormat
            // 
            this.cboFormat.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboFormat.Items.AddRange(new object[] {
            "N,8,1",
            "N,8,2",
            "E,8,1",
            "O,8,1"});
            this.cboFormat.Location = new System.Drawing.Point(261, 82);
            this.cboFormat.Name = "cboFormat";
            this.cboFormat.Size = new System.Drawing.Size(109, 23);
            this.cboFormat.TabIndex = 116;
            // 
            // cboBaudrate
            // 
            this.cboBaudrate.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboBaudrate.Items.AddRange(new object[] {
            "115200",
            "57600",
            "38400",
            "19200",
            "9600",
            "4800",
            "2400",
            "1200"});
            this.cboBaudrate.Location = new System.Drawing.Point(261, 56);
            this.cboBaudrate.Name = "cboBaudrate";
            this.cboBaudrate.Size = new System.Drawing.Size(109, 23);
            this.cboBaudrate.TabIndex = 115;
            // 
            // cboProtocol
            // 
            this.cboProtocol.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboProtocol.Items.AddRange(new object[] {
            "DCON",
            "Modbus RTU",
            "Modbus ASCII"});
            this.cboProtocol.Location = new System.Drawing.Point(261, 30);
            this.cboProtocol.Name = "cboProtocol";
            this.cboProtocol.Size = new System.Drawing.Size(109, 23);
            this.cboProtocol.TabIndex = 114;
            // 
            // cboComport
            // 
            this.cboComport.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboComport.Location = new System.Drawing.Point(261, 5);
            this.cboComport.Name = "cboComport";
            this.cboComport.Size = new System.Drawing.Size(109, 23);
            this.cboComport.TabIndex = 113;
            // 
            // ckErrorOnly
            // 
            this.ckErrorOnly.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ckErrorOnly.Location = new System.Drawing.Point(335, 10);
            this.ckErrorOnly.Name = "ckErrorOnly";
            this.ckErrorOnly.Size = new System.Drawing.Size(128, 23);
            this.ckErrorOnly.TabIndex = 19;
            this.ckErrorOnly.Text = "Log Error Only";
            // 
            // cboClientPort
            // 
            this.cboClientPort.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboClientPort.Location = new System.Drawing.Point(6, 18);
            this.cboClientPort.Name = "cboClientPort";
            this.cboClientPort.Size = new System.Drawing.Size(99, 23);
            this.cboClientPort.TabIndex = 99;
            this.cboClientPort.SelectedIndexChanged += new System.EventHandler(this.cboClientPort_SelectedIndexChanged);
            // 
            // lbSelectCom
            // 
            this.lbSelectCom.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbSelectCom.Location = new System.Drawing.Point(6, 2);
            this.lbSelectCom.Name = "lbSelectCom";
            this.lbSelectCom.Size = new System.Drawing.Size(96, 20);
            this.lbSelectCom.TabIndex = 171;
            this.lbSelectCom.Text = "COM Port";
            // 
            // lstID
            // 
            this.lstID.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lstID.ItemHeight = 15;
            this.lstID.Location = new System.Drawing.Point(6, 67);
            this.lstID.Name = "lstID";
            this.lstID.Size = new System.Drawing.Size(96, 304);
            this.lstID.TabIndex = 98;
            this.lstID.SelectedIndexChanged += new System.EventHandler(this.lstID_SelectedIndexChanged);
            // 
            // tbEditPage
            // 
            this.tbEditPage.Controls.Add(this.cboCmdSelector);
            this.tbEditPage.Controls.Add(this.label1);
            this.tbEditPage.Controls.Add(this.btnSearch);
            this.tbEditPage.Controls.Add(this.cboSpan);
            this.tbEditPage.Controls.Add(this.cboTimeout);
            this.tbEditPage.Controls.Add(this.cboSlotList);
            this.tbEditPage.Controls.Add(this.btnModify);
            this.tbEditPage.Controls.Add(this.lbAA);
            this.tbEditPage.Controls.Add(this.label3);
            this.tbEditPage.Controls.Add(this.cboCmpMode);
            this.tbEditPage.Controls.Add(this.lbCmp);
            this.tbEditPage.Controls.Add(this.lbSendCmd);
            this.tbEditPage.Controls.Add(this.lbTimeout);
            this.tbEditPage.Controls.Add(this.lbSpan);
            this.tbEditPage.Controls.Add(this.lbFormat);
            this.tbEditPage.Controls.Add(this.lbChecksum);
            this.tbEditPage.Controls.Add(this.lbBaudrate);
            this.tbEditPage.Controls.Add(this.lbProtocol);
            this.tbEditPage.Controls.Add(this.lbComport);
            this.tbEditPage.Controls.Add(this.txtCmpResponse);
            this.tbEditPage.Controls.Add(this.txtSendCmd);
            this.tbEditPage.Controls.Add(this.cboChecksum);
            this.tbEditPage.Controls.Add(this.cboFormat);
            this.tbEditPage.Controls.Add(this.cboBaudrate);
            this.tbEditPage.Controls.Add(this.cboProtocol);
            this.tbEditPage.Controls.Add(this.cboComport);
            this.tbEditPage.Controls.Add(this.cboClientPort);
            this.tbEditPage.Controls.Add(this.lbSelectCom);
            this.tbEditPage.Controls.Add(this.lstID);
            this.tbEditPage.Controls.Add(this.btnSave);
            this.tbEditPage.Controls.Add(this.btnLoad);
            this.tbEditPage.Controls.Add(this.btnRemove);
            this.tbEditPage.Controls.Add(this.btnAdd);
            this.tbEditPage.Controls.Add(this.lstCmd);
            this.tbEditPage.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.tbEditPage.Location = new System.Drawing.Point(4, 23);
            this.tbEditPage.Name = "tbEditPage";
            this.tbEditPage.Size = new System.Drawing.Size(706, 381);
            this.tbEditPage.TabIndex = 0;
            this.tbEditPage.Text = "Edit Command";
            this.tbEditPage.UseVisualStyleBackColor = true;
            // 
            // cboCmdSelector
            // 
            this.cboCmdSelector.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboCmdSelector.Items.AddRange(new object[] {
            "Get Module Name"});
            this.cboCmdSelector.Location = new System.Drawing.Point(261, 212);
            this.cboCmdSelector.Name = "cboCmdSelector";
            this.cboCmdSelector.Size = new System.Drawing.Size(228, 23);
            this.cboCmdSelector.TabIndex = 174;
            this.cboCmdSelector.Text = "Command Reference";
            this.cboCmdSelector.SelectedIndexChanged += new System.EventHandler(this.cboCmdSelector_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.label1.Location = new System.Drawing.Point(119, 212);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(131, 23);
            this.label1.TabIndex = 173;
            this.label1.Text = "Command Reference";
            // 
            // btnSearch
            // 
            this.btnSearch.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.btnSearch.Location = new System.Drawing.Point(8, 42);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(93, 24);
            this.btnSearch.TabIndex = 172;
            this.btnSearch.Text = "Start Search";
            this.btnSearch.Click += new System.EventHandler(this.btnSearch_Click);
            // 
            // btnSave
            // 
            this.btnSave.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.btnSave.Location = new System.Drawing.Point(387, 159);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(79, 34);
            this.btnSave.TabIndex = 57;
            this.btnSave.Text = "Save ";
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnLoad
            // 
            this.btnLoad.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.btnLoad.Location = new System.Drawing.Point(387, 5);
            this.btnLoad.Name = "btnLoad";
            this.btnLoad.Size = new System.Drawing.Size(79, 34);
            this.btnLoad.TabIndex = 56;
            this.btnLoad.Text = "Load ";
            this.btnLoad.Click += new System.EventHandler(this.btnLoad_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.btnRemove.Location = new System.Drawing.Point(387, 42);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(79, 34);
            this.btnRemove.TabIndex = 23;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.btnAdd.Location = new System.Drawing.Point(387, 82);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(79, 34);
            this.btnAdd.TabIndex = 22;
            this.btnAdd.Text = "Add >>";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // lstCmd
            // 
            this.lstCmd.HorizontalScrollbar = true;
            this.lstCmd.Location = new System.Drawing.Point(495, 2);
            this.lstCmd.Name = "lstCmd";
            this.lstCmd.ScrollAlwaysVisible = true;
            this.lstCmd.Size = new System.Drawing.Size(208, 368);
            this.lstCmd.TabIndex = 14;
            this.lstCmd.SelectedIndexChanged += new System.EventHandler(this.lstCmd_SelectedIndexChanged);
            // 
            // tbDataLogger
            // 
            this.tbDataLogger.Controls.Add(this.tbEditPage);
            this.tbDataLogger.Controls.Add(this.tbLogger);
            this.tbDataLogger.Controls.Add(this.tbAbout);
            this.tbDataLogger.Font = new System.Drawing.Font("PMingLiU", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.tbDataLogger.Location = new System.Drawing.Point(5, 4);
            this.tbDataLogger.Name = "tbDataLogger";
            this.tbDataLogger.SelectedIndex = 0;
            this.tbDataLogger.Size = new System.Drawing.Size(714, 408);
            this.tbDataLogger.TabIndex = 1;
            // 
            // tbLogger
            // 
            this.tbLogger.Controls.Add(this.btnView);
            this.tbLogger.Controls.Add(this.cboReportList);
            this.tbLogger.Controls.Add(this.lbFileInterval);
            this.tbLogger.Controls.Add(this.cboFileInterval);
            this.tbLogger.Controls.Add(this.ckFileName);
            this.tbLogger.Controls.Add(this.txtFileName);
            this.tbLogger.Controls.Add(this.lbFileMode);
            this.tbLogger.Controls.Add(this.cboFileMode);
            this.tbLogger.Controls.Add(this.ckPause);
            this.tbLogger.Controls.Add(this.ckLogToFile);
            this.tbLogger.Controls.Add(this.ckErrorOnly);
            this.tbLogger.Controls.Add(this.btnStop);
            this.tbLogger.Controls.Add(this.btnStart);
            this.tbLogger.Controls.Add(this.LV);
            this.tbLogger.Location = new System.Drawing.Point(4, 23);
            this.tbLogger.Name = "tbLogger";
            this.tbLogger.Size = new System.Drawing.Size(706, 381);
            this.tbLogger.TabIndex = 1;
            this.tbLogger.Text = "Data Logger";
            this.tbLogger.UseVisualStyleBackColor = true;
            // 
            // btnView
            // 
            this.btnView.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.btnView.Location = new System.Drawing.Point(642, 7);
            this.btnView.Name = "btnView";
            this.btnView.Size = new System.Drawing.Size(61, 26);
            this.btnView.TabIndex = 169;
            this.btnView.Text = "View";
            this.btnView.Click += new System.EventHandler(this.btnView_Click);
            // 
            // cboReportList
            // 
            this.cboReportList.FormattingEnabled = true;
            this.cboReportList.Location = new System.Drawing.Point(471, 10);
            this.cboReportList.Name = "cboReportList";
            this.cboReportList.Size = new System.Drawing.Size(170, 21);
            this.cboReportList.TabIndex = 168;
            // 
            // lbFileInterval
            // 
            this.lbFileInterval.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbFileInterval.Location = new System.Drawing.Point(257, 352);
            this.lbFileInterval.Name = "lbFileInterval";
            this.lbFileInterval.Size = new System.Drawing.Size(189, 20);
            this.lbFileInterval.TabIndex = 166;
            this.lbFileInterval.Text = "Interval to Change File Name";
            // 
            // cboFileInterval
            // 
            this.cboFileInterval.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboFileInterval.Items.AddRange(new object[] {
            "1 Hr",
            "6 Hr",
            "12 Hr",
            "24 Hr",
            "48 Hr",
            "72 Hr",
            "Endless"});
            this.cboFileInterval.Location = new System.Drawing.Point(470, 349);
            this.cboFileInterval.Name = "cboFileInterval";
            this.cboFileInterval.Size = new System.Drawing.Size(109, 23);
            this.cboFileInterval.TabIndex = 165;
            // 
            // ckFileName
            // 
            this.ckFileName.Checked = true;
            this.ckFileName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckFileName.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.ckFileName.Location = new System.Drawing.Point(3, 329);
            this.ckFileName.Name = "ckFileName";
            this.ckFileName.Size = new System.Drawing.Size(139, 17);
            this.ckFileName.TabIndex = 164;
            this.ckFileName.Text = "Use Default Name";
            this.ckFileName.CheckedChanged += new System.EventHandler(this.ckFileName_CheckedChanged);
            // 
            // txtFileName
            // 
            this.txtFileName.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.txtFileName.Location = new System.Drawing.Point(3, 349);
            this.txtFileName.Name = "txtFileName";
            this.txtFileName.Size = new System.Drawing.Size(228, 25);
            this.txtFileName.TabIndex = 163;
            this.txtFileName.Text = " Default(Logger_mm_dd_hh.csv style)";
            // 
            // lbFileMode
            // 
            this.lbFileMode.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.lbFileMode.Location = new System.Drawing.Point(259, 330);
            this.lbFileMode.Name = "lbFileMode";
            this.lbFileMode.Size = new System.Drawing.Size(107, 16);
            this.lbFileMode.TabIndex = 167;
            this.lbFileMode.Text = "Saved File Mode";
            // 
            // cboFileMode
            // 
            this.cboFileMode.Font = new System.Drawing.Font("PMingLiU", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 136);
            this.cboFileMode.Items.AddRange(new object[] {
            "Overwrite",
            "Append"});
            this.cboFileMode.Location = new System.Drawing.Point(470, 326);
            this.cboFileMode.Name = "cboFileMode";
            this.cboFileMode.Size = new System.Drawing.Size(109, 23);
            this.cboFileMode.TabIndex = 162;
            // 
            // ckPause
            // 
            this.ckPause.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ckPause.Location = new System.Drawing.Point(135, 10);
            this.ckPause.Name = "ckPause";
            this.ckPause.Size = new System.Drawing.Size(71, 23);
            this.ckPause.TabIndex = 21;
            this.ckPause.Text = "Pause";
            this.ckPause.CheckedChanged += new System.EventHandler(this.ckPause_CheckedChanged);
            // 
            // ckLogToFile
            // 
            this.ckLogToFile.Checked = true;
            this.ckLogToFile.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckLogToFile.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            this.ckLogToFile.Location = new System.Drawing.Point(219, 10);
            this.ckLogToFile.Name = "ckLogToFile";
            this.ckLogToFile.Size = new System.Drawing.Size(103, 23);
            this.ckLogToFile.TabIndex = 20;
            this.ckLogToFile.Text = "Log To File";
            // 
            // frm_Logger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(719, 428);
            this.Controls.Add(this.sbar);
            this.Controls.Add(this.tbDataLogger);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frm_Logger";
            this.Text = "Tool for Command Data Logger";
            this.Load += new System.EventHandler(this.frm_Logger_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_Logger_FormClosing);
            this.tbAbout.ResumeLayout(false);
            this.tbEditPage.ResumeLayout(false);
            this.tbEditPage.PerformLayout();
            this.tbDataLogger.ResumeLayout(false);
            this.tbLogger.ResumeLayout(false);
            this.tbLogger.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.StatusBar sbar;
        private System.Windows.Forms.ComboBox cboSpan;
        private System.Windows.Forms.ComboBox cboTimeout;
        private System.Windows.Forms.ColumnHeader clmResponseTime;
        private System.Windows.Forms.ColumnHeader clmResult;
        private System.Windows.Forms.ComboBox cboSlotList;
        private System.Windows.Forms.Button btnModify;
        private System.Windows.Forms.ColumnHeader clmCmpStr;
        private System.Windows.Forms.ColumnHeader clmRec;
        private System.Windows.Forms.Label lbAA;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ColumnHeader clmSendCnt;
        private System.Windows.Forms.ComboBox cboCmpMode;
        private System.Windows.Forms.ColumnHeader clmTimeout;
        private System.Windows.Forms.ColumnHeader clmErrorCnt;
        private System.Windows.Forms.ColumnHeader clmCmd;
        private System.Windows.Forms.ColumnHeader clmCOM;
        private System.Windows.Forms.Button btnStart;
        /// <summary>
        /// The column order is COM, Command, Response, Compared, Response time, Result, Sent,
        /// Error, Timeout; runMonitor updates sub-items 2 and 4 to 8 by these positions.
        /// </summary>
        private System.Windows.Forms.ListView LV;
        private System.Windows.Forms.Label lbCmp;
        private System.Windows.Forms.Label lbSendCmd;
        private System.Windows.Forms.Label lbTimeout;
        private System.Windows.Forms.TabPage tbAbout;
        private System.Windows.Forms.ListBox lstAbout;
        private System.Windows.Forms.Label lbSpan;
        private System.Windows.Forms.Label lbFormat;
        private System.Windows.Forms.Label lbChecksum;
        private System.Windows.Forms.Label lbBaudrate;
        private System.Windows.Forms.OpenFileDialog opDlg;
        private System.Windows.Forms.SaveFileDialog svDlg;
        private System.Windows.Forms.Label lbProtocol;
        private System.Windows.Forms.Label lbComport;
        private System.Windows.Forms.TextBox txtCmpResponse;
        private System.Windows.Forms.TextBox txtSendCmd;
        private System.Windows.Forms.ComboBox cboChecksum;
        private System.Windows.Forms.Button btnStop;
        private System.Windows.Forms.ComboBox cboFormat;
        private System.Windows.Forms.ComboBox cboBaudrate;
        private System.Windows.Forms.ComboBox cboProtocol;
        /// <summary>
        /// Items are "COMn" names; Add, Modify and UpdateFunction parse the number after the third
        /// character.
        /// </summary>
        private System.Windows.Forms.ComboBox cboComport;
        private System.Windows.Forms.CheckBox ckErrorOnly;
        private System.Windows.Forms.ComboBox cboClientPort;
        private System.Windows.Forms.Label lbSelectCom;
        private System.Windows.Forms.ListBox lstID;
        private System.Windows.Forms.TabPage tbEditPage;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnLoad;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.ListBox lstCmd;
        private System.Windows.Forms.TabControl tbDataLogger;
        private System.Windows.Forms.TabPage tbLogger;
        /// <summary>
        /// runMonitor reads this at the start of every pass.
        /// </summary>
        private System.Windows.Forms.CheckBox ckPause;
        /// <summary>
        /// Read at Start to open the log, and again for each row.
        /// </summary>
        private System.Windows.Forms.CheckBox ckLogToFile;
        private System.Windows.Forms.Label lbFileInterval;
        private System.Windows.Forms.ComboBox cboFileInterval;
        private System.Windows.Forms.CheckBox ckFileName;
        private System.Windows.Forms.TextBox txtFileName;
        private System.Windows.Forms.Label lbFileMode;
        private System.Windows.Forms.ComboBox cboFileMode;
        private System.Windows.Forms.Button btnSearch;
        private System.Windows.Forms.ComboBox cboCmdSelector;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Holds log file names added by runMonitor; btnView opens the selected one from
        /// reportPath.
        /// </summary>
        private System.Windows.Forms.ComboBox cboReportList;
        private System.Windows.Forms.Button btnView;

    }
}
