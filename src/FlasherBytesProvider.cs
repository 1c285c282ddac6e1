/*
 * Presents the flash chip behind a serial programmer as a read-only byte source. The constructor
 * opens the port at 115200 baud, sends "i|" and derives the size from the returned JEDEC ID.
 * ReadByte then fetches whole 4096-byte sectors with "r<address>|" into one shared cache. portLock
 * keeps a sector request and its reply together on the port, and cacheAddr names the cached
 * sector, with -1 meaning none yet.
 */
using System;
using System.IO.Ports;
using System.Threading;
using Be.Windows.Forms;

namespace SpiEepromFlasher
{
    public class FlasherBytesProvider : IByteProvider
    {
        public SerialPort port;
        public object portLock = new object();
        public long cacheAddr = -1;
        private readonly byte[] cache = new byte[4096];
        private readonly string jedecId;

        public FlasherBytesProvider(string portName)
        {
            port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
            port.Open();
            port.Write("i|");
            jedecId = port.ReadLine().Trim();
            // The last byte of the JEDEC ID is the capacity as a power of two: EF4014 gives 1048576.
            Length = 1L << Convert.ToByte(jedecId.Substring(4, 2), 16);
        }

        public long Length { get; }

        public string GetInfo()
        {
            return $"Port: {port.PortName}\r\nJEDEC ID: {jedecId}\r\nSize: {Length} bytes";
        }

        public byte ReadByte(long index)
        {
            // Index 8200 rounds down to sector 8192 and is served from cache offset 8.
            long sector = index - index % 4096;
            if (sector != cacheAddr)
            {
                lock (portLock)
                {
                    port.Write($"r{sector}|");
                    while (port.BytesToRead != 4096)
                        Thread.Sleep(10);

                    port.Read(cache, 0, 4096);
                    cacheAddr = sector;
                }
            }
            return cache[index - sector];
        }
    }
}
