// The host's part: it opens the plug-in's dialog as the host program would, and prints the
// exception events that the host listens for. Under Mono it also stands in for Windows' list of
// serial ports.
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using LANNOTRA;
using Stubs;

namespace Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            EventCenter.ExceptionEvent += (source, message) => Console.WriteLine(source + ": " + message);
            if (SerialPort.GetPortNames().Any(name => !name.StartsWith("COM")))
                Application.Idle += ListComPorts;
            new Logger_W32().Execute(new CIO(), false);
        }

        /// <summary>
        /// Windows lists serial ports as COM1, COM2, ..., and the dialog reads the number after
        /// "COM". Where the system names them otherwise (Mono on Linux: /dev/tty*), both COM Port
        /// boxes get the ports of the module table once the dialog has loaded.
        /// </summary>
        static void ListComPorts(object sender, EventArgs e)
        {
            frm_Logger form = Application.OpenForms.OfType<frm_Logger>().FirstOrDefault();
            if (form == null) return;
            Application.Idle -= ListComPorts;
            Modules table = Modules.Read();
            object[] ports = new[] { table.BackplanePort }.Concat(table.List.Select(module => module.Port))
                .Where(port => port >= 0).Distinct().Select(port => (object)("COM" + port)).ToArray();
            foreach (string name in new[] { "cboClientPort", "cboComport" })
            {
                ComboBox box = (ComboBox)form.Controls.Find(name, true)[0];
                box.Items.Clear();
                box.Items.AddRange(ports);
            }
            ((ComboBox)form.Controls.Find("cboComport", true)[0]).SelectedIndex = 0;
        }
    }
}
