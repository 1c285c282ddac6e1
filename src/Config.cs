/*
 * Keeps the text of form controls in a key=value file beside the executable. AttachToControl fills
 * a control from its saved value or a default, then rewrites the whole file on each text change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SpiEepromFlasher
{
    static class Config
    {
        private static readonly string file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.ini");

        public static void AttachToControl(Control control, string key, string defaultValue)
        {
            string value;
            control.Text = Load().TryGetValue(key, out value) ? value : defaultValue;
            control.TextChanged += (sender, e) =>
            {
                var values = Load();
                values[key] = control.Text;
                // The file is loaded again before each write, so keys saved by other attached
                // controls survive and only this key changes.
                File.WriteAllLines(file, values.Select(p => p.Key + "=" + p.Value));
            };
        }

        private static Dictionary<string, string> Load()
        {
            var values = new Dictionary<string, string>();
            if (File.Exists(file))
                foreach (string line in File.ReadAllLines(file).Where(l => l.Contains('=')))
                    values[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
            return values;
        }
    }
}
