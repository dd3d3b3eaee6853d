/*
 * Handles activation of the program's licence. The static Aktivace keeps the serial number and the
 * automatic-activation flag in application settings, and it shows error boxes and the activation
 * dialog. AktivaceAuto sends a registration number, derived from the serial, to the activation
 * server in the background. It treats a short reply as an error code and a long one as licence
 * file contents, which it writes, reads back and checks against the serial. AktivaceRucni runs the
 * same check on a licence file the user picks. Both report success through AktivaceDokoncena, and
 * they raise Zruseno on cancel or after an error shown through their own Chyba.
 */
using System;
using SYDARIX.MountBlue.Controls;
using SYDARIX.MountBlue.Dialogs;
using SYDARIX.MountBlue.Properties;
using SYDARIX.MountBlue.Resources;

namespace SYDARIX.MountBlue.Classes.Licence
{
    internal static class Aktivace
    {
        // serove cislo
        internal static string SerioveCislo
        {
            get { return Settings.Default.SerioveCislo; }
            // The setter saves the settings straight away, so the new serial is kept even if
            // nothing else saves the settings before the program ends.
            set
            {
                Settings.Default.SerioveCislo = value;
                Settings.Default.Save();
            }
        }

        // trvala automaticka aktivace
        internal static bool AutomatickaAktivace
        {
            get { return Settings.Default.AutomatickaAktivace; }
            // Saved immediately, in the same way as SerioveCislo.
            set
            {
                Settings.Default.AutomatickaAktivace = value;
                Settings.Default.Save();
            }
        }

        // chyba
        internal static void Chyba(string textChyby)
        {
            MsgBoxMB.ZobrazitMessageBox(textChyby, Texty.Aktivace_Title, eMsgBoxTlacitka.OK);
        }

        // dialog aktivace
        internal static bool DialogAktivace()
        {
            // If a licence file is already present, a message about the current file not being
            // valid is shown first; the dialog opens in either case.
            if (Licence.ExistujeLicencniSoubor)
                MsgBoxMB.ZobrazitMessageBox(Texty.Aktivace_msgAktualniSouborNeniPlatny,
                                            Texty.Aktivace_Title, eMsgBoxTlacitka.OK);
            // Returns true only when the activation dialog closes with OK; any other result gives
            // false. The using block disposes the dialog.
            using (Dialogs.Aktivace dlg = new Dialogs.Aktivace())
                return dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK;
        }
    }

    internal sealed class AktivaceAuto
    {
        /// <summary>
        /// Trimmed replies shorter than this are read as error messages, and replies of 256
        /// characters or more as licence file content. For example, a 10-character reply such as
        /// "20 expired" goes to ZpracovatChybu.
        /// </summary>
        internal const long MaxDelkaChyby = 256;
        internal const string AktivaceURL = "http://activation.example/aktivace.php?cislo={0}";

        internal delegate void AktivaceDokoncenaDeleg();
        internal delegate void ZrusenoDeleg();

        internal event AktivaceDokoncenaDeleg AktivaceDokoncena;
        internal event ZrusenoDeleg Zruseno;

        /// <summary>
        /// One WebClient serves each instance, and its completed handler is attached once in the
        /// constructor. WebClient refuses a second asynchronous download while one is running, so
        /// callers can check AktivaceProbiha before calling Start again.
        /// </summary>
        private System.Net.WebClient Client;
        private string sSerioveCislo;
        private bool bProbiha;

        // konstruktor
        internal AktivaceAuto()
        {
            Client = new System.Net.WebClient();
            Client.DownloadStringCompleted += new System.Net.DownloadStringCompletedEventHandler(Client_DownloadStringCompleted);
        }

        // start
        internal void Start(string sSerioveCislo)
        {
            // The serial is kept so that ZpracovatLicencniSoubor can check the downloaded licence
            // against it when the reply arrives later.
            this.sSerioveCislo = sSerioveCislo;
            string sRegistraciniCislo = Licence.RegistracniCislo(sSerioveCislo);
            string sUrl = string.Format(AktivaceURL, sRegistraciniCislo);
            Uri uri = new Uri(sUrl);
            Client.DownloadStringAsync(uri);
            // Set after the download has started; the completed handler clears it on every
            // outcome.
            bProbiha = true;
        }

        // prerusit stahovani
        internal void Prerusit()
        {
            // Cancellation is not immediate: the completed handler then sees e.Cancelled and
            // raises Zruseno.
            Client.CancelAsync();
        }

        // uspesne nebo neuspesne dokonceno
        private void Client_DownloadStringCompleted(object sender, System.Net.DownloadStringCompletedEventArgs e)
        {
            // Cancelled and Error are checked before e.Result is read, because reading Result of a
            // cancelled or failed download throws.
            bProbiha = false;
            if (e.Cancelled)
            {
                ZrusenoUdalost();
                return;
            }
            else if (e.Error != null)
            {
                Chyba(string.Format(SYDARIX.MountBlue.Resources.Texty.AktivaceAuto_msgChybaObecna, e.Error.Message));
                return;
            }
            string strData = e.Result.Trim();
            if ((strData == null) || (strData.Length == 0))
                Chyba(SYDARIX.MountBlue.Resources.Texty.AktivaceAuto_msgZadnaData);
            else if (strData.Length < MaxDelkaChyby)
                ZpracovatChybu(strData);
            else
                ZpracovatLicencniSoubor(strData);
        }

