/*
 * Checks the logger dialog end to end through the Dialog helpers. Each test writes a module table,
 * runs its steps inside the shown dialog and fills the command list with Add. It then lets Start
 * run for a set time and reads back both the ListView rows and the CSV log chosen in the report
 * list. In rows, index 5 is Result and 6 is Send Count; in the log, 7 is Compare Mode and 9 is
 * Send Count.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using CommuIO;
using LANNOTRA;
using Xunit;

public class LoggerTests
{
    /// <summary>
    /// Header line of a log file; appending writes it again before the new run's lines.
    /// </summary>
    const string Header = "Time,Command Index,COM,Command,Response Data,Compared Data,Response Time,Compare Mode,Result,Send Count,Compared Error Count,Timeout Count";

    /// <summary>
    /// Runs the steps in a dialog whose COM1 holds a 7060 at address 01 (115200, N81, no checksum).
    /// </summary>
    static void WithModuleOnCom1(Action<frm_Logger> steps)
    {
        // Module line fields, as the search tests read them back: port, hex address, baud, format,
        // checksum flag, module name.
        Dialog.Modules(0, "COM1 01 115200 N81 0 7060");
        Dialog.Run(form =>
        {
            // Add finds the port by exact text, so the boxes must hold COM names.
            form.ComPorts("COM1");
            steps(form);
        });
    }

    [Fact]
    public void Start_sends_each_command_until_Stop_and_logs_every_reply_with_its_result_and_counts()
    {
        // COM2's module uses 19200 baud, E81 and checksum 1, so its Add passes matching baud,
        // format and checksum indexes.
        Dialog.Modules(0, "COM1 01 115200 N81 0 7060", "COM2 05 19200 E81 1 7012");
        Dialog.Run(form =>
        {
            form.ComPorts("COM1", "COM2");
            form.Add("COM1", "$01M", "!017060");
            form.Add("COM2", "$052", "!05000700", baud: "19200", format: 2, checksum: 1);
            // Same command as the first but with span index 12; the asserts below expect it to be
            // sent only once in 700 ms while the others repeat.
            form.Add("COM1", "$01M", "!017060", span: 12);
            form.StartAndStop(700);

            string[][] rows = form.Rows();
            Assert.Equal(3, rows.Length);
            Assert.Equal("1", rows[2][6]);
            // Every other count is checked against this Send Count, so both repeating commands
            // must be sent equally often.
            int sent = int.Parse(rows[0][6]);
            Assert.True(sent >= 2);
            Assert.Equal(new[] { "COM1", "$01M", "!017060", "!017060" }, rows[0].Take(4));
            Assert.Equal(new[] { "True", sent.ToString(), "0", "0" }, rows[0].Skip(5));
            // The COM2 module answers !05000740, so Full Match against !05000700 fails on each
            // send and its error count equals its send count.
            Assert.Equal(new[] { "COM2", "$052", "!05000740", "!05000700" }, rows[1].Take(4));
            Assert.Equal(new[] { "False", sent.ToString(), sent.ToString(), "0" }, rows[1].Skip(5));

            string[][] log = form.LogFile();
            Assert.Equal(Header, string.Join(",", log[0]));
            // One header, one line per send of each repeating command and one for the span
            // command: sent = 3 gives 1 + 6 + 1 = 8 lines.
            Assert.Equal(1 + 2 * sent + 1, log.Length);
            // The last two lines are the final round's, in command order; Skip(1) passes the time
            // column, and the empty last field comes from a trailing comma.
            Assert.Equal(new[] { "0", "COM1", "$01M", "!017060", "!017060" }, log[log.Length - 2].Skip(1).Take(5));
            Assert.Equal(new[] { "Full Match", "True", sent.ToString(), "0", "0", "" }, log[log.Length - 2].Skip(7));
            Assert.Equal(new[] { "1", "COM2", "$052", "!05000740", "!05000700" }, log[log.Length - 1].Skip(1).Take(5));
            Assert.Equal(new[] { "Full Match", "False", sent.ToString(), sent.ToString(), "0", "" }, log[log.Length - 1].Skip(7));
        });
    }

    [Fact]
    public void Each_compare_mode_decides_the_result_and_a_missing_reply_counts_as_a_timeout()
    {
        WithModuleOnCom1(form =>
        {
            // Mode 1 compares the reply's length with the number given: !017060 has 7 characters,
            // so 7 passes and 6 fails, and the last row's non-number text fails.
            form.Add("COM1", "$01M", "7", mode: 1);
            form.Add("COM1", "$01M", "6", mode: 1);
            // Mode 2 passes when the text appears inside the reply.
            form.Add("COM1", "$01M", "7060", mode: 2);
            form.Add("COM1", "$01M", "7017", mode: 2);
            form.Add("COM1", "$01M", "", mode: 3);
            // No module answers at 09, so this row shows Timeout Error as its response and its
            // Timeout Count equals its Send Count.
            form.Add("COM1", "$09M", "!097060");
            form.Add("COM1", "$01M", "Input Data Length", mode: 1);
            form.StartAndStop(100);

            string[][] rows = form.Rows();
            Assert.Equal(new[] { "True", "False", "True", "False", "True", "False", "False" }, rows.Select(r => r[5]));
            Assert.Equal("Timeout Error", rows[5][2]);
            Assert.Equal(rows[5][6], rows[5][8]);
            // The first round's log lines name each mode; the seventh command's line is not
            // checked.
            Assert.Equal(new[] { "String Length Match", "String Length Match", "Partial Match", "Partial Match", "No Compared", "Full Match" },
                form.LogFile().Skip(1).Take(6).Select(l => l[7]));
        });
    }

    [Fact]
    public void Append_keeps_the_earlier_run_and_Log_Error_Only_writes_only_failed_rows()
    {
        WithModuleOnCom1(form =>
        {
            form.Add("COM1", "$01M", "!017060");
            form.Add("COM1", "$01M", "!017017");
            // 100 ms allows one round here: a header plus two lines.
            form.StartAndStop(100);
            string[][] first = form.LogFile();
            Assert.Equal(3, first.Length);

            // File mode index 1 appends to the same file, as the equal first three lines below
            // show.
            form.Get<ComboBox>("cboFileMode").SelectedIndex = 1;
            form.Get<CheckBox>("ckErrorOnly").Checked = true;
            form.StartAndStop(100);
            string[][] log = form.LogFile();
            Assert.Equal(first.Select(l => string.Join(",", l)), log.Take(3).Select(l => string.Join(",", l)));
            Assert.Equal(Header, string.Join(",", log[3]));
            Assert.True(log.Length > 4);
            // With Log Error Only, only lines of the failing command, whose expected text is
            // !017017, follow the new header.
            Assert.All(log.Skip(4), l => Assert.Equal("!017017", l[5]));
        });
    }

    [Fact]
    public void Modbus_RTU_and_ASCII_commands_get_their_replies()
    {
        WithModuleOnCom1(form =>
        {
            // Protocol index 1 is Modbus RTU and 2 Modbus ASCII; the expected texts are the whole
            // replies as the response column shows them.
            form.Add("COM1", "010300000002", "010304000000013BF3", protocol: 1);
            form.Add("COM1", "010300000002", ":01030400000001F7", protocol: 2);
            form.StartAndStop(100);

            string[][] rows = form.Rows();
            Assert.Equal(new[] { "010304000000013BF3", ":01030400000001F7" }, rows.Select(r => r[2]));
            Assert.Equal(new[] { "True", "True" }, rows.Select(r => r[5]));
        });
    }

    [Fact]
    public void A_port_that_does_not_open_stops_Start_with_every_port_closed()
    {
        WithModuleOnCom1(form =>
        {
            form.Add("COM1", "$01M", "!017060");
            form.Add("COM7", "$01M", "!017060");
            // COM7 is not in the port boxes, so Start shows one box captioned Error, which
            // Dialog.Answer closes, and no rows appear.
            form.Press("btnStart");

            Assert.Equal(new[] { "Error" }, Dialog.Captions);
            Assert.Empty(form.Rows());
            Assert.True(form.Get<Button>("btnStart").Enabled);
            // COM1 must be left usable: a fresh CIO on port 1 sends $01M directly and doDCONCmd
            // must return 1.
            CIO io = new CIO();
            io.usePort = 1;
            string rec = null;
            short byteCnt = 0, sendCnt = 0;
            Assert.Equal(1, IOAPI.doDCONCmd(io, new CmdDebug("x"), ref byteCnt, "$01M", ref rec, ref sendCnt));
        });
    }

    [Fact]
    public void A_Modbus_command_that_is_not_hex_is_reported_and_ends_the_run_so_that_the_next_run_logs()
    {
        // The exception event is static, so the handler is removed in finally even when an assert
        // fails.
        string raised = null;
        EventCenter.ExceptionHandler onException = (source, message) => raised = source;
        EventCenter.ExceptionEvent += onException;
        try
        {
            WithModuleOnCom1(form =>
            {
                form.Add("COM1", "01G3", "", protocol: 1);
                Stopwatch watch = Stopwatch.StartNew();
                // The run must end by itself on the bad command, well before the 3000 ms Stop
                // timer, which is disposed once Press returns.
                form.StartAndStop(3000);
                Assert.True(watch.ElapsedMilliseconds < 2000);
                Assert.Empty(form.Rows());

                // Stop is pressed and the bad command removed before a good one is added; that run
                // must then yield one passing row.
                form.Press("btnStop");
                form.Get<ListBox>("lstCmd").SelectedIndex = 0;
                form.Press("btnRemove");
                form.Add("COM1", "$01M", "!017060");
                form.StartAndStop(100);
                Assert.Equal("True", form.Rows().Single()[5]);
            });
        }
        finally
        {
            EventCenter.ExceptionEvent -= onException;
        }
        // Checked after Run returns: the event's source text names the format error.
        Assert.Equal("Command String Format Error", raised);
    }

    [Fact]
    public void Closing_the_dialog_during_a_run_ends_it_with_the_rows_sent_in_the_log()
    {
        WithModuleOnCom1(form =>
        {
            form.Add("COM1", "$01M", "!017060");
            form.StartAndStop(300, close: true);

            string[][] log = form.LogFile();
            Assert.Equal(Header, string.Join(",", log[0]));
            // One command, so the log is the header plus one line per send: a Send Count of 4
            // means 5 lines.
            Assert.Equal(1 + int.Parse(form.Rows().Single()[6]), log.Length);
        });
    }

    [Fact]
    public void View_reads_a_log_back_into_the_list()
    {
        WithModuleOnCom1(form =>
        {
            form.Add("COM1", "$01M", "!017060");
            form.StartAndStop(300);
            // Clearing the list first shows that View fills it from the file alone.
            form.Get<ListView>("LV").Items.Clear();
            form.Press("btnView");

            string[][] log = form.LogFile();
            string[][] rows = form.Rows();
            Assert.Equal(log.Length - 1, rows.Length);
            // Log columns shown in a row; time, command index and compare mode are left out.
            int[] columns = { 2, 3, 4, 5, 6, 8, 9, 10, 11 };
            Assert.Equal(columns.Select(c => log[log.Length - 1][c]), rows[rows.Length - 1]);

            // A run started without Log To File, the box checked during it, writes and lists no log.
            form.Get<CheckBox>("ckFileName").Checked = false;
            form.Get<TextBox>("txtFileName").Text = "nolog";
            form.Get<CheckBox>("ckLogToFile").Checked = false;
            // This WinForms timer fires from the run's own event pumping, 50 ms after Start.
            using (Timer check = new Timer { Interval = 50 })
            {
                check.Tick += (s, e) => { check.Stop(); form.Get<CheckBox>("ckLogToFile").Checked = true; };
                check.Start();
                form.StartAndStop(300);
            }
            // The report list still holds only the first log, so View shows the same rows as
            // before.
            Assert.Single(form.Get<ComboBox>("cboReportList").Items);
            form.Press("btnView");
            Assert.Equal(rows.Length, form.Rows().Length);
        });
    }
}
