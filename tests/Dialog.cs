using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using LANNOTRA;
using Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the dialog as the host shows it, through Logger_W32.Execute: the steps run inside the
/// dialog's message loop, as a person's clicks would. Message boxes are closed and their captions
/// kept; a file dialog is answered with FileName, or cancelled when it is null.
/// </summary>
static class Dialog
{
    public static readonly string AppPath = FileUtil.GetAppPath();
    public static List<string> Captions = new List<string>();
    public static string FileName = "";

    public static void Run(Action<frm_Logger> steps)
    {
        Exception failure = null;
        bool started = false;
        Captions.Clear();
        ThreadExceptionEventHandler onError = (s, e) => failure = failure ?? e.Exception;
        EventHandler idle = (s, e) =>
        {
            frm_Logger form = Application.OpenForms.OfType<frm_Logger>().LastOrDefault();
            if (started || form == null) return;
            started = true;
            try { steps(form); }
            catch (Exception ex) { failure = ex; }
            form.Close();
            // A FormClosing handler that throws leaves the dialog open.
            if (form.Visible) form.Dispose();
        };
        Application.ThreadException += onError;
        Application.Idle += Answer;
        Application.Idle += idle;
        try { new Logger_W32().Execute(new CIO(), false); }
        finally
        {
            Application.Idle -= idle;
            Application.Idle -= Answer;
            Application.ThreadException -= onError;
        }
        if (failure != null) ExceptionDispatchInfo.Capture(failure).Throw();
    }

    /// <summary>
    /// Closes message boxes and answers file dialogs; an Application.Idle handler, since Idle comes
    /// in every modal loop (a timer would slow the search's event pumping).
    /// </summary>
    public static void Answer(object sender, EventArgs e)
    {
        foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
        {
            if (f is frm_Logger) continue;
            if (f.GetType().Name == "MessageBoxForm")
            {
                Captions.Add(f.Text);
                f.Close();
                continue;
            }
            foreach (Control c in f.Controls)
                if (c is ComboBox && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList) c.Text = FileName ?? "";
            foreach (Control c in f.Controls)
                if (c is Button && (FileName == null ? c.Text == "Cancel" : c.Text == "Save" || c.Text == "Open")) ((Button)c).PerformClick();
        }
    }

    public static T Get<T>(this frm_Logger form, string name)
    {
        return (T)typeof(frm_Logger).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
    }

    /// <summary>
    /// Shows the button's tab, then presses it.
    /// </summary>
    public static void Press(this frm_Logger form, string button)
    {
        Button b = form.Get<Button>(button);
        form.Get<TabControl>("tbDataLogger").SelectedTab = (TabPage)b.Parent;
        b.PerformClick();
    }

    /// <summary>
    /// Presses Start, and Stop (or the window's close box, with close) ms later from the run loop's
    /// event pumping (unless the run ended first).
    /// </summary>
    public static void StartAndStop(this frm_Logger form, int ms, bool close = false)
    {
        using (System.Windows.Forms.Timer stop = new System.Windows.Forms.Timer { Interval = ms })
        {
            stop.Tick += (s, e) =>
            {
                stop.Stop();
                if (close) form.Close();
                else form.Press("btnStop");
            };
            stop.Start();
            form.Press("btnStart");
        }
    }

    /// <summary>
    /// The ListView's rows, each as its column texts.
    /// </summary>
    public static string[][] Rows(this frm_Logger form)
    {
        return form.Get<ListView>("LV").Items.Cast<ListViewItem>()
            .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text).ToArray()).ToArray();
    }

    /// <summary>
    /// The lines of the log chosen in the report list, each split at its commas.
    /// </summary>
    public static string[][] LogFile(this frm_Logger form)
    {
        return File.ReadAllLines(AppPath + "log_report/" + form.Get<ComboBox>("cboReportList").Text)
            .Select(l => l.Split(',')).ToArray();
    }

    /// <summary>
    /// Puts COM names into both COM port boxes in place of the system's /dev/tty* names.
    /// </summary>
    public static void ComPorts(this frm_Logger form, params string[] names)
    {
        foreach (string box in new[] { "cboClientPort", "cboComport" })
        {
            form.Get<ComboBox>(box).Items.Clear();
            form.Get<ComboBox>(box).Items.AddRange(names);
        }
    }

    /// <summary>
    /// Fills the editors as a person would and presses Add &gt;&gt;. Indexes are those of the boxes.
    /// </summary>
    public static void Add(this frm_Logger form, string port, string send, string expected, int mode = 0,
        int protocol = 0, string baud = "115200", int format = 0, int checksum = 0, int address = 1, int timeout = 0, int span = 0)
    {
        ComboBox client = form.Get<ComboBox>("cboClientPort");
        client.SelectedIndex = client.FindStringExact(port);
        form.Get<ComboBox>("cboComport").Text = port;
        form.Get<ComboBox>("cboProtocol").SelectedIndex = protocol;
        form.Get<ComboBox>("cboBaudrate").SelectedIndex = form.Get<ComboBox>("cboBaudrate").FindStringExact(baud);
        form.Get<ComboBox>("cboFormat").SelectedIndex = format;
        form.Get<ComboBox>("cboChecksum").SelectedIndex = checksum;
        form.Get<ComboBox>("cboSlotList").SelectedIndex = address;
        form.Get<ComboBox>("cboTimeout").SelectedIndex = timeout;
        form.Get<ComboBox>("cboSpan").SelectedIndex = span;
        form.Get<ComboBox>("cboCmpMode").SelectedIndex = mode;
        form.Get<TextBox>("txtSendCmd").Text = send;
        form.Get<TextBox>("txtCmpResponse").Text = expected;
        form.Press("btnAdd");
    }

    /// <summary>
    /// Writes the module table beside the binaries: platform, slot count, then module lines.
    /// </summary>
    public static void Modules(int platform, params string[] modules)
    {
        File.WriteAllLines(AppPath + "modules.txt", new[] { "platform " + platform, "slots 4" }.Concat(modules));
    }
}
