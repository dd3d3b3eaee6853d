/*
 * Keeps the client's server name and port in a small XML file in the all-users application data
 * folder for the client. NacistNastaveniSite reads the file and returns null when it is missing or
 * unreadable. UlozitNastaveni builds an instance and calls Ulozit to write it.
 * ZobrazitDialogNastaveni loads whatever is stored and hands it to a settings dialog.
 */
using System;
using System.Text;

using System.IO;
using System.Xml;

using System.Windows.Forms;

namespace SYDARIX.MountBlue.Classes.Klient {
    public class NastaveniSite {
        private const string xNastaveni = "nastaveni-site";
        private const string xServer = "server";
        private const string xPort = "port";

        public const string JmenoSouboru = "net.xml";

        private string sServer;
        private int iPort;

        public static string CestaKsouboru {
            get {
                // Calling DataAplikaci also tries to create the folder, so reading this path can
                // touch the disk.
                return Path.Combine(SlozkaApp.DataAplikaci(SlozkaApp.TypSlozky.VsichniUzivatele, SlozkaApp.JmenoSlozky.MountBlueKlient), NastaveniSite.JmenoSouboru);
            }
        }
        public static bool ExistujeSouborSnastavenim {
            get {
                return File.Exists(NastaveniSite.CestaKsouboru);
            }
        }

        internal NastaveniSite(string sServer, int iPort) {
            this.sServer = sServer;
            this.iPort = iPort;
        }

        internal void Ulozit() {
            // FileMode.Create truncates an existing file, so each save replaces the whole file. No
            // XML declaration is written, only one root element with server and port attributes.
            using (FileStream fs = new FileStream(NastaveniSite.CestaKsouboru, FileMode.Create)) {
                XmlTextWriter xtw = new XmlTextWriter(fs, Encoding.UTF8);
                xtw.Formatting = Formatting.None;

                xtw.WriteStartElement(NastaveniSite.xNastaveni);
                xtw.WriteAttributeString(xServer, this.sServer);
                xtw.WriteAttributeString(xPort, this.iPort.ToString());
                xtw.WriteEndElement();

                xtw.Close();
            }
        }

        public static NastaveniSite NacistNastaveniSite() {
            if (!NastaveniSite.ExistujeSouborSnastavenim) {
                return null;
            }

            try {
                XmlDocument doc = new XmlDocument();
                doc.PreserveWhitespace = true;
                doc.Load(NastaveniSite.CestaKsouboru);
                XmlNode n = doc.DocumentElement;
                string sServer = n.Attributes[NastaveniSite.xServer].Value;
                int iPort = Int32.Parse(n.Attributes[NastaveniSite.xPort].Value);

                return new NastaveniSite(sServer, iPort);
            } catch {
                return null;
            }
        }

        public static bool ZobrazitDialogNastaveni() {
            NastaveniSite nastaveni = NastaveniSite.NacistNastaveniSite();
            using (Dialogs.NastaveniSite ns = new Dialogs.NastaveniSite(nastaveni)) {
                // True only when the dialog closes with OK; the dialog receives null if nothing
                // valid is stored.
                return (ns.ShowDialog() == DialogResult.OK);
            }
        }

        public static void UlozitNastaveni(string sServer, int iPort) {
            NastaveniSite ns = new NastaveniSite(sServer, iPort);
            ns.Ulozit();
        }

        public string Server {
            get {
                return this.sServer;
            }
        }
        public int Port {
            get {
                return this.iPort;
            }
        }
    }
}
