// The host's part: it opens the plug-in's dialog as the host program would, and prints the
// exception events that the host listens for.
using System;
using LANNOTRA;

namespace Example
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            EventCenter.ExceptionEvent += (source, message) => Console.WriteLine(source + ": " + message);
            new Logger_W32().Execute(new CIO(), false);
        }
    }
}
