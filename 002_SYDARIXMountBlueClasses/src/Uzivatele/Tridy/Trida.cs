/*
 * Holds one school class: its ID, year-of-study ID, label and the UID of its class teacher,
 * remoted by reference with an eight-hour lease. Instances are read from and written to trida XML
 * elements as attributes. The teacher and the students are found on each call by scanning the
 * current user collection rather than being stored. A teacher UID of 0 means no teacher is
 * assigned.
 */
using System;
using System.Collections.Generic;

using System.Xml;

using System.Runtime.Remoting.Lifetime;

using SYDARIX.MountBlue.ResourcesU;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Tridy {
    public class Trida : MarshalByRefObject {
        private const string FormatTridyToString = "{0} {1}";

        private const string xTridaID = "trida-id";
        private const string xRocnik = "rocnik";
        private const string xOznaceni = "oznaceni";
        private const string xUcitelUID = "ucitel-uid";

        private int iTridaID;
        private int iRocnikID;
        private string sOznaceni;
        private UInt32 uiUcitelUID;

        // nová třída
        public Trida(int tridaID) {
            // Leaves RocnikID at 0, Oznaceni null and UcitelUID 0; PridatNovouTridu in Tridy fills
            // them in.
            this.iTridaID = tridaID;
        }

        // načtení třídy
        public Trida(XmlNode n) {
            // All four attributes must be present, and the parsed ones numeric; otherwise the
            // constructor throws and no class is created.
            this.iTridaID = Int32.Parse(n.Attributes[xTridaID].Value);
            this.iRocnikID = Int32.Parse(n.Attributes[xRocnik].Value);
            this.sOznaceni = n.Attributes[xOznaceni].Value;
            this.uiUcitelUID = UInt32.Parse(n.Attributes[xUcitelUID].Value);
        }

        // atributy

        public int TridaID {
            get { return this.iTridaID; }
        }

        public string Rocnik {
            get { return Rocniky.RocnikPodleID(this.iRocnikID); }
        }

        public int RocnikID {
            get { return this.iRocnikID; }
            set { this.iRocnikID = value; }
        }

        public string Oznaceni {
            get { return this.sOznaceni; }
            set { this.sOznaceni = value; }
        }

        public UInt32 UcitelUID {
            get { return this.uiUcitelUID; }
            set { this.uiUcitelUID = value; }
        }

        public bool JeUcitelZadany {
            get { return this.UcitelUID != 0; }
        }

        // metody

        // uloží ID třídy, ročník, označení a ID učitele třídy
        internal void UlozitXML(XmlTextWriter xtw) {
            // Writes attributes only, so the caller must already have opened the element and must
            // close it afterwards.
            xtw.WriteAttributeString(xTridaID, this.TridaID.ToString());
            xtw.WriteAttributeString(xRocnik, this.RocnikID.ToString());
            xtw.WriteAttributeString(xOznaceni, this.Oznaceni);
            xtw.WriteAttributeString(xUcitelUID, this.UcitelUID.ToString());
        }

        // vraci instanci tridniho ucitele
        public Uzivatel.Ucitel UcitelTridy() {
            if (!this.JeUcitelZadany) {
                return null;
            }

            // Linear search; a matching UID on a user who is not a teacher is skipped, giving
            // null.
            foreach (Uzivatel.Uzivatel uziv in Uzivatele.AktualniUzivatele) {
                if (uziv is Uzivatel.Ucitel) {
                    if (uziv.UID == this.uiUcitelUID) {
                        return (Uzivatel.Ucitel)uziv;
                    }
                }
            }
            return null;
        }

        // uvede krestni a prijmeni tridniho ucitele
        public string UcitelTridyToString() {
            if (!this.JeUcitelZadany) {
                return Texty.Trida_ucitelNespecifikovany;
            }

            Uzivatel.Ucitel ucitel = this.UcitelTridy();

            // Returns the same not-specified text whether no UID is set or the UID matches no
            // teacher.
            if (ucitel == null) {
                return Texty.Trida_ucitelNespecifikovany;
            } else {
                return ucitel.CeleJmenoStituly;
            }
        }

        // vrati studenty teto tridy
        public Uzivatel.Student[] StudentiTridy() {
            List<Uzivatel.Student> lStudenti = new List<Uzivatel.Student>();

            foreach (Uzivatel.Uzivatel uziv in Uzivatele.AktualniUzivatele) {
                // Only StudentSkolni users are checked, and their TridaID must equal this class's
                // ID.
                if (uziv is Uzivatel.StudentSkolni) {
                    Uzivatel.StudentSkolni stud = (Uzivatel.StudentSkolni)uziv;
                    if (stud.TridaID == this.iTridaID) {
                        lStudenti.Add(stud);
                    }
                }
            }
            // The list is rebuilt and sorted with SeraditStudenty on every call, so the result is
            // a fresh snapshot.
            lStudenti.Sort(new Uzivatel.SeraditStudenty());
            return lStudenti.ToArray();
        }

        // vrati pocetstudentu danne tridy
        public int PocetStudentuVeTride() {
            // Builds and sorts the full student array just to count it.
            return this.StudentiTridy().Length;
        }

        // prevede informace o tride do Stringu ve tvaru "ročník označení třídy"
        public override string ToString() {
            // Uses the year-of-study text, not the raw ID, followed by the label; for example,
            // RocnikID 3 with label A gives the formatted text for 3, a space and A.
            return String.Format(FormatTridyToString, this.Rocnik, this.Oznaceni);
        }

        public override object InitializeLifetimeService() {
            ILease lease = (ILease)base.InitializeLifetimeService();
            if (lease.CurrentState == LeaseState.Initial) {
                lease.InitialLeaseTime = TimeSpan.FromHours(8);
                lease.RenewOnCallTime = TimeSpan.FromHours(8);
            }
            return lease;
        }
    }
}
