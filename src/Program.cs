/*
 * Opens the programmer on the port given as the first argument, or else on the last listed port,
 * and stores it in flasher before running the form.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;

namespace SpiEepromFlasher
{
    static class Program
    {
        public static FlasherBytesProvider flasher;

        [STAThread]
        static void Main(string[] args)
        {
            string port = args.Length > 0 ? args[0] : SerialPort.GetPortNames().Last();
            flasher = new FlasherBytesProvider(port);
            Application.Run(new HexForm());
        }
    }
}
