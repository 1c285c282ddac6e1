/*
 * xUnit tests drive HexForm through reflection against the Chip fixture, reaching private fields
 * and click handlers by name. Modal dialogs are answered by a WinForms timer that types a file
 * name and presses each dialog's accept button. Parallel runs are disabled because the tests share
 * Program.flasher, Chip.Image and config.ini.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Be.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpiEepromFlasher.Tests
{
    // Never close a HexForm here: closing it ends the process.
    public class JobTests : IClassFixture<Chip>
    {
        /// <summary>
        /// A misspelled field name makes GetField return null, so the test fails with a null
        /// reference.
        /// </summary>
        private static T Field<T>(HexForm form, string name)
        {
            return (T)typeof(HexForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// The handler runs on the test thread with a null sender, as a click would run it, and
        /// returns only when the handler does.
        /// </summary>
        private static void Click(HexForm form, string handler)
        {
            typeof(HexForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
        }

        // Clicks the handler on a shown form, answering its file dialog with file and each message with OK.
        private static void ClickThroughDialogs(HexForm form, string handler, string file)
        {
            // A Forms timer ticks only while a message loop runs, which the modal dialog provides
            // while Click is blocked inside it. The 200 ms interval gives each dialog time to
            // open.
            var answer = new System.Windows.Forms.Timer { Interval = 200 };
            answer.Tick += (s, e) =>
            {
                // ToList takes a copy because pressing accept closes the dialog and changes
                // OpenForms.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                {
                    // Only a dialog with an editable combo box gets the file name; message boxes
                    // just have their accept button pressed.
                    foreach (var name in dialog.Controls.OfType<ComboBox>().Where(c => c.DropDownStyle == ComboBoxStyle.DropDown))
                        name.Text = file;
                    ((Button)dialog.AcceptButton).PerformClick();
                }
            };
            answer.Start();
            Click(form, handler);
            // Stopping the timer before the asserts keeps it from answering dialogs in later
            // tests.
            answer.Stop();
            // After the handler returns, the form's panel must be usable again and its progress
            // bar hidden.
            Assert.True(Field<Panel>(form, "panel1").Enabled);
            Assert.False(form.pb.Visible);
        }

        [Fact]
        public void StartShowsTheChipInfo()
        {
            var flasher = Program.flasher;
            var form = new HexForm();
            Assert.Equal(flasher.GetInfo(), Field<TextBox>(form, "tb_info").Text);
            Assert.Same(flasher, Field<HexBox>(form, "hex").ByteProvider);
        }

        [Fact]
        public void BrowseReadsSectorsFromTheChip()
        {
            var flasher = Program.flasher;
            // Byte 10 loads sector 0; 2*4096+5 = 8197 then loads sector 8192, so reading byte 4095
            // has to fetch sector 0 again.
            Assert.Equal(Chip.Image[10], flasher.ReadByte(10));
            Assert.Equal(0, flasher.cacheAddr);
            Assert.Equal(Chip.Image[2 * 4096 + 5], flasher.ReadByte(2 * 4096 + 5));
            Assert.Equal(2 * 4096, flasher.cacheAddr);
            Assert.Equal(Chip.Image[4095], flasher.ReadByte(4095));
            // The last byte, 1048575, lies past the 12288-byte image, so it reads as erased 0xFF.
            Assert.Equal(0xFF, flasher.ReadByte(flasher.Length - 1));
            // EF4014 ends in 0x14, and 1 << 20 gives 1048576.
            Assert.Equal(1048576, flasher.Length);
            Assert.Contains("EF4014", flasher.GetInfo());
            Assert.Contains("1048576", flasher.GetInfo());
        }

        [Fact]
        public void TextColumnIsWindows1251()
        {
            var converter = new Cp1251ByteCharProvider();
            // 0xC0 is the Cyrillic capital A in Windows-1251, unlike the Latin A at 0x41. 0x0A is
            // below 0x20, so it shows as a dot.
            Assert.Equal('А', converter.ToChar(0xC0));
            Assert.Equal('A', converter.ToChar(0x41));
            Assert.Equal('.', converter.ToChar(0x0A));
        }

        [Fact]
        public void GoToOffsetSelectsTheByte()
        {
            var form = new HexForm();
            // 8192 is the first byte of the image's third sector.
            Field<TextBox>(form, "tb_offset").Text = "8192";
            Click(form, "gotooffset_Click");
            Assert.Equal(8192, Field<HexBox>(form, "hex").SelectionStart);
        }

        [Fact]
        public void DownloadSavesTheWholeFlash()
        {
            var form = new HexForm();
            form.Show();
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bin");
            ClickThroughDialogs(form, "makefullflash_Click", file);
            byte[] saved = File.ReadAllBytes(file);
            Assert.Equal(Program.flasher.Length, saved.Length);
            // The saved file must match the image for its first 12288 bytes and be 0xFF up to the
            // chip length.
            Assert.Equal(Chip.Image, saved.Take(Chip.Image.Length));
            Assert.All(saved.Skip(Chip.Image.Length), b => Assert.Equal(0xFF, b));
        }

        [Fact]
        public void InsertWritesTheFileAtASectorStart()
        {
            var form = new HexForm();
            form.Show();
            var hex = Field<HexBox>(form, "hex");
            var flasher = Program.flasher;
            string file = Path.GetTempFileName();
            // 5000 bytes written at 4096 end at 9095, so the write runs past sector 1 into sector
            // 2.
            byte[] data = new byte[5000];
            new Random(2).NextBytes(data);
            File.WriteAllBytes(file, data);
            hex.SelectionStart = 4096;
            ClickThroughDialogs(form, "insert_file_Click", file);
            data.CopyTo(Chip.Image, 4096);
            // From 9096 to 12287, the rest of sector 2 is expected to read 0xFF, since the insert
            // erases each whole sector it touches.
            for (int i = 4096 + data.Length; i < Chip.Image.Length; i++)
                Chip.Image[i] = 0xFF;
            Assert.Equal(Chip.Image, Enumerable.Range(0, Chip.Image.Length).Select(i => flasher.ReadByte(i)));

            // The programmer refuses to erase past the chip's end; the controls come back.
            File.WriteAllBytes(file, Enumerable.Repeat<byte>(0xFF, 5000).ToArray());
            // 1044480 is the last sector, and 1044480 + 5000 = 1049480 passes the 1048576-byte
            // end.
            hex.SelectionStart = flasher.Length - 4096;
            ClickThroughDialogs(form, "insert_file_Click", file);
        }

        [Fact]
        public void SchematicOpensInTheBrowser()
        {
            string opened = Path.GetTempFileName(), browser = Path.GetTempFileName();
            // A shell script stands in as the browser and writes its first argument to the opened
            // file.
            File.WriteAllText(browser, $"#!/bin/sh\necho \"$1\" > {opened}\n");
            Process.Start("chmod", "+x " + browser).WaitForExit();
            Environment.SetEnvironmentVariable("BROWSER", browser);
            Click(new HexForm(), "sch_Click");
            // GetTempFileName creates an empty file, so a nonzero length means the script ran. The
            // test waits at most 100 × 100 ms = 10 s.
            for (int i = 0; i < 100 && new FileInfo(opened).Length == 0; i++)
                Thread.Sleep(100);
            Assert.Contains("/programmator-spi-flash-svoimi-rukami/?from=flasher", File.ReadAllText(opened));
        }

        [Fact]
        public void ConfigKeepsEachKeysLastText()
        {
            // Deleting the file means the first attach must show its default, "0".
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini"));
            var first = new TextBox();
            Config.AttachToControl(first, "test", "0");
            Assert.Equal("0", first.Text);
            // This text change fires the handler, which saves test=42.
            first.Text = "42";
            var other = new TextBox();
            Config.AttachToControl(other, "other", "");
            // This save reloads the file first, so test=42 is kept next to other=7.
            other.Text = "7";
            var second = new TextBox();
            Config.AttachToControl(second, "test", "0");
            // A new control on the same key reads the last saved text instead of the default.
            Assert.Equal("42", second.Text);
        }
    }
}
