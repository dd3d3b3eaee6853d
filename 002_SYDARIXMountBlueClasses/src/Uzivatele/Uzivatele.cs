/*
 * Keeps one process-wide collection of loaded users, keyed by UID, and creates, loads and removes
 * their files in the data folder. Inicializovat builds the collection and fills it from the user
 * files, each a Base64-encoded UTF-8 XML document named after its UID; the overload first writes
 * default users when the folder is empty. Failures during loading and removal are reported through
 * the static Chyba event rather than thrown. Each loaded or generated UID is registered with UID
 * so that new IDs avoid collisions. The class derives from MarshalByRefObject so it can be used
 * across application domains.
 */
namespace SYDARIX.MountBlue.Classes.Uzivatele
{
    using SYDARIX.MountBlue.ResourcesU;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;
    using System.Runtime.Remoting.Lifetime;

    /// <summary>
    /// Collection načtených uživatelů.
    /// </summary>
    public class Uzivatele : MarshalByRefObject, IEnumerable<Uzivatel.Uzivatel>
    {
        #region Statické proměnné a metody
        public delegate void ChybaDeleg(string text, string zahlavi);
        /// <summary>
        /// Raised by ChybaEvent with a message and a title; when nobody subscribes, errors are
        /// dropped without notice.
        /// </summary>
        public static event ChybaDeleg Chyba;

        /// <summary>
        /// The single instance returned by AktualniUzivatele; it is null until Inicializovat runs.
        /// </summary>
        static Uzivatele uzivatele;
        #endregion

        #region Proměnné instancí uživatelů
        /// <summary>
        /// Klíč = uživ. ID, hodnota = instance uživatele
        /// </summary>
        protected Dictionary<uint, Uzivatel.Uzivatel> nacteniUzivatele;
        #endregion

        /// <summary>
        /// Vytvoří kolekci a načte uživatele ze složky dat.
        /// </summary>
        public static void Inicializovat()
        {
            // Each call replaces the whole collection and reloads from disk, so references to an
            // earlier instance keep its old contents.
            uzivatele = new Uzivatele();
            uzivatele.NactiUzivatele();
        }

        /// <summary>
        /// Inicializuje a vytvoří výchozí uživatele.
        /// </summary>
        public static void Inicializovat(eTypUzivatelu typ)
        {
            // Defaults are written to disk before loading so that the load picks them up.
            VytvoritVychoziUzivatele(typ);
            Inicializovat();
        }

        /// <summary>
        /// Vracím vytvořené uživatele.
        /// </summary>
        public static Uzivatele AktualniUzivatele
        {
            get
            {
                return uzivatele;
            }
        }

        /// <summary>
        /// Vracím instanci na základě UID
        /// </summary>
        public Uzivatel.Uzivatel this[uint uid]
        {
            get
            {
                // A missing UID throws KeyNotFoundException, which is swallowed so the indexer
                // returns null.
                try {
                    return nacteniUzivatele[uid];
                }
                catch {
                }
                return null;
            }
        }

