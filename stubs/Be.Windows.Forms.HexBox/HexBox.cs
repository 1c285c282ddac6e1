// Stand-in for the Be.Windows.Forms HexBox control, which is not served here: a small hex view
// with only the members that SpiEepromFlasher uses. It reads the visible rows from ByteProvider
// at each paint and keeps no copy of the bytes.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Be.Windows.Forms
{
    public interface IByteProvider
    {
        long Length { get; }
        byte ReadByte(long index);
    }

    public interface IByteCharConverter
    {
        char ToChar(byte b);
    }

    public enum HexCasing { Upper, Lower }

    public class HexBox : Control
    {
        private const int BytesPerLine = 16;
        private readonly VScrollBar scroll = new VScrollBar { Dock = DockStyle.Right };
        private IByteProvider byteProvider;
        private long selectionStart;
        private bool vScrollBarVisible = true;

        public HexBox()
        {
            DoubleBuffered = true;
            BackColor = SystemColors.Window;
            scroll.ValueChanged += (s, e) => Invalidate();
            Controls.Add(scroll);
        }

        public bool ColumnInfoVisible { get; set; }
        public bool GroupSeparatorVisible { get; set; }
        public int GroupSize { get; set; } = 4;
        public HexCasing HexCasing { get; set; }
        public bool LineInfoVisible { get; set; }
        public Color ShadowSelectionColor { get; set; }
        public bool StringViewVisible { get; set; }
        /// <summary>
        /// The real HexBox fits bytes per line to its width when UseFixedBytesPerLine is false;
        /// this stub ignores the flag and always draws 16.
        /// </summary>
        public bool UseFixedBytesPerLine { get; set; }
        public IByteCharConverter ByteCharConverter { get; set; }

        public bool VScrollBarVisible
        {
            get { return vScrollBarVisible; }
            set { vScrollBarVisible = scroll.Visible = value; }
        }

        public IByteProvider ByteProvider
        {
            get { return byteProvider; }
            set { byteProvider = value; UpdateScroll(); Invalidate(); }
        }

        public long SelectionStart
        {
            get { return selectionStart; }
            set
            {
                selectionStart = value;
                long row = value / BytesPerLine;
                if (row < scroll.Value || row >= scroll.Value + VisibleRows)
                    scroll.Value = (int)Math.Min(row, Math.Max(0, scroll.Maximum - scroll.LargeChange + 1));
                Invalidate();
            }
        }

        private int HeaderHeight => ColumnInfoVisible ? Font.Height : 0;
        private int VisibleRows => Math.Max(1, (ClientSize.Height - HeaderHeight) / Font.Height);

        private void UpdateScroll()
        {
            long rows = byteProvider == null ? 0 : (byteProvider.Length + BytesPerLine - 1) / BytesPerLine;
            scroll.LargeChange = VisibleRows;
            scroll.Maximum = (int)Math.Max(0, rows - 1);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            UpdateScroll();
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            StringFormat format = StringFormat.GenericTypographic;
            float cw = g.MeasureString("0000000000", Font, PointF.Empty, format).Width / 10;
            string x = HexCasing == HexCasing.Upper ? "X" : "x";
            float hexX = LineInfoVisible ? 10 * cw : 0;
            Func<int, float> byteX = col => hexX + (col * 3 + (GroupSeparatorVisible ? col / GroupSize : 0)) * cw;
            float textX = byteX(BytesPerLine) + cw;
            int y = HeaderHeight;
            using (var brush = new SolidBrush(ForeColor))
            using (var shadow = new SolidBrush(ShadowSelectionColor))
            {
                if (ColumnInfoVisible)
                    for (int col = 0; col < BytesPerLine; col++)
                        g.DrawString(col.ToString(x + "2"), Font, Brushes.Gray, byteX(col), 0, format);
                if (byteProvider == null)
                    return;
                for (long row = scroll.Value; y < ClientSize.Height && row * BytesPerLine < byteProvider.Length; row++, y += Font.Height)
                {
                    if (LineInfoVisible)
                        g.DrawString((row * BytesPerLine).ToString(x + "8"), Font, Brushes.Gray, 0, y, format);
                    for (int col = 0; col < BytesPerLine && row * BytesPerLine + col < byteProvider.Length; col++)
                    {
                        long index = row * BytesPerLine + col;
                        byte b = byteProvider.ReadByte(index);
                        if (index == selectionStart)
                            g.FillRectangle(shadow, byteX(col), y, 2 * cw, Font.Height);
                        g.DrawString(b.ToString(x + "2"), Font, brush, byteX(col), y, format);
                        if (StringViewVisible)
                            g.DrawString((ByteCharConverter?.ToChar(b) ?? '.').ToString(), Font, brush, textX + col * cw, y, format);
                    }
                }
            }
        }
    }
}
