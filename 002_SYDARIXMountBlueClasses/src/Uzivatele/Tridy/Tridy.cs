/*
 * Loads all school classes from an XML file into a dictionary keyed by class ID and lets callers
 * add, remove, look up and list them. It writes them back through a temporary file, keeping a
 * backup of the previous file. InicializovatTridy creates the shared instance that AktualniTridy
 * returns, so it must run first. A separate list keeps every ID seen in the file or handed out by
 * GenerujIDtridy, and new IDs are drawn at random until one is not in it. The object is remoted by
 * reference with an eight-hour lease.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.IO;
using System.Xml;

using System.Collections;
using System.Runtime.Remoting.Lifetime;

using SYDARIX.MountBlue.ResourcesU;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Tridy {
    // pocita se, ze se bude pouzivat spolecna instance za celou dobu kvuli unikatnosti a ampartu pro opakovane pouziti
    public class Tridy : MarshalByRefObject, IEnumerable<Trida> {
        private const string xTridy = "tridy";
        private const string xTrida = "trida";

        private Dictionary<int, Trida> tridy;
        /// <summary>
        /// IDs are never removed from this list, even when a class is deleted, so a removed class's
        /// ID is not reissued by this instance.
        /// </summary>
        private List<int> rezervID;

        private static Tridy nacteneTridy;

        // konstruktor nacte soubor s tridami
        public Tridy() {
            tridy = new Dictionary<int, Trida>();
            rezervID = new List<int>();

            if (File.Exists(Tridy.SouborTridy)) {
                XmlDocument doc = new XmlDocument();
                doc.PreserveWhitespace = true;
                doc.Load(Tridy.SouborTridy);

                XmlNode n = doc.DocumentElement;

                foreach (XmlNode no in n.SelectNodes(xTrida)) {
                    Trida trida = new Trida(no);
                    rezervID.Add(trida.TridaID);
                    // A repeated trida-id in the file makes Dictionary.Add throw, and the
                    // exception leaves the constructor.
                    tridy.Add(trida.TridaID, trida);
                }
            }
        }

        public static void InicializovatTridy() {
            Tridy.nacteneTridy = new Tridy();
        }

        public static Tridy AktualniTridy {
            // Null until InicializovatTridy has run.
            get { return nacteneTridy; }
        }

        public Trida this[int tridaID] {
            get {
                try {
                    // An unknown ID throws KeyNotFoundException, which is turned into null.
                    return this.tridy[tridaID];
                } catch {
                    return null;
                }
            }
        }

        public int PocetTrid {
            get { return this.tridy.Count; }
        }

        // retezec obsahujici kompletni cestu k .mbt souboru, ktery se pouziva k ukladani tridnich informaci
        public static string SouborTridy {
            get { return Path.Combine(SlozkaData.CestaUzivatele, SlozkaData.SouborTridy); }
        }

        public Trida[] SerazenySeznamTrid() {
            List<Trida> lTridy = new List<Trida>(this);
            lTridy.Sort(new SeraditTridy());
            return lTridy.ToArray();
        }

        // vytvori tridu s nove vygenerovanym ID a vrati ji
        public Trida PridatNovouTridu() {
            int iTridaID = this.GenerujIDtridy();
            Trida nt = new Trida(iTridaID);
            // A new class starts in the first valid year, with an empty label and no teacher, and
            // is not saved until Ulozit is called.
            nt.RocnikID = Rocniky.PlatneIDrocniku[0];
            nt.Oznaceni = string.Empty;
            nt.UcitelUID = 0;
            if (!this.rezervID.Contains(iTridaID)) {
                this.rezervID.Add(iTridaID);
            }
            this.tridy.Add(iTridaID, nt);
            return nt;
        }

        // vymaze tridu s parametrem ID, pokud existuje
        public void OdebratTridu(int tridaID) {
            if (this.tridy.ContainsKey(tridaID)) {
                this.tridy.Remove(tridaID); // dle msdn se kontroluje existence klice
            }

            // Saves even when the ID was not present.
            this.Ulozit();
        }

        // vrati , jestli je dana trida na nastavenem rocniku s oznacenym oznacenim, vyjma jedne hodnoty ID tridy
        public bool ExistujeTrida(int iRocnikID, string sOznaceni, int vyjmaTridyID) {
            // Labels compare case-insensitively and the class with ID vyjmaTridyID is ignored. For
            // example, when editing class 1234 in year 1 labelled A, asking for year 1 and "a"
            // while excluding 1234 gives false, while another class with those values gives true.
            foreach (Trida t in this) {
                if (t.RocnikID == iRocnikID &&
                    t.Oznaceni.ToUpper() == sOznaceni.ToUpper() &&
                    t.TridaID != vyjmaTridyID) {
                    return true;
                }
            }
            return false;
        }

        // ulozi tridy do souboru a puvodni soubor zazalohuje
        public void Ulozit() {
            string souborTridy = Tridy.SouborTridy;
            string novySouborTridy = souborTridy + SlozkaData.PostfixDocasnehoSouboru;
            string zalohaSouboruTridy = souborTridy + SlozkaData.PostfixZaloznihoSouboru;

            try {
                // The new content goes to a temporary file first, so a failure while writing
                // leaves the existing file untouched.
                using (XmlTextWriter xtw = new XmlTextWriter(novySouborTridy, Encoding.UTF8)) {
                    xtw.Formatting = Formatting.None;

                    xtw.WriteStartDocument(true);
                    xtw.WriteStartElement(Tridy.xTridy);

                    foreach (Trida t in this.tridy.Values) {
                        xtw.WriteStartElement(Tridy.xTrida);
                        t.UlozitXML(xtw);
                        xtw.WriteEndElement();
                    }

                    xtw.WriteEndDocument();
                }

                // vytvor zalohu
                if (File.Exists(souborTridy)) {
                    // The previous file is copied to the backup name before being overwritten, so
                    // the backup holds the version from before the last successful save.
                    File.Copy(souborTridy, zalohaSouboruTridy, true);
                }

                // aktualizuj soubor
                File.Copy(novySouborTridy, souborTridy, true);
                File.Delete(novySouborTridy);
            } catch (Exception e) {
                // Any exception while writing, backing up or replacing is reported through the
                // user collection's error event instead of being thrown.
                Uzivatele.ChybaEvent(string.Format(Texty.Uzivatele_msgboxNelzeUlozit, e.Message), Texty.Uzivatele_msgboxNelzeUlozit_Title);
            }
        }

        // generuje nove a testuje jedinecne ID pro tridy
        public int GenerujIDtridy() {
            Random rnd;
            int iGenerovano = 0;
            lock (this.rezervID) {
                rnd = new Random();
                do {
                    // Random.Next excludes the upper bound, so IDs range from 1000 to 9998. The
                    // chosen ID is reserved inside the lock, so two calls on one instance never
                    // return the same value.
                    iGenerovano = rnd.Next(1000, 9999);
                } while (this.rezervID.Contains(iGenerovano) || iGenerovano < 1000);
                this.rezervID.Add(iGenerovano);
            }
            return iGenerovano;
        }

        public override object InitializeLifetimeService() {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial) {
                lease.InitialLeaseTime = TimeSpan.FromHours(8);
                lease.RenewOnCallTime = TimeSpan.FromHours(8);
            }
            return lease;
        }

        // vrací jednotlivé třídy
        public IEnumerator<Trida> GetEnumerator() {
            // Enumerates in dictionary order, not sorted; SerazenySeznamTrid gives a sorted copy.
            return this.tridy.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return this.tridy.Values.GetEnumerator();
        }
    }
}
