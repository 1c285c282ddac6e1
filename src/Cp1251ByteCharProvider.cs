/*
 * Turns bytes into Windows-1251 characters for the hex text column, with bytes below 0x20 shown as
 * a dot.
 */
using System.Text;
using Be.Windows.Forms;

namespace SpiEepromFlasher
{
    class Cp1251ByteCharProvider : IByteCharConverter
    {
        private static readonly Encoding cp1251 = Encoding.GetEncoding(1251);

        public char ToChar(byte b)
        {
            return b < 0x20 ? '.' : cp1251.GetChars(new[] { b })[0];
        }
    }
}
