using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using SpiEepromFlasher;

namespace SpiEepromFlasher.Tests
{
    // The programmer stand-in on a temporary socket, its chip holding Image, and Program.flasher
    // connected to it as Main connects it.
    static class Chip
    {
        public static readonly byte[] Image = new byte[3 * 4096];

        static Chip()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            new Random(1).NextBytes(Image);
            File.WriteAllBytes(Path.Combine(dir, "image.bin"), Image);
            string stub = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/flash-programmer");
            var programmer = Process.Start(stub, $"{dir}/port {dir}/image.bin");
            AppDomain.CurrentDomain.ProcessExit += (s, e) =>
            {
                programmer.Kill();
                Directory.Delete(dir, true);
            };
            while (!File.Exists($"{dir}/port"))
                Thread.Sleep(50);
            Program.flasher = new FlasherBytesProvider($"{dir}/port");
        }

        public static FlasherBytesProvider Flasher => Program.flasher;
    }
}