        private void ZpracovatChybu(string data)
        {
            int pt = data.IndexOf(' ');
            int iKodChyby = 0;
            // A code is taken from the text before the first space, or else from the whole reply
            // if it has at most 5 characters. For example, "20 expired" gives 20, "30" gives 30,
            // and "abc def" fails both parses, so the raw text is shown.
            if ((pt <= 0) || (!int.TryParse(data.Substring(0, pt), out iKodChyby)))
                if ((data.Length > 5) || (!int.TryParse(data, out iKodChyby)))
                {
                    Chyba(string.Format(SYDARIX.MountBlue.Resources.Texty.AktivaceAuto_msgChybaServeru, data));
                    return;
                }
            
            // Only codes 99, 30, 20 and 10 have their own messages; any other number shows the
            // generic server error with the raw reply.
            switch (iKodChyby)
            {
                case 99: Chyba(Resources.Texty.AktivaceAuto_msgChyba99); break;
                case 30: Chyba(Resources.Texty.AktivaceAuto_msgChyba30); break;
                case 20: Chyba(Resources.Texty.AktivaceAuto_msgChyba20); break;
                case 10: Chyba(Resources.Texty.AktivaceAuto_msgChyba10); break;
                default: Chyba(string.Format(SYDARIX.MountBlue.Resources.Texty.AktivaceAuto_msgChybaServeru, data)); break;
            }
        }

        private void AktivaceDokoncenaUdalost()
        {
            if (AktivaceDokoncena != null) AktivaceDokoncena();
        }

        private void ZrusenoUdalost()
        {
            if (Zruseno != null) Zruseno();
        }

        //chyba
        private void Chyba(string text)
        {
            // Every error goes through here, so after the message closes, listeners also get
            // Zruseno and learn that the activation ended.
            Aktivace.Chyba(text);
            ZrusenoUdalost();
        }

        private void ZpracovatLicencniSoubor(string data)
        {
            try
            {
                // If creating the file returns false, Zruseno is raised without a message.
                if (Licence.VytvoritLicencniSoubor(data))
                {
                    System.Xml.XmlDocument xmlDataLicence;
                    Licence licDatLicence;
                    if (Licence.NacistAoveritXML(out xmlDataLicence) && Licence.NacistLicenci(xmlDataLicence, out licDatLicence) &&
                        licDatLicence.JeLicenceOK(SerioveCislo))
                        AktivaceDokoncenaUdalost();
                    else
                    {
                        // The written file is deleted when it fails reading or the serial check,
                        // so the rejected licence does not stay on disk.
                        Licence.SmazatLicencniSoubor();
                        Chyba(Resources.Texty.Aktivace_msgNepodariloSeOverit);
                    }
                }
                else ZrusenoUdalost();
            }
            catch (Exception ex)
            {
                // Exceptions from writing, reading or checking the licence are shown through
                // Chyba, which also raises Zruseno.
                Chyba(string.Format(Resources.Texty.Licence_msgChybaOverovani, ex.Message));
            }
        }

        internal bool AktivaceProbiha { get { return bProbiha; } }
        internal string SerioveCislo { get { return sSerioveCislo; } }
    }

    internal class AktivaceRucni
    {
        internal delegate void AktivaceDokoncenaDeleg();
        internal delegate void ZrusenoDeleg();

        internal event AktivaceDokoncenaDeleg AktivaceDokoncena;
        internal event ZrusenoDeleg Zruseno;

        internal void NajitLicencniSoubor(string sSerioveCislo)
        {
            try
            {
                string cesta;
                // Because of the short-circuit, the copy is tried only after the user confirms the
                // file dialog. Cancelling the dialog or a failed copy leads to Zruseno.
                if (ZobrazitNajitSoubor(out cesta) && Licence.ZkopirovatSouborLicence(cesta))
                {
                    System.Xml.XmlDocument xmlDataLicence;
                    Licence licDatLicence;
                    if (Licence.NacistAoveritXML(out xmlDataLicence) && Licence.NacistLicenci(xmlDataLicence, out licDatLicence) &&
                        licDatLicence.JeLicenceOK(sSerioveCislo))
                        AktivaceDokoncenaUdalost();
                    else
                    {
                        Licence.SmazatLicencniSoubor();
                        Chyba(Resources.Texty.Aktivace_msgNepodariloSeOverit);
                    }
                }
                else ZrusenoUdalost();
            }
            catch (Exception ex)
            {
                // This path calls Aktivace.Chyba directly, so only the message is shown and
                // Zruseno is not raised here.
                Aktivace.Chyba(string.Format(Resources.Texty.Licence_msgChybaOverovani, ex.Message));
            }
        }

        private void AktivaceDokoncenaUdalost()
        {
            if (AktivaceDokoncena != null) AktivaceDokoncena();
        }

        private void Chyba(string text)
        {
            Aktivace.Chyba(text);
            ZrusenoUdalost();
        }

        private void ZrusenoUdalost()
        {
            if (Zruseno != null) Zruseno();
        }

        private bool ZobrazitNajitSoubor(out string cesta)
        {
            using (System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog())
            {
                dlg.Filter = SYDARIX.MountBlue.Resources.Texty.AktivaceRucni_dlg_filter;
                dlg.CheckFileExists = true;
                dlg.CheckPathExists = true;
                dlg.Multiselect = false;
                dlg.Title = SYDARIX.MountBlue.Resources.Texty.AktivaceRucni_dlg_Title;
                dlg.ValidateNames = true;
                bool res = dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK;
                // cesta is assigned in every case to satisfy the out parameter; the caller uses it
                // only when res is true.
                cesta = dlg.FileName;
                return res;
            }
        }
    }
}
