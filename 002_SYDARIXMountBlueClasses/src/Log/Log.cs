/*
 * Appends timestamped one-line entries to a daily text file in a log folder under the data path,
 * creating the folder on demand. Writing never throws: a missing data path or any I/O failure
 * makes the call silently do nothing.
 */
using System;
using System.Text;

using System.IO;

using SYDARIX.MountBlue.Classes.Uzivatele;

namespace SYDARIX.MountBlue.Classes.Log {
    public static class Log {
        public const string JmenoSlozky = "log";
        private const string FormatJmenaSouboru = "log-{0:yyyy-MM-dd}.txt";

        public static string CestaKeSlozce {
            get {
                string cestaData = SlozkaData.CestaData;
                if (cestaData != null) {
                    return Path.Combine(cestaData, Log.JmenoSlozky);
                } else {
                    // Returns empty rather than null, which ExistujeSlozka treats as no log
                    // folder.
                    return string.Empty;
                }
            }
        }

        public static string CestaKaktualnimuSouboru {
            get {
                // The file name follows the current date, so each day's entries go to their own
                // file.
                return Path.Combine(CestaKeSlozce, string.Format(Log.FormatJmenaSouboru, DateTime.Now));
            }
        }

        public static bool ExistujeSlozka {
            get {
                if (CestaKeSlozce == null ||
                    CestaKeSlozce.Length == 0) {
                    return false;
                }

                if (Directory.Exists(CestaKeSlozce)) {
                    return true;
                }

                // Creates the folder when it is missing, so this property has a side effect on the
                // disk.
                if (Directory.CreateDirectory(CestaKeSlozce).Exists) {
                    return true;
                }

                return false;
            }
        }

        public static void ZapsatDoLogu(string text) {
            try {
                if (!Log.ExistujeSlozka) {
                    return;
                }

                StringBuilder bText = new StringBuilder();
                bText.Append(text);
                // Flattens the text to one line: carriage returns are dropped, line feeds become
                // spaces and doubled spaces are reduced once, so "a\r\nb" becomes "a b".
                bText.Replace("\r", "");
                bText.Replace("\n", " ");
                bText.Replace("  ", " ");


                using (FileStream fs = new FileStream(CestaKaktualnimuSouboru, FileMode.Append, FileAccess.Write)) {
                    StreamWriter sw = new StreamWriter(fs, Encoding.UTF8);
                    sw.WriteLine("{0:G}\t{1}", DateTime.Now, bText.ToString());
                    sw.Close();
                }
            } catch { }
        }
    }
}
