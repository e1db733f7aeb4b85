/*
 * Tests that drive the logger dialog's command list through its controls: adding, selecting,
 * modifying, removing, loading and saving commands. Each test works inside Dialog.Run on a live
 * form, often starting from AddTwo's two commands, and checks the list lines, the editor texts or
 * the CSV files written under Dialog.AppPath's cmd_config folder.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LANNOTRA;
using Xunit;

public class CommandListTests
{
    /// <summary>
    /// Each list line reads "[index]command==&gt;reply", as the asserts below expect.
    /// </summary>
    static string[] Commands(frm_Logger form)
    {
        return form.Get<ListBox>("lstCmd").Items.Cast<string>().ToArray();
    }

    /// <summary>
    /// What the editors show: port, protocol, baud rate, format, checksum, address, timeout, delay, compare mode, texts.
    /// </summary>
    static string[] Editors(frm_Logger form)
    {
        // The order here is the order of every expected array in the tests: nine combo box texts,
        // then the send text and the compare text.
        return new[] { "cboComport", "cboProtocol", "cboBaudrate", "cboFormat", "cboChecksum", "cboSlotList", "cboTimeout", "cboSpan", "cboCmpMode" }
            .Select(box => form.Get<ComboBox>(box).Text)
            .Concat(new[] { form.Get<TextBox>("txtSendCmd").Text, form.Get<TextBox>("txtCmpResponse").Text }).ToArray();
    }

    static void AddTwo(frm_Logger form)
    {
        form.ComPorts("COM1", "COM2");
        // Left at its defaults, the first command shows COM1, DCON, 115200, N,8,1, Disable,
        // address 1, 100(ms) timeout and delay, and Full Match.
        form.Add("COM1", "$01M", "!017060");
        // Per the asserts, protocol 2 shows as Modbus ASCII, format 1 as N,8,2, timeout 4 as
        // 1000(ms) and mode 2 as Partial Match.
        form.Add("COM2", "$0A2", "0A", mode: 2, protocol: 2, baud: "9600", format: 1, checksum: 1, address: 10, timeout: 4, span: 2);
    }

    [Fact]
    public void Add_lists_each_command_and_raises_a_delay_that_is_not_above_the_timeout()
    {
        Dialog.Run(form =>
        {
            AddTwo(form);
            Assert.Equal(new[] { "[0]$01M==>!017060", "[1]$0A2==>0A" }, Commands(form));
            // The second command's timeout reads 1000(ms), and the delay box is expected to read
            // the same.
            Assert.Equal("1000(ms)", form.Get<ComboBox>("cboSpan").Text);
        });
    }

    [Fact]
    public void Selecting_a_command_puts_its_settings_into_the_editors()
    {
        Dialog.Run(form =>
        {
            AddTwo(form);
            form.Get<ListBox>("lstCmd").SelectedIndex = 0;
            Assert.Equal(new[] { "COM1", "DCON", "115200", "N,8,1", "Disable", "1[01h]", "100(ms)", "100(ms)", "Full Match", "$01M", "!017060" }, Editors(form));
            form.Get<ListBox>("lstCmd").SelectedIndex = 1;
            Assert.Equal(new[] { "COM2", "Modbus ASCII", "9600", "N,8,2", "Enable", "10[0Ah]", "1000(ms)", "1000(ms)", "Partial Match", "$0A2", "0A" }, Editors(form));
        });
    }

    [Fact]
    public void Modify_replaces_the_selected_command_and_rewrites_the_config_file()
    {
        string file = Dialog.AppPath + "cmd_config/cmd_config.csv";
        File.Delete(file);
        // The private static path and file name are set by reflection, so Modify writes to the
        // file deleted just above.
        FieldInfo path = typeof(frm_Logger).GetField("configPath", BindingFlags.NonPublic | BindingFlags.Static);
        path.SetValue(null, Dialog.AppPath + "cmd_config\\");
        typeof(frm_Logger).GetField("configFile", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, "cmd_config");
        Dialog.Run(form =>
        {
            AddTwo(form);
            form.Get<ListBox>("lstCmd").SelectedIndex = 0;
            form.Get<TextBox>("txtSendCmd").Text = "$012";
            form.Get<ComboBox>("cboClientPort").SelectedIndex = 0;
            form.Get<ComboBox>("cboSlotList").SelectedIndex = 2;
            form.Press("btnModify");
            Assert.Equal(new[] { "[0]$012==>!017060", "[1]$0A2==>0A" }, Commands(form));
        });
        string[] lines = File.ReadAllLines(file);
        // One line ahead of the two commands; lines[1] is the edited first command, whose field 5
        // follows cboSlotList index 2 and field 9 the new send text.
        Assert.Equal(3, lines.Length);
        Assert.Equal("2", lines[1].Split(',')[5]);
        Assert.Equal("$012", lines[1].Split(',')[9]);
    }

    [Fact]
    public void Remove_drops_the_command_and_renumbers_the_rest()
    {
        Dialog.Run(form =>
        {
            AddTwo(form);
            form.Add("COM1", "$03M", "!037060");
            form.Get<ListBox>("lstCmd").SelectedIndex = 0;
            form.Press("btnRemove");
            // The remaining commands are renumbered from [0], keeping their order.
            Assert.Equal(new[] { "[0]$0A2==>0A", "[1]$03M==>!037060" }, Commands(form));
        });
    }

    [Fact]
    public void A_Load_that_is_cancelled_or_reads_no_file_keeps_the_list_and_its_commands()
    {
        string dotted = Dialog.AppPath + "cmd_config/a.b.csv";
        File.WriteAllText(dotted, "");
        File.Delete(Dialog.AppPath + "cmd_config/a.csv");
        // Lines in the form that Modules.Read parses: port, hex address, baud rate, format,
        // checksum, name. "$01M" to address 01 gets "!" + "01" + "7060", the reply added below.
        Dialog.Modules(0, "COM1 01 115200 N81 0 7060", "COM2 0A 9600 N81 0 7017");
        Dialog.Run(form =>
        {
            form.ComPorts("COM1", "COM2");
            form.Add("COM1", "$01M", "!017060");
            form.Add("COM2", "$0AM", "!0A7017", baud: "9600", address: 10);
            // Null stands for a cancelled choice. The empty dotted file, with a.csv removed,
            // stands for a load that reads no file.
            foreach (string file in new[] { null, dotted })
            {
                Dialog.FileName = file;
                form.Press("btnLoad");
                Assert.Equal(new[] { "[0]$01M==>!017060", "[1]$0AM==>!0A7017" }, Commands(form));
                form.Get<ListBox>("lstCmd").SelectedIndex = 1;
                Assert.Equal("$0AM", form.Get<TextBox>("txtSendCmd").Text);
            }
            form.StartAndStop(100);
            Assert.Equal(2, form.Rows().Length);
            // Both commands still reach their modules after the loads, and row field 5 reads
            // "True" for each.
            Assert.All(form.Rows(), row => Assert.Equal("True", row[5]));
        });
    }

    [Fact]
    public void Save_then_Load_in_a_new_dialog_brings_back_the_list_and_each_setting()
    {
        string saved = Dialog.AppPath + "cmd_config/saved";
        File.Delete(saved + ".csv");
        File.Delete(saved + "2.csv");
        string[] listed = null, second = null;
        Dialog.Run(form =>
        {
            AddTwo(form);
            // Saved without an extension; the load below opens the same name with ".csv" added.
            Dialog.FileName = saved;
            form.Press("btnSave");
            listed = Commands(form);
            form.Get<ListBox>("lstCmd").SelectedIndex = 1;
            second = Editors(form);
        });
        Dialog.Run(form =>
        {
            form.ComPorts("COM1", "COM2");
            Dialog.FileName = saved + ".csv";
            form.Press("btnLoad");
            Assert.Equal(listed, Commands(form));
            form.Get<ListBox>("lstCmd").SelectedIndex = 1;
            Assert.Equal(second, Editors(form));
            Dialog.FileName = saved + "2.csv";
            form.Press("btnSave");
        });
        // The second command as stored: 9600, N82, checksum 1, address A, -1, timeout and delay
        // 1000, then the send, reply and mode texts.
        Assert.Contains(",9600,N82,1,A,-1,1000,1000,$0A2,0A,Partial Match,", File.ReadAllText(saved + ".csv"));
        Assert.Equal(File.ReadAllText(saved + ".csv"), File.ReadAllText(saved + "2.csv"));
    }
}