        /// <summary>
        /// Vracím instanci na základě uživatelského jména.
        /// </summary>
        public Uzivatel.Uzivatel this[string uzivJmeno]
        {
            get
            {
                // Only the argument is lowercased; the stored UzivJmeno is compared as it is, so a
                // name stored with capitals is never found. A null argument throws, and the search
                // is linear over all users.
                string uj = uzivJmeno.ToLower();

                foreach (Uzivatel.Uzivatel u in this) {
                    if (u.UzivJmeno == uj) {
                        return u;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Vracím počet vytvořených uživatelů.
        /// </summary>
        public int PocetUzivatelu
        {
            get
            {
                return nacteniUzivatele.Count;
            }
        }

        #region Výchozí uživatelé
        /// <summary>
        /// Typ nového uživatele.
        /// </summary>
        public enum eTypNovehoUzivatele : byte
        {
            StudentDemo = 0,
            StudentDomaci = 1,
            StudentSkolni = 2,
            StudentZeSkoly = 3,
            Ucitel = 4,
            Admin = 5
        }

        /// <summary>
        /// Typ výchozích uživatelů.
        /// </summary>
        public enum eTypUzivatelu : byte
        {
            demo = 0,
            domaci = 1,
            administrator = 2
        }

        /// <summary>
        /// Vytvářím výchozí uživatele.
        /// </summary>
        /// <returns>0 = v pořádku, 1 = chyba</returns>
        public static int VytvoritVychoziUzivatele(eTypUzivatelu typ)
        {
            try {
                string[] soubory = SlozkaData.SouboryUzivatelu();

                // Defaults are created only when the data folder has no user files; otherwise
                // nothing happens and the result is 0.
                if (soubory.Length == 0) {
                    if (typ == eTypUzivatelu.demo || typ == eTypUzivatelu.domaci) {

                        // přesun souborů po aktualizaci aplikace
                        if (typ == eTypUzivatelu.domaci && PresunSouboruUzivateluPoUpgrade()) {
                            return 0;
                        }

                        // Creates four students numbered 1 to 4. Each index goes to
                        // NacistVychoziHodnoty(int) after the general defaults, and each student
                        // is saved at once.
                        for (int i = 1; i <= 4; i++) {
                            uint uid = UID.GenerujUID();
                            Uzivatel.StudentDD u;
                            if (typ == eTypUzivatelu.demo) {
                                u = new Uzivatel.StudentDemo(uid);
                            }
                            else {
                                u = new Uzivatel.StudentDomaci(uid);
                            }

                            u.NacistVychoziHodnoty();
                            u.NacistVychoziHodnoty(i);
                            u.Ulozit();
                        }
                    }
                    else if (typ == eTypUzivatelu.administrator) {
                        // The admin gets the fixed MinimalniUID, which GenerujUID never returns,
                        // so it cannot collide with a generated ID. It joins the used list later,
                        // when it is loaded from its file.
                        uint uid = UID.MinimalniUID;
                        Uzivatel.Admin u = new Uzivatel.Admin(uid);
                        u.NacistVychoziHodnoty();
                        u.Ulozit();
                    }
                }
            }
            catch {
                // Any failure, even partway through, gives 1; users saved before the failure stay
                // on disk.
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Přesunout soubory uživatelů ze staré složky do složky dat.
        /// </summary>
        private static bool PresunSouboruUzivateluPoUpgrade()
        {
            try {
                // The old location is a users folder beside the executable; if it is missing,
                // GetFiles throws and the method returns false.
                string staraSlozka = Path.Combine(Application.StartupPath, SlozkaData.slozkaUzivatele);
                string[] soubory = Directory.GetFiles(staraSlozka, SlozkaData.FiltrUzivatelu);

                if (soubory.Length == 0) {
                    return false;
                }

                foreach (string soubor in soubory) {
                    // Errors on single files are swallowed inside PresunoutSoubor; the move counts
                    // only if a user file reached the data folder.
                    PresunoutSoubor(soubor);
                }
            }
            catch {
                return false;
            }

            return SlozkaData.SouboryUzivatelu().Length > 0;
        }

        /// <summary>
        /// Zkopírovat soubor do složky uživatelů, pokud tam ještě není.
        /// </summary>
        private static void PresunoutSoubor(string zdroj)
        {
            try {
                // Files are copied, not moved, so the originals stay in the old folder. An
                // existing target is kept untouched, and any copy error is ignored.
                string cil = Path.Combine(SlozkaData.CestaUzivatele, Path.GetFileName(zdroj));

                if (File.Exists(cil)) {
                    return;
                }

                File.Copy(zdroj, cil, false);
            }
            catch {
            }
        }
        #endregion

        /// <summary>
        /// Načítám uživatele ze zadané cesty.
        /// </summary>
        /// <param name="sCestaKsouboru">Zadaná cesta.</param>
        /// <returns>Instance uživatele.</returns>
        private Uzivatel.Uzivatel NactiUzivatele(string sCestaKsouboru)
        {
            Uzivatel.Uzivatel uzivatel = null;

            UInt32 uid;
            // A missing file, or a name that is not a valid UID, gives null instead of an
            // exception, and the caller skips it.
            if (File.Exists(sCestaKsouboru) && UID.OveritJmenoSouboru(sCestaKsouboru, out uid)) {

                // načítání obsahu souboru
                string soubor;
                using (FileStream fs = new FileStream(sCestaKsouboru, FileMode.Open, FileAccess.Read)) {
                    StreamReader sr = new StreamReader(fs, Encoding.UTF8);
                    soubor = sr.ReadToEnd();
                    sr.Close();
                }

                // dekódování souboru
                string xml = Encoding.UTF8.GetString(Convert.FromBase64String(soubor));

                // čtení xml
                XmlDocument doc = new XmlDocument();
                // With no resolver set, the document loads no external DTDs or entities.
                doc.XmlResolver = null;
                doc.PreserveWhitespace = true;
                // Invalid Base64 or malformed XML throws; NactiUzivatele() reports it and then
                // tries the backup file.
                doc.LoadXml(xml);
                XmlNode n = doc.DocumentElement;

                // A missing version or type attribute makes the attribute indexer return null, and
                // reading Value then throws. Only "1.0" is accepted.
                if (n.Attributes[Uzivatel.Uzivatel.xVerze].Value != "1.0") {
                    throw new Exception("Nepodporovaná verze souboru uživatele.");
                }

                // získávám typ
                string type = n.Attributes[Uzivatel.Uzivatel.xTyp].Value;

                // The type attribute selects the subclass, and each subclass constructor reads its
                // own elements from n. The UID comes from the file name, not from the XML.
                switch (type) {
                    case Uzivatel.Uzivatel.xAdmin:
                        uzivatel = new Uzivatel.Admin(n, uid);
                        break;
                    case Uzivatel.Uzivatel.xUcitel:
                        uzivatel = new Uzivatel.Ucitel(n, uid);
                        break;
                    case Uzivatel.Uzivatel.xStudentDomaci:
                        uzivatel = new Uzivatel.StudentDomaci(n, uid);
                        break;
                    case Uzivatel.Uzivatel.xStudentSkolni:
                        uzivatel = new Uzivatel.StudentSkolni(n, uid);
                        break;
                    case Uzivatel.Uzivatel.xStudentDemo:
                        uzivatel = new Uzivatel.StudentDemo(n, uid);
                        break;
                    case Uzivatel.Uzivatel.xStudentZeSkoly:
                        uzivatel = new Uzivatel.StudentZeSkoly(n, uid);
                        break;
                    default:
                        throw new Exception("Soubor s neznámým typem uživatele.");
                }

                // The UID is registered only after a successful parse, so GenerujUID will not hand
                // out this ID again.
                UID.PridatPouziteUID(uid);
            }

            return uzivatel;
        }

        /// <summary>
        /// Vytvářím nového uživatele.
        /// </summary>
        public Uzivatel.Uzivatel VytvoritNovehoUzivatele(eTypNovehoUzivatele typ)
        {
            // GenerujUID already records the ID as used, so it stays reserved even if this user is
            // never saved.
            uint nove = ZjistitVolneUID();
            Uzivatel.Uzivatel uzivatel;

            switch (typ) {
                case eTypNovehoUzivatele.StudentDemo:
                    uzivatel = new Uzivatel.StudentDemo(nove);
                    break;
                case eTypNovehoUzivatele.StudentDomaci:
                    uzivatel = new Uzivatel.StudentDomaci(nove);
                    break;
                case eTypNovehoUzivatele.StudentSkolni:
                    uzivatel = new Uzivatel.StudentSkolni(nove);
                    break;
                case eTypNovehoUzivatele.StudentZeSkoly:
                    uzivatel = new Uzivatel.StudentZeSkoly(nove);
                    break;
                case eTypNovehoUzivatele.Ucitel:
                    uzivatel = new Uzivatel.Ucitel(nove);
                    break;
                case eTypNovehoUzivatele.Admin:
                    uzivatel = new Uzivatel.Admin(nove);
                    break;
                default:
                    uzivatel = null;
                    break;
            }

            if (uzivatel != null) {
                uzivatel.NacistVychoziHodnoty();
            }

            // The user is added to memory only; nothing is written to disk here.
            nacteniUzivatele.Add(nove, uzivatel);

            return uzivatel;
        }

        /// <summary>
        /// Odebírám uživatele na základě uživatelského jména.
        /// </summary>
        public bool OdebratUzivatele(string sUzivJmeno)
        {
            // The lookup goes through the string indexer, with its lowercasing rule, and then
            // hands over to the UID overload.
            Uzivatel.Uzivatel u = this[sUzivJmeno];

            if (u == null) {
                return false;
            }

            return OdebratUzivatele(u.UID);
        }

        /// <summary>
        /// Odebírám uživatele na základě UID.
        /// </summary>
        public bool OdebratUzivatele(uint uid)
        {
            try {
                lock (nacteniUzivatele) {
                    Uzivatel.Uzivatel u = this[uid];
                    // Matches every file whose name is the UID followed by a dot and more text.
                    // This includes a backup made by appending PostfixZaloznihoSouboru to the full
                    // name. For an unknown UID, u is null, so this line throws and the catch
                    // returns false.
                    string[] souboryUzivatele = Directory.GetFiles(SlozkaData.CestaUzivatele, u.UID + ".*");
                    foreach (string adresa in souboryUzivatele) {
                        string jmSoub = Path.GetFileName(adresa);
                        // nová adresa
                        string novAdresa = Path.Combine(SlozkaData.CestaSmazaniUzivatele, jmSoub);

                        // File.Move fails when the target exists, so an earlier copy in the
                        // deletion folder is deleted first.
                        if (File.Exists(novAdresa)) {
                            File.Delete(novAdresa);
                        }
                        File.Move(adresa, novAdresa);
                    }

                    // The UID stays in the used list of UID, so it is not issued again while the
                    // program runs.
                    nacteniUzivatele.Remove(uid);
                }
            }
            catch (Exception ex) {
                // Files moved before the failure stay in the deletion folder, while the user
                // remains in the collection.
                ChybaEvent(String.Format(Texty.Uzivatele_msgboxChybaOdstraneni, ex.Message),
                    Texty.Uzivatele_msgboxChybaOdstraneni_Title);
                return false;
            }

            return true;
        }

        public uint ZjistitVolneUID()
        {
            return UID.GenerujUID();
        }

        /// <summary>
        /// Inicializuje načtení uživatelů.
        /// </summary>
        private void NactiUzivatele()
        {
            try {
                // A fresh dictionary, so a reload discards users that were created in memory but
                // never saved.
                nacteniUzivatele = new Dictionary<uint, Uzivatel.Uzivatel>();

                // volaní vytvoření instancí
                foreach (string sCestaKsouboru in SlozkaData.SouboryUzivatelu()) {
                    Uzivatel.Uzivatel uzivatel = null;

                    try {
                        // v normálním případě se uživatel načte
                        uzivatel = NactiUzivatele(sCestaKsouboru);
                    }
                    catch (Exception ex) {
                        ChybaEvent(String.Format(Texty.Uzivatele_msgboxUzivateleNelzeNacist,
                            ex.Message) + " " + sCestaKsouboru, Texty.Uzivatele_msgboxUzivateleNelzeNacist_Title);

                        // The backup sits beside the main file, with PostfixZaloznihoSouboru
                        // appended to its full path.
                        string zaloha = sCestaKsouboru + SlozkaData.PostfixZaloznihoSouboru;

                        // pokud jsou problémy s načíáním uživatele, ale soubor je zálohován
                        if (File.Exists(zaloha)) {
                            try {
                                // pokusit se o načtení uživatele ze zálohy
                                uzivatel = NactiUzivatele(zaloha);
                            }
                            catch (Exception exz) {
                                ChybaEvent(String.Format(Texty.Uzivatele_msgboxUzivateleNelzeNacist,
                                    exz.Message) + " " + sCestaKsouboru, Texty.Uzivatele_msgboxUzivateleNelzeNacist_Title);
                            }
                        }
                    }

                    // If the UID is already present, the later user is dropped without a message,
                    // so the first one loaded wins.
                    if (uzivatel != null && !nacteniUzivatele.ContainsKey(uzivatel.UID)) {
                        nacteniUzivatele.Add(uzivatel.UID, uzivatel);
                    }
                }
            }
            catch (Exception ex) {
                // Reached when listing the files fails; users added before that remain in the
                // dictionary.
                ChybaEvent(String.Format(Texty.Uzivatele_msgboxUzivateleNelzeNacist, ex.Message),
                    Texty.Uzivatele_msgboxUzivateleNelzeNacist_Title);
            }
        }

        /// <summary>
        /// Existují studenti, kteří dokončili test?
        /// </summary>
        public bool ExistujiDokonceniStudenti()
        {
            foreach (Uzivatel.Uzivatel u in this) {
                // A student counts only when VystupDokoncen is true.
                if (u is Uzivatel.Student && (u as Uzivatel.Student).VystupDokoncen) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Seřazený seznam učitelů.
        /// </summary>
        public Uzivatel.Ucitel[] SerazenySeznamUcitelu()
        {
            List<Uzivatel.Ucitel> sezUzv = new List<Uzivatel.Ucitel>();

            foreach (Uzivatel.Uzivatel u in this) {
                if (u is Uzivatel.Ucitel) {
                    sezUzv.Add(u as Uzivatel.Ucitel);
                }
            }

            sezUzv.Sort(new Uzivatel.SeraditUcitele());

            return sezUzv.ToArray();
        }

        /// <summary>
        /// Seřazený seznam uživatelů bez administrátorů.
        /// </summary>
        public Uzivatel.Uzivatel[] SerazenySeznamUzivatelu()
        {
            List<Uzivatel.Uzivatel> sezUzv = new List<Uzivatel.Uzivatel>();

            foreach (Uzivatel.Uzivatel u in this) {
                // Admins are left out; teachers and every kind of student are kept and then sorted
                // by SeraditUzivatele.
                if (!(u is Uzivatel.Admin)) {
                    sezUzv.Add(u);
                }
            }

            sezUzv.Sort(new Uzivatel.SeraditUzivatele());

            return sezUzv.ToArray();
        }

        #region Chyba event
        /// <summary>
        /// Vyvolávám chybový event.
        /// </summary>
        internal static void ChybaEvent(string text, string zahlavi)
        {
            if (Chyba != null) {
                Chyba(text, zahlavi);
            }
        }
        #endregion

        #region AppDomain
        /// <summary>
        /// Prodlužuje životnost objektu pro vzdálený přístup na 8 hodin.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            ILease lease = (ILease)base.InitializeLifetimeService();
            // Lease times can be set only while the lease is still in its Initial state; later
            // calls return the existing lease unchanged.
            if (lease.CurrentState == LeaseState.Initial) {
                lease.InitialLeaseTime = TimeSpan.FromHours(8);
                lease.RenewOnCallTime = TimeSpan.FromHours(8);
            }
            return lease;
        }
        #endregion

        #region Enumerator
        /// <summary>
        /// Enumerates the dictionary values directly, so their order is not defined, and adding or
        /// removing users inside a foreach throws InvalidOperationException.
        /// </summary>
        public System.Collections.Generic.IEnumerator<Uzivatel.Uzivatel> GetEnumerator()
        {
            return nacteniUzivatele.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return nacteniUzivatele.Values.GetEnumerator();
        }
        #endregion
    }
}
