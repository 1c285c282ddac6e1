/*
 * Provides a hex view and editor over the flash chip reached through the shared flasher, plus two
 * bulk jobs: dumping the whole chip to a file and writing a file into it. The hex box reads bytes
 * through the same flasher object that the buttons send serial commands on. So every command and
 * its reply are sent inside a lock on the flasher's portLock, which keeps the two from mixing on
 * the port. After a write, the flasher's cached sector is reset so the hex view shows the new
 * bytes.
 */
using System;
using System.Windows.Forms;
using System.Linq;
using Be.Windows.Forms;
using System.IO;
using System.Threading;

namespace SpiEepromFlasher
{
    public partial class HexForm : Form
    {
        /// <summary>
        /// Reads Program.flasher on each access rather than keeping its own copy.
        /// </summary>
        private FlasherBytesProvider flasher => Program.flasher;

        public HexForm()
        {
            InitializeComponent();
            
            // Passes tb_offset to Config under the key "offset", with "0" as the default.
            Config.AttachToControl(tb_offset, "offset", "0");
            tb_info.Text = flasher.GetInfo();

            hex.ByteCharConverter = new Cp1251ByteCharProvider();
            // From here on the hex box reads bytes through flasher, which shares the port with the
            // button handlers.
            hex.ByteProvider = flasher;
        }

        /// <summary>
        /// Disables the side panel while the job runs, because Application.DoEvents below lets the
        /// UI keep handling clicks.
        /// </summary>
        private void makefullflash_Click(object sender, EventArgs e)
        {
            panel1.Enabled = false;
            pb.Visible = true;
            pb.Value = 0;
            SaveFileDialog SFD = new SaveFileDialog { AddExtension = true, DefaultExt = ".bin" };
            if (SFD.ShowDialog() == DialogResult.OK)
            {
                using (FileStream fs = File.Create(SFD.FileName))
                for (long i = 0; i < flasher.Length; i += 4096)
                {
                    var pack = new byte[4096];
                    int read;
                    // The "r" command and the wait for its 4096-byte reply stay under one lock so
                    // the hex view cannot use the port in between.
                    lock (flasher.portLock) {
                        flasher.port.Write($"r{i}|");
                        while (flasher.port.BytesToRead != 4096)
                            Thread.Sleep(10);

                        read = flasher.port.Read(pack, 0, 4096);
                    }

                    Console.Write($"\rSector {i / 4096}, sz={read}, {((double)i / flasher.Length).ToString("p")}");
                    fs.Write(pack, 0, read);
                    // For example, on a 1048576-byte chip at i = 524288, the bar shows 50.
                    pb.Value = (int)Math.Floor((double)(i * 100) / flasher.Length);
                    Application.DoEvents();
                }
                MessageBox.Show("Готово!");
            }
            panel1.Enabled = true;
            pb.Visible = false;
        }

        private void gotooffset_Click(object sender, EventArgs e)
        {
            try
            {
                // Parses the offset as a decimal number and moves the cursor there; bad input only
                // shows a message.
                hex.SelectionStart = Int64.Parse(tb_offset.Text);
            }
            catch
            {
                MessageBox.Show("Введите пожалуйста десятичное число.");
            }
            hex.Focus();
        }

        private void insert_file_Click(object sender, EventArgs e)
        {
            panel1.Enabled = false;
            pb.Visible = true;
            pb.Value = 0;
            OpenFileDialog OFD = new OpenFileDialog { AddExtension = true, DefaultExt = ".bin" };
            if(OFD.ShowDialog() == DialogResult.OK)
            {
                var cur = hex.SelectionStart;
                // Writing must start at a 4096-byte sector boundary, because each sector is erased
                // before it is written.
                if (cur % 4096 != 0)
                {
                    MessageBox.Show("Вставить файл можно только в начало сектора (4096 байт). То есть место, куда вы хотите вставить файл, должно быть кратно 4096");
                    panel1.Enabled = true;
                    pb.Visible = false;
                    return;
                }

                byte[] data = File.ReadAllBytes(OFD.FileName);
                int fileLength = data.Length;

                // Pads the data with 0xFF bytes to a whole number of sectors. For example, a
                // 5000-byte file gives 5000 % 4096 = 904, so rem = 3192 and the data grows to 8192
                // bytes. A file already a multiple of 4096 still gets 4096 bytes added.
                int rem = 4096 - data.Length % 4096;

                var ff = Enumerable.Repeat<byte>(255, rem).ToArray();

                data = data.Concat(ff).ToArray();

                // Writes 128-byte blocks, stopping once i reaches the file length. The padding
                // keeps the last block inside the array.
                for (int i = 0; i < fileLength; i += 128)
                {
                    string res;
                    lock (flasher.portLock) {
                        // Erases each sector when the loop reaches its first block, before the "w"
                        // write of that block.
                        if (i % 4096 == 0)
                        {
                            flasher.port.Write($"e{i + cur}|");
                            Console.Write("\rErase");
                            if (!flasher.port.ReadLine().StartsWith("OK"))
                            {
                                MessageBox.Show($"Sect erase {i} error");
                                panel1.Enabled = true;
                                pb.Visible = false;
                                return;
                            }
                        }

                        flasher.port.Write($"w{i + cur}|");
                        flasher.port.Write(data, i, 128);
                        res = flasher.port.ReadLine();
                    }
                    if (!res.StartsWith("OK"))
                    {
                        Console.WriteLine(res);
                        MessageBox.Show($"Write {i} error");
                        panel1.Enabled = true;
                        pb.Visible = false;
                        return;
                    }
                    Console.Write($"\rWrite sector {(i + cur) / 128}, sz=128, {((double)i / fileLength).ToString("p")}: {res}");
                    pb.Value = (int)Math.Floor((double)(i * 100) / fileLength);
                    Application.DoEvents();
                    // If the written address falls inside the flasher's cached 4096-byte window,
                    // sets cacheAddr to -1 and refreshes so the hex box reads the new bytes.
                    if ((i + cur) >= flasher.cacheAddr && (i + cur) < flasher.cacheAddr + 4096)
                    {
                        flasher.cacheAddr = -1;
                        hex.Refresh();
                    }
                }

                MessageBox.Show("Готово!");
            }
            panel1.Enabled = true;
            pb.Visible = false;
        }

        private void sch_Click(object sender, EventArgs e)
        {
            const string url = "http://programmer-schematic.example/programmator-spi-flash-svoimi-rukami/?from=flasher";
            // Mono's shell execute opens no URL on Linux; xdg-open hands it to the browser.
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                System.Diagnostics.Process.Start("xdg-open", url);
            else
                System.Diagnostics.Process.Start(url);
        }

        private void HexForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            //Очистка ресурсов при закрытии
            this.Hide();
            if (flasher.port.IsOpen)
            {
                // Closes the port under the lock so it never closes in the middle of a command.
                lock (flasher.portLock) flasher.port.Close();
            }
            // Ends the whole process, not just this form.
            Environment.Exit(0);
        }
    }
}
