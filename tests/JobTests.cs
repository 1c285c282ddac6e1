using System;
using System.Diagnostics;
using System.IO;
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
        private static T Field<T>(HexForm form, string name)
        {
            return (T)typeof(HexForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        private static void Click(HexForm form, string handler)
        {
            typeof(HexForm).GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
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
            Assert.Equal(Chip.Image[10], flasher.ReadByte(10));
            Assert.Equal(0, flasher.cacheAddr);
            Assert.Equal(Chip.Image[2 * 4096 + 5], flasher.ReadByte(2 * 4096 + 5));
            Assert.Equal(2 * 4096, flasher.cacheAddr);
            Assert.Equal(Chip.Image[4095], flasher.ReadByte(4095));
            Assert.Equal(0xFF, flasher.ReadByte(flasher.Length - 1));
            Assert.Equal(1048576, flasher.Length);
            Assert.Contains("EF4014", flasher.GetInfo());
            Assert.Contains("1048576", flasher.GetInfo());
        }

        [Fact]
        public void TextColumnIsWindows1251()
        {
            var converter = new Cp1251ByteCharProvider();
            Assert.Equal('А', converter.ToChar(0xC0));
            Assert.Equal('A', converter.ToChar(0x41));
            Assert.Equal('.', converter.ToChar(0x0A));
        }

        [Fact]
        public void GoToOffsetSelectsTheByte()
        {
            var form = new HexForm();
            Field<TextBox>(form, "tb_offset").Text = "8192";
            Click(form, "gotooffset_Click");
            Assert.Equal(8192, Field<HexBox>(form, "hex").SelectionStart);
        }

        [Fact]
        public void SchematicOpensInTheBrowser()
        {
            string opened = Path.GetTempFileName(), browser = Path.GetTempFileName();
            File.WriteAllText(browser, $"#!/bin/sh\necho \"$1\" > {opened}\n");
            Process.Start("chmod", "+x " + browser).WaitForExit();
            Environment.SetEnvironmentVariable("BROWSER", browser);
            Click(new HexForm(), "sch_Click");
            for (int i = 0; i < 100 && new FileInfo(opened).Length == 0; i++)
                Thread.Sleep(100);
            Assert.Contains("/programmator-spi-flash-svoimi-rukami/?from=flasher", File.ReadAllText(opened));
        }

        [Fact]
        public void ConfigKeepsEachKeysLastText()
        {
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini"));
            var first = new TextBox();
            Config.AttachToControl(first, "test", "0");
            Assert.Equal("0", first.Text);
            first.Text = "42";
            var other = new TextBox();
            Config.AttachToControl(other, "other", "");
            other.Text = "7";
            var second = new TextBox();
            Config.AttachToControl(second, "test", "0");
            Assert.Equal("42", second.Text);
        }
    }
}
