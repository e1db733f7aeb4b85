/*
 * Tests the dialog's module search against a module table: three modules on COM3, at addresses 01,
 * 0A and 20, and one on COM4. The Search helper presses Start Search and, from the found event,
 * posts a second press that stops the scan once the expected count is reached; Found reads the
 * list back from lstID. Dispose clears IOAPI's container of found modules, so a test never sees
 * another test's finds.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using CommuIO;
using LANNOTRA;
using Xunit;

public class SearchTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so each test starts from this table; the
    /// backplane test overwrites it.
    /// </summary>
    public SearchTests()
    {
        Dialog.Modules(0, "COM3 01 115200 N81 0 7060", "COM3 0A 9600 N81 1 7017", "COM3 20 115200 N81 0 7012",
            "COM4 02 115200 N81 0 7012");
    }

    /// <summary>
    /// A new host process starts with no modules found.
    /// </summary>
    public void Dispose()
    {
        IOAPI.InterfaceContainer.Clear();
    }

    static string[] Found(frm_Logger form)
    {
        return form.Get<ListBox>("lstID").Items.Cast<string>().ToArray();
    }

    /// <summary>
    /// Chooses the port, presses Start Search and, once so many modules are found, Stop Search
    /// (a full scan of a COM port pumps events 4096 times, which takes long under Mono).
    /// </summary>
    static void Search(frm_Logger form, string port, int modules, Action<CIO> onFound = null)
    {
        int found = 0;
        EventCenter.IOFoundEventHandler stop = io =>
        {
            if (onFound != null) onFound(io);
            // BeginInvoke defers the press until the handler has returned and the scan pumps
            // events; the same button stops a running search.
            if (++found == modules) form.BeginInvoke((Action)(() => form.Press("btnSearch")));
        };
        ComboBox client = form.Get<ComboBox>("cboClientPort");
        client.SelectedIndex = client.FindStringExact(port);
        EventCenter.FindIOEvent += stop;
        // Press blocks until the scan ends; removing the handler in finally keeps it from pressing
        // during a later search.
        try { form.Press("btnSearch"); }
        finally { EventCenter.FindIOEvent -= stop; }
    }

    [Fact]
    public void Start_Search_lists_the_modules_on_the_port_until_Stop_Search_ends_the_scan()
    {
        Dialog.Run(form =>
        {
            string status = null;
            form.ComPorts("COM3", "COM4");
            // The status bar is read at each find, so it ends with the second module's settings.
            Search(form, "COM3", 2, io => status = form.Get<StatusBar>("sbar").Text);
            Assert.Equal(new[] { "AA[1],7060", "AA[10],7017" }, Found(form));
            // From COM3 0A 9600 N81 1 7017: hex 0A shows as 10[0Ah] and checksum flag 1 as Enable;
            // the module at 20 is not listed because the scan stops after two.
            Assert.Equal("COM:3[N,8,1] || Address:10[0Ah] || Baud Rate:9600 || Checksum:Enable", status);
            Assert.Equal("Start Search", form.Get<Button>("btnSearch").Text);
        });
    }

    [Fact]
    public void The_backplane_is_searched_slot_by_slot_leaving_out_IDs_that_start_with_80_and_a_found_module_answers()
    {
        // Platform 1 searches backplane slots; 8041 starts with 80, so only the SLOT3 module is
        // listed, as S[3].
        Dialog.Modules(1, "SLOT1 00 115200 N81 0 8041", "SLOT3 00 115200 N81 0 87057");
        Dialog.Run(form =>
        {
            form.ComPorts("COM0", "COM1");
            form.Get<ComboBox>("cboClientPort").SelectedIndex = 0;
            Assert.Equal(new[] { "Slot0", "Slot1", "Slot2", "Slot3" }, form.Get<ComboBox>("cboSlotList").Items.Cast<string>());
            form.Press("btnSearch");
            Assert.Equal(new[] { "S[3],87057" }, Found(form));

            // After a search on the second port, index 0 is chosen again and its find picked; Add
            // takes the settings the pick put into the editors.
            form.Get<ComboBox>("cboClientPort").SelectedIndex = 1;
            form.Press("btnSearch");
            form.Get<ComboBox>("cboClientPort").SelectedIndex = 0;
            form.Get<ListBox>("lstID").SelectedIndex = 0;
            form.Press("btnAdd");
            form.StartAndStop(100);
            string[] row = form.Rows().Single();
            Assert.Equal("!0087057", row[2]);
            Assert.Equal("True", row[5]);
        });
    }

    [Fact]
    public void Picking_a_module_puts_its_settings_and_commands_into_the_editors()
    {
        Dialog.Run(form =>
        {
            form.ComPorts("COM3", "COM4");
            Search(form, "COM3", 2);
            form.Get<ListBox>("lstID").SelectedIndex = 1;
            // Each value comes from the 0A module's line: 9600 baud, N81, checksum 1 as Enable and
            // address 10[0Ah].
            Assert.Equal(new[] { "COM3", "DCON", "9600", "N,8,1", "Enable", "10[0Ah]", "200(ms)" },
                new[] { "cboComport", "cboProtocol", "cboBaudrate", "cboFormat", "cboChecksum", "cboSlotList", "cboTimeout" }
                    .Select(box => form.Get<ComboBox>(box).Text));
            ComboBox commands = form.Get<ComboBox>("cboCmdSelector");
            Assert.Equal(new[] { "Get Module Name", "Read Configuration" }, commands.Items.Cast<string>());
            Assert.Equal("$0AM", form.Get<TextBox>("txtSendCmd").Text);
            Assert.Equal("!0A7017", form.Get<TextBox>("txtCmpResponse").Text);

            // Choosing the second command fills its text and clears the expected reply.
            commands.SelectedIndex = 1;
            Assert.Equal("$0A2", form.Get<TextBox>("txtSendCmd").Text);
            Assert.Equal("", form.Get<TextBox>("txtCmpResponse").Text);
        });
    }

    [Fact]
    public void Choosing_another_port_brings_back_the_modules_found_there()
    {
        Dialog.Run(form =>
        {
            form.ComPorts("COM3", "COM4");
            Search(form, "COM3", 2);
            // Finds are kept per port: COM4's list replaces COM3's, and choosing COM3 again brings
            // back its two.
            Search(form, "COM4", 1);
            Assert.Equal(new[] { "AA[2],7012" }, Found(form));
            form.Get<ComboBox>("cboClientPort").SelectedIndex = 0;
            Assert.Equal(new[] { "AA[1],7060", "AA[10],7017" }, Found(form));
        });
    }
}
