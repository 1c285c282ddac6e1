/*
 * Writes a 12 KiB image from a fixed random seed to a new temp folder. It then starts the
 * programmer script on that image and waits for the script to create its port file before
 * connecting.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace SpiEepromFlasher.Tests
{
    // The programmer stand-in on a temporary socket, its chip holding Image, and Program.flasher
    // connected to it as Main connects it.
    public class Chip : IDisposable
    {
        /// <summary>
        /// Static, so tests that write to the chip can update the expected contents. Three sectors
        /// let reads cross sector boundaries.
        /// </summary>
        public static readonly byte[] Image = new byte[3 * 4096];
        private readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly Process programmer;

        public Chip()
        {
            Directory.CreateDirectory(dir);
            new Random(1).NextBytes(Image);
            File.WriteAllBytes(Path.Combine(dir, "image.bin"), Image);
            // The script's path is taken relative to the test output folder.
            string stub = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/flash-programmer");
            programmer = Process.Start(stub, $"{dir}/port {dir}/image.bin");
            while (!File.Exists($"{dir}/port"))
                Thread.Sleep(50);
            Program.flasher = new FlasherBytesProvider($"{dir}/port");
        }

        public void Dispose()
        {
            // Killing the script before deleting the folder frees the port file and image it
            // holds.
            programmer.Kill();
            Directory.Delete(dir, true);
        }
    }
}
