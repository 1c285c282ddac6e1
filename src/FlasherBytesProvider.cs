using System;
using System.IO.Ports;
using System.Threading;
using Be.Windows.Forms;

namespace SpiEepromFlasher
{
    public class FlasherBytesProvider : IByteProvider
    {
        public SerialPort s;
        public object portLock = new object();
        public long cacheAddr = -1;
        private readonly byte[] cache = new byte[4096];
        private readonly string jedecId;

        public FlasherBytesProvider(string port)
        {
            s = new SerialPort(port, 115200, Parity.None, 8, StopBits.One);
            s.Open();
            s.Write("i|");
            jedecId = s.ReadLine().Trim();
            // The last byte of the JEDEC ID is the capacity as a power of two: EF4014 gives 1048576.
            Length = 1L << Convert.ToByte(jedecId.Substring(4, 2), 16);
        }

        public long Length { get; }

        public string GetInfo()
        {
            return $"Port: {s.PortName}\r\nJEDEC ID: {jedecId}\r\nSize: {Length} bytes";
        }

        public byte ReadByte(long index)
        {
            long sector = index - index % 4096;
            if (sector != cacheAddr)
            {
                lock (portLock)
                {
                    s.Write($"r{sector}|");
                    while (s.BytesToRead != 4096)
                        Thread.Sleep(10);

                    s.Read(cache, 0, 4096);
                    cacheAddr = sector;
                }
            }
            return cache[index - sector];
        }
    }
}
