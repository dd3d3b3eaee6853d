/*
 * Holds the student side of the user model, plus three comparers that order users, teachers and
 * students by surname, then first name, then user name, ignoring case under the current culture
 * and putting nulls last. Student loads its state from child elements of a user node and writes
 * the same elements back in UlozitXML after the base class's own. Most mutators call Ulozit
 * straight away so the change is persisted. StudentDD and its subclasses answer every grading
 * member with fixed values. StudentSkolni adds a class ID, a highest-reached lesson and a timed
 * grading permission kept only in memory. StudentZeSkoly adds a stored school ID on top of
 * StudentDomaci.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel
{
    /// <summary>
    /// For example, "novak" and "Novak" tie on surname, so the first name decides. If that also
    /// ties, the user name decides.
    /// </summary>
    internal class SeraditUzivatele : Comparer<Uzivatel>
    {
        public override int Compare(Uzivatel x, Uzivatel y)
        {
            // A null x returns 1 against a non-null y, so nulls sort after every real user.
            if (x == null) 
            { if (y == null) { return 0; } return 1; }
            else if (y == null)
            { if (x == null) { return 0; } return -1; }

            int vys = StringComparer.CurrentCultureIgnoreCase.Compare(x.Prijmeni, y.Prijmeni);
            if (vys != 0) { return vys; }
            vys = StringComparer.CurrentCultureIgnoreCase.Compare(x.Jmeno, y.Jmeno);
            if (vys != 0) { return vys; }
            return StringComparer.CurrentCultureIgnoreCase.Compare(x.UzivJmeno, y.UzivJmeno);
        }
    }
    internal class SeraditUcitele : Comparer<Ucitel>
    {
        public override int Compare(Ucitel x, Ucitel y)
        {
            if (x == null)
            { if (y == null) { return 0; } return 1; }
            else if (y == null)
            { if (x == null) { return 0; } return -1; }

            int vys = StringComparer.CurrentCultureIgnoreCase.Compare(x.Prijmeni, y.Prijmeni);
            if (vys != 0) { return vys; }
            vys = StringComparer.CurrentCultureIgnoreCase.Compare(x.Jmeno, y.Jmeno);
            if (vys != 0) { return vys; }
            return StringComparer.CurrentCultureIgnoreCase.Compare(x.UzivJmeno, y.UzivJmeno);
        }
    }
	internal class SeraditStudenty : Comparer<Student>
	{
        public override int Compare(Student x, Student y)
        {
            if (x == null)
            { if (y == null) { return 0; } return 1; }
            else if (y == null)
            { if (x == null) { return 0; } return -1; }

            int vys = StringComparer.CurrentCultureIgnoreCase.Compare(x.Prijmeni, y.Prijmeni);
            if (vys != 0) { return vys; }
            vys = StringComparer.CurrentCultureIgnoreCase.Compare(x.Jmeno, y.Jmeno);
            if (vys != 0) { return vys; }
            return StringComparer.CurrentCultureIgnoreCase.Compare(x.UzivJmeno, y.UzivJmeno);
        }
    }
	/// <summary>
	/// Mutators such as PridatMalouOdmenu and NastavitCviceni persist through Ulozit.
	/// NastavitVystupDokoncen and NastavitVyukaDokoncena change state without saving.
	/// </summary>
	public abstract class Student : Uzivatel
	{
        /// <summary>
        /// Pocet malych odmen nutnych pro velkou odmenu
        /// </summary>
        public const int PocetMalychOdmenNaVelkou = 5;
        /// <summary>
        /// Max pocet zobrazeni infa o odmene
        /// </summary>
        public const byte PocetZobrazeniInfoOodmene = 3;
		//xml
		private const string xDatumDokonceni = "datum-dokonceni";
		/// <summary>
		/// These element names are shared by the loading constructor and UlozitXML, so both must
		/// change together.
		/// </summary>
		private const string xCviceni = "cviceni";
		private const string xVystupDokoncen = "vystup-dokoncen";
		private const string xVyukaDokoncena = "vyuka-dokoncena";
        private const string xPocetMalychOdmen = "pocet-malych-odmen";
        private const string xPocetInfoOodmene = "pocet-info-o-odmene";
        private const string xZnameKlavesy = "zname-klavesy";
        private const string xKlasifikace = "klasifikace";
        //data
		protected Cviceni.OznaceniCviceni oznCviceni;
		protected DateTime dDatumDokonceni;
		protected bool bVystupDokoncen;
		protected bool bVyukaDokoncena;
        /// <summary>
        /// This flag is neither saved nor loaded, so it is false for every freshly loaded student.
        /// </summary>
        private bool bPraveDokonceno;
        /// <summary>
        /// This is the running total of small rewards. The big and small counts are derived from
        /// it: a total of 12 gives 2 big rewards (12 / 5) and 2 small ones (12 % 5).
        /// </summary>
        protected int iPocetMalychOdmen;
        protected byte byPocetInfoOodmene;
        private Klasifikace.Klasifikace oKlasifikace;
        protected string sZnameKlavesy;

        //klasifikace
        public abstract bool KlasifikaceOpakovani { get; }
        /// <summary>
        /// The grading members are abstract because StudentDD answers them with constants, while
        /// StudentSkolni keeps real state for them.
        /// </summary>
        public abstract uint KlasifikaceOpakovaniID { get; }
        public abstract bool KlasifikacePovolena { get; }
        public abstract void KlasifikaceNastavitOpakovani(uint IDcviceni);
        public abstract void KlasifikacePovolit();
        public abstract void KlasifikaceZakazat();
        public abstract bool KlasifikacePravePovolena { get; }
        public abstract bool KlasifikaciPravePise { get; }
        public abstract void KlasifikaceZacalPsat();
        public abstract void KlasifikacePrestalPsat();

		/// <summary>
		/// Zjisti, zda je spustena lavina
		/// </summary>
		/// <returns></returns>
        public abstract bool JeSpustenaLavina();


        /// <summary>
        /// A new student starts with an empty lesson mark, an empty grading list and an empty
        /// known-keys string. The counters are zero and the completion date is default(DateTime).
        /// </summary>
        protected Student(uint uid) : base(uid) 
		{
            this.oznCviceni = new Cviceni.OznaceniCviceni();
            this.oKlasifikace = new Classes.Uzivatele.Klasifikace.Klasifikace(this);
            this.sZnameKlavesy = String.Empty;
		}
		/// <summary>
		/// Every child element must exist, or SelectSingleNode returns null and the constructor
		/// throws. The parsers read back what UlozitXML writes: the "s" date format and
		/// bool.ToString's True/False.
		/// </summary>
		protected Student(XmlNode n, uint uid)
			: base(n, uid) 
		{
			this.oznCviceni = new Cviceni.OznaceniCviceni(n, xCviceni);
			this.dDatumDokonceni = DateTime.Parse(n.SelectSingleNode(xDatumDokonceni).InnerText);
			this.bVystupDokoncen = bool.Parse(n.SelectSingleNode(xVystupDokoncen).InnerText);
			this.bVyukaDokoncena = bool.Parse(n.SelectSingleNode(xVyukaDokoncena).InnerText);
            this.iPocetMalychOdmen = int.Parse(n.SelectSingleNode(xPocetMalychOdmen).InnerText);
            this.byPocetInfoOodmene = byte.Parse(n.SelectSingleNode(xPocetInfoOodmene).InnerText);
            this.sZnameKlavesy = n.SelectSingleNode(xZnameKlavesy).InnerText;
             // The grading list is built last and receives this student, whose Ulozit it calls
             // when a grade is added.
             this.oKlasifikace =
                new Classes.Uzivatele.Klasifikace.Klasifikace(n, xKlasifikace, this);
        }

	
		
		/// <summary>
		/// Cviceni, ktere se studentovi priradilo
		/// </summary>
		public Cviceni.OznaceniCviceni Cviceni
		{
			get { return this.oznCviceni; }
		}
		/// <summary>
		/// Ulozi cviceni studenta
		/// </summary>
		public virtual void NastavitCviceni(Cviceni.OznaceniCviceni cvic)
        {
			// This method is virtual, and StudentSkolni overrides it to update the highest lesson
			// before this method stores the lesson and saves.
			this.oznCviceni = cvic;
			this.Ulozit();
		}
        /// <summary>
        /// Nastavi cviceni studenta a ulozi ho
        /// </summary>
        /// <param name="cvic"></param>
        public void NastavitCviceniRucne(Cviceni.OznaceniCviceni cvic)
        {
            // This method is not virtual, so on a StudentSkolni it sets the lesson without
            // touching CviceniMax.
            this.oznCviceni = cvic;
            this.Ulozit();
        }

        /// <summary>
        /// Klasifikace uzivatele
        /// </summary>
        public Classes.Uzivatele.Klasifikace.Klasifikace Klasifikace
        {
            get { return this.oKlasifikace; }
        }

        /// <summary>
        /// Pocet malych odmen studenta
        /// </summary>
        public int PocetMalychOdmen
        { get { return this.iPocetMalychOdmen % Student.PocetMalychOdmenNaVelkou; } }
        /// <summary>
        /// Pocet velkych odmen studenta
        /// </summary>
        public int PocetVelkychOdmen
        { get { return this.iPocetMalychOdmen / Student.PocetMalychOdmenNaVelkou; } }
		
        /// <summary>
        /// Prida malou odmenu studentovi
        /// </summary>
        public void PridatMalouOdmenu()
        {
            // For example, going from 9 to 10 turns the counts into 2 big rewards and 0 small
            // ones.
            this.iPocetMalychOdmen++;
            this.Ulozit();
        }
        /// <summary>
        /// Odebere velkou odmenu studentovi
        /// </summary>
        public void OdebratVelkouOdmenu()
        {
            // Removing a big reward takes five from the total, clamped at zero. A total of 7
            // becomes 2. A total of 3 becomes 0, which discards the leftover small rewards.
            this.iPocetMalychOdmen -= Student.PocetMalychOdmenNaVelkou;
            if (this.iPocetMalychOdmen < 0) { this.iPocetMalychOdmen = 0; }
            this.Ulozit();
        }

        /// <summary>
        /// Zjisti, zda student muze pouzit velkou odmenu
        /// </summary>
        public bool MuzeVyuzitVelkeOdmeny
        { get { return this.PocetVelkychOdmen > 0; } }

		/// <summary>
		/// Vraci datum dokonceni studia studenta
		/// </summary>
		public DateTime DatumDokonceni
		{
			get { return this.dDatumDokonceni; }
		}
		/// <summary>
		/// Nastavi datum dokonceni a stav studenta na dokoncen
		/// </summary>
		public void NastavitVystupDokoncen()
		{
            // The date and flags change in memory only. The history record is appended through
            // Historie.PridatZaznam, and Ulozit is not called here.
            this.dDatumDokonceni = DateTime.Now;
			this.bVystupDokoncen = true;
            this.bPraveDokonceno = true;
            this.Historie.PridatZaznam(new Classes.Uzivatele.Historie.ZaznVystupDokoncen());
		}
        /// <summary>
        /// Nastavi studenta na dokonceni vyuky
        /// </summary>
        public void NastavitVyukaDokoncena()
        {
            // Unlike NastavitVystupDokoncen, this sets no date, adds no history record and does
            // not save.
            this.bVyukaDokoncena = true;
            this.bPraveDokonceno = true;
        }
        /// <summary>
        /// Ceka na klasifikaci?
        /// </summary>
        public bool PraveDokonceno
        { get { return bPraveDokonceno; } set { bPraveDokonceno = value; } }
        /// <summary>
        /// Student dokoncil vystup?
        /// </summary>
		public bool VystupDokoncen
		{
			get { return this.bVystupDokoncen; }
		}
        /// <summary>
        /// Student dokoncil vyuku (slabiky nebo vystup)?
        /// </summary>
		public bool VyukaDokoncena
		{
            // Finishing the output alone counts as finished teaching. UlozitXML writes this
            // combined value, so after a reload bVyukaDokoncena is also true.
            get { return this.bVystupDokoncen || this.bVyukaDokoncena; }
		}

        /// <summary>
        /// student zobrazil info o odmene
        /// </summary>
        public void ZobrazenoInfoOodmene()
        { this.byPocetInfoOodmene++; this.Ulozit(); }
        /// <summary>
        /// student chce videt info o odmene?
        /// </summary>
        /// <returns></returns>
        public bool ZobrazitInfoOodmene()
        {
            // The info is shown while fewer than three displays have been recorded through
            // ZobrazenoInfoOodmene.
            return this.byPocetInfoOodmene < Student.PocetZobrazeniInfoOodmene;
        }

        /// <summary>
        /// Byl student na prvnim cviceni v cviceni
        /// </summary>
        public bool JeNaPrvnimCviceni
        {
            // A student with no lesson mark counts as being on the first exercise.
            get { return this.Cviceni == null || this.Cviceni.JePrvniCviceni; }
        }

        /// <summary>
        /// Klavesy, ktere student zna
        /// </summary>
        public string ZnameKlavesy { get { return sZnameKlavesy; } }

        /// <summary>
        /// Only a strictly longer string replaces the stored one and triggers a save. If "asdf" is
        /// stored, "jk" and "qwer" are both ignored. A null argument throws on .Length.
        /// </summary>
        public void NastavitZnameKlavesy(string sZnameKlavesy)
        {
            //ulozi se jenom nejlepsi zaznam
            if (this.sZnameKlavesy.Length < sZnameKlavesy.Length)
            {
                this.sZnameKlavesy = sZnameKlavesy;
                this.Ulozit();
            }
        }

		/// <summary>
		/// Base elements come first. The loader finds each element by name, so the order matters
		/// less than keeping the names identical.
		/// </summary>
		protected override void UlozitXML(XmlTextWriter xtw)
		{
			base.UlozitXML(xtw);
			this.Cviceni.UlozitXML(xtw, xCviceni);
			xtw.WriteElementString(xDatumDokonceni, this.DatumDokonceni.ToString("s"));
			xtw.WriteElementString(xVystupDokoncen, this.VystupDokoncen.ToString());
			xtw.WriteElementString(xVyukaDokoncena, this.VyukaDokoncena.ToString());
            xtw.WriteElementString(xPocetMalychOdmen, this.iPocetMalychOdmen.ToString());
            xtw.WriteElementString(xPocetInfoOodmene, this.byPocetInfoOodmene.ToString());
            xtw.WriteElementString(xZnameKlavesy, this.sZnameKlavesy);
            this.Klasifikace.UlozitXML(xtw, xKlasifikace);


        }
	}

    /// <summary>
    /// Grading is fixed for these students: always permitted, never repeated, never one-shot and
    /// never being written. All grading setters do nothing.
    /// </summary>
    public abstract class StudentDD : Student
    {
        internal abstract void NacistVychoziHodnoty(int index);

        public StudentDD(uint uid) : base(uid) { }
        public StudentDD(XmlNode n, uint uid) : base(n, uid) { }

        public override bool JeSpustenaLavina()
        {
            return false;
        }
        public override void KlasifikaceNastavitOpakovani(uint IDcviceni)
        { }
        public override uint KlasifikaceOpakovaniID
        { get { return 0; } }
        public override void KlasifikacePovolit()
        { }
        public override void KlasifikaceZakazat()
        { }
        public override bool KlasifikaceOpakovani
        { get { return false; } }
        public override bool KlasifikacePovolena
        { get { return true; } }
        public override void KlasifikaceZacalPsat()
        { }
        public override void KlasifikacePrestalPsat()
        { }
        public override bool KlasifikacePravePovolena
        { get { return false; } }
        public override bool KlasifikaciPravePise
        { get { return false; } }
    }

    /// <summary>
    /// Demo uzivatel s predvolenymi hodnotami
    /// </summary>
    public class StudentDemo : StudentDD
    {
        public StudentDemo(uint uid) : base(uid) {}
        public StudentDemo(XmlNode n, uint uid) : base(n, uid) {}


        /// <summary>
        /// Indexes 1 to 4 load one of four fixed presets. Any other index only clears the surname.
        /// </summary>
        internal override void NacistVychoziHodnoty(int index)
        {
            sPrijmeni = "";
            switch (index)
            {
                case 1: NactiDemo1(); break;
                case 2: NactiDemo2(); break;
                case 3: NactiDemo3(); break;
                case 4: NactiDemo4(); break;
            }
        }

        /// <summary>
        /// Each preset sets a first name, a gender and an avatar number from 0 to 3, matching its
        /// index minus one.
        /// </summary>
        private void NactiDemo1()
        {
            sJmeno = "Eliška";
            byPohlavi = ePohlavi.zena;
            iAvatarCislo = 0;
        }
        private void NactiDemo2()
        {
            sJmeno = "Lenka";
            byPohlavi = ePohlavi.zena;
            iAvatarCislo = 1;
        }
        private void NactiDemo3()
        {
            sJmeno = "Michal";
            byPohlavi = ePohlavi.muz;
            iAvatarCislo = 2;
        }
        private void NactiDemo4()
        {
            sJmeno = "David";
            byPohlavi = ePohlavi.muz;
            iAvatarCislo = 3;
        }


        /// <summary>
        /// Returns this class's type constant from Uzivatel.
        /// </summary>
        protected override string TypUzivatele()
        {
            return Uzivatel.xStudentDemo;
        }
    }

    /// <summary>
    /// Student pracujici s domaci verzi aplikace
    /// </summary>
    public class StudentDomaci : StudentDD
    {
        public StudentDomaci(uint uid) : base(uid) { }
        public StudentDomaci(XmlNode n, uint uid) : base(n, uid) { }

        /// <summary>
        /// Uses the same four presets and the same index rule as StudentDemo.
        /// </summary>
        internal override void NacistVychoziHodnoty(int index)
        {
            sPrijmeni = "";
            switch (index)
            {
                case 1: NactiVychozi1(); break;
                case 2: NactiVychozi2(); break;
                case 3: NactiVychozi3(); break;
                case 4: NactiVychozi4(); break;
            }
        }

        private void NactiVychozi1()
        {
            sJmeno = "Eliška";
            byPohlavi = ePohlavi.zena;
            iAvatarCislo = 0;
        }
        private void NactiVychozi2()
        {
            sJmeno = "Lenka";
            byPohlavi = ePohlavi.zena;
            iAvatarCislo = 1;
        }
        private void NactiVychozi3()
        {
            sJmeno = "Michal";
            byPohlavi = ePohlavi.muz;
            iAvatarCislo = 2;
        }
        private void NactiVychozi4()
        {
            sJmeno = "David";
            byPohlavi = ePohlavi.muz;
            iAvatarCislo = 3;
        }

        protected override string TypUzivatele()
        {
            return Uzivatel.xStudentDomaci;
        }
    }

	/// <summary>
	/// Student ze skoly; maximalni dosazene cviceni se eviduje
	/// </summary>
	public class StudentSkolni : Student
	{
        /// <summary>
        /// Cas v minutach nutny k povoleni klasifikace
        /// </summary>
        public const int CasovyZamekPovoleniKlasifikace = 20;

		private const string xTridaID = "trida-id";
        private const string xCviceniMax = "cviceni-max";
        private const string xDomaciVyuka = "domaci-vyuka";
         
		/// <summary>
		/// The class ID selects the class from Tridy.Tridy.AktualniTridy and is saved as trida-id.
		/// </summary>
		private int iTridaID;
		private Cviceni.OznaceniCviceni oznCviceniMax;
        private bool bDomaciVyukaAktivni;
        //klasifikace
        private uint uiOpakovaniKlasifikaceID;
        private DateTime dKlasifikacePovolenaDo;
        private bool bPiseKlasifikaci;
        private bool bKlasifikacePravePovolena;

        #region metody Uzivatel

        /// <summary>
        /// A new school student has class ID 0, an empty highest lesson and home teaching off.
        /// </summary>
        public StudentSkolni(uint uid)
            : base(uid) 
        {
            this.iTridaID = 0;
            this.oznCviceniMax = new Cviceni.OznaceniCviceni();
            this.bDomaciVyukaAktivni = false;
        }
        public StudentSkolni(XmlNode n, uint uid)
            : base(n, uid) 
		{
			this.iTridaID = int.Parse(n.SelectSingleNode(xTridaID).InnerText);
            this.oznCviceniMax = new Cviceni.OznaceniCviceni(n, xCviceniMax);
            this.bDomaciVyukaAktivni = bool.Parse(n.SelectSingleNode(xDomaciVyuka).InnerText);
        }

        /// <summary>
        /// After the base defaults, the names are cleared and a password change is forced at next
        /// login.
        /// </summary>
        public override void NacistVychoziHodnoty()
        {
            base.NacistVychoziHodnoty();
            sUzivJmeno = ""; sJmeno = ""; sPrijmeni = "";
            bVynucenaZmenaHesla = true;
            byPohlavi = ePohlavi.muz;
        }

        protected override string TypUzivatele()
        {
            return Uzivatel.xStudentSkolni;
        }
		#endregion

        /// <summary>
        /// id tridy uzivatele
        /// </summary>
        public int TridaID
        {
            get { return iTridaID; }
            set { iTridaID = value; }
        }
        /// <summary>
        /// Trida, do ktere student patri
        /// </summary>
		public Tridy.Trida Trida
		{
			// The lookup goes through the class list's indexer with TridaID. JeSpustenaLavina
			// handles a null result.
			get { return Tridy.Tridy.AktualniTridy[this.TridaID]; }
		}

		/// <summary>
		/// Appends three elements after the Student elements. They are read back by the loading
		/// constructor.
		/// </summary>
		protected override void UlozitXML(XmlTextWriter xtw)
		{
			base.UlozitXML(xtw);
			xtw.WriteElementString(xTridaID, iTridaID.ToString());
			CviceniMax.UlozitXML(xtw, xCviceniMax);
            xtw.WriteElementString(xDomaciVyuka, this.DomaciVyuka.ToString());
		}


        //Klasifikace
        public override bool KlasifikaceOpakovani
        { get { return uiOpakovaniKlasifikaceID != 0; } }
        public override uint KlasifikaceOpakovaniID
        { get { return uiOpakovaniKlasifikaceID; } }
        /// <summary>
        /// Permission is a time window. KlasifikacePovolit at 10:00 allows grading until 10:20.
        /// </summary>
        public override bool KlasifikacePovolena
        { get { return this.dKlasifikacePovolenaDo > DateTime.Now; } }

        /// <summary>
        /// KlasifikacePovolit resets the repeat ID to 0, so the ID has to be assigned after that
        /// call. An ID of 0 means no repeat.
        /// </summary>
        public override void KlasifikaceNastavitOpakovani(uint IDcviceni)
        {
            KlasifikacePovolit();
            this.uiOpakovaniKlasifikaceID = IDcviceni;
        }
        /// <summary>
        /// Do jakeho okamziku je povolena klasifikace
        /// </summary>
        public DateTime KlasifikacePovolenaDo
        { get { return dKlasifikacePovolenaDo; } }
        /// <summary>
        /// This opens the 20-minute window and arms the one-shot flag that KlasifikacePravePovolena
        /// consumes.
        /// </summary>
        public override void KlasifikacePovolit()
        {
            this.uiOpakovaniKlasifikaceID = 0;
            this.bKlasifikacePravePovolena = true;
            this.dKlasifikacePovolenaDo = DateTime.Now.AddMinutes(StudentSkolni.CasovyZamekPovoleniKlasifikace);
        }
        /// <summary>
        /// A deadline one year in the past makes KlasifikacePovolena false. The writing flag, the
        /// one-shot flag and the repeat ID are also cleared.
        /// </summary>
        public override void KlasifikaceZakazat()
        {
            this.bPiseKlasifikaci = false;
            this.bKlasifikacePravePovolena = false;
            this.uiOpakovaniKlasifikaceID = 0;
            this.dKlasifikacePovolenaDo = DateTime.Now.AddYears(-1);
        }

	
		/// <summary>
		/// Zjisti, zda je spustena lavina
		/// </summary>
		/// <returns></returns>
        public override bool JeSpustenaLavina()
        {
			// Returns false unless the student's class and its teacher are both found. The teacher
			// then decides for this class ID.
			Tridy.Trida tr = this.Trida;
			if (tr == null) { return false; }
            Ucitel u = tr.UcitelTridy();
            if (u == null) { return false; }
            return u.JeSpustenaLavina(this.TridaID);
        }


        /// <summary>
        /// Every login starts with grading revoked.
        /// </summary>
        internal override void PrihlaseniUzivatele()
        {
            base.PrihlaseniUzivatele();
            KlasifikaceZakazat();
        }
        internal override void OdhlaseniUzivatele()
        {
            base.OdhlaseniUzivatele();
        }

        public override void KlasifikaceZacalPsat()
        { this.bPiseKlasifikaci = true; }
        /// <summary>
        /// Stopping writing revokes the whole permission, not just the writing flag.
        /// </summary>
        public override void KlasifikacePrestalPsat()
        { KlasifikaceZakazat(); }
        public override bool KlasifikaciPravePise
        { get { return bPiseKlasifikaci; } }

        /// <summary>
        /// Nejvyssi cviceni studenta
        /// </summary>
        public Cviceni.OznaceniCviceni CviceniMax
		{
			get { return this.oznCviceniMax; }
		}

        /// <summary>
        /// Student pracuje prostrednictvim domaci vyuky
        /// </summary>
        public bool DomaciVyuka
        {
            get { return this.bDomaciVyukaAktivni; }
            set { this.bDomaciVyukaAktivni = value; }
        }
        /// <summary>
        /// Nastavi domaci vyuku a ulozi zaznam
        /// </summary>
        /// <param name="novaHodnota"></param>
        public void NastavitDomaciVyuku(bool novaHodnota)
        {
            this.bDomaciVyukaAktivni = novaHodnota;
            this.Ulozit();
        }

		/// <summary>
		/// Pri nastavni nadrizeneho cviceni se zaroven zaeviduje maximalni cviceni
		/// </summary>
		/// <param name="cvic"></param>
		public override void NastavitCviceni(Cviceni.OznaceniCviceni cvic)
		{
			// The maximum follows only when the student is already at or above it and the new
			// lesson is not below it, so moving back to an earlier lesson leaves the maximum in place.
			if (this.JeNaMaxCviceni && cvic.Lekce >= this.CviceniMax.Lekce)
			{
				this.oznCviceniMax = cvic;
			}
			// The base call saves, so a new maximum is persisted by the same Ulozit.
			base.NastavitCviceni(cvic);
		}

		/// <summary>
		/// Urci, zda je student na svem nejvyssim cviceni
		/// </summary>
        public bool JeNaMaxCviceni
		{
            // Training lessons always count as at maximum. Otherwise only Lekce is compared, so
            // any exercise within the highest lesson counts too.
            get
            {
                //trener nema limit nikdy: je na maxu
                if (this.Cviceni.JeTrenink)
                    return true;
                return this.Cviceni.Lekce >= this.CviceniMax.Lekce;
            }
		}

        /// <summary>
        /// Zjisti, zda muze sla klasifikace provest v nasedujicim testu
        /// </summary>
        public override bool KlasifikacePravePovolena
        {
            // Reading this property has a side effect. After KlasifikacePovolit the first read
            // returns true and clears the flag, and every later read returns false until the next
            // KlasifikacePovolit.
            get
            {
                if (this.bKlasifikacePravePovolena)
                {
                    this.bKlasifikacePravePovolena = false;
                    return true;
                }
                return false;
            }
        }

	}

    /// <summary>
    /// Domaci uzivatel z prostredi skoly
    /// </summary>
    public class StudentZeSkoly : StudentDomaci
    {
        private const string xSkolniUID = "skolni-uid";

        /// <summary>
        /// ID ze skolniho prostredi
        /// </summary>
        private uint uiSkolniUID;

        public StudentZeSkoly(uint uid) : base(uid) { }
        /// <summary>
        /// Only a loaded student gets the school ID from skolni-uid. A new one keeps 0 until
        /// SkolniUID is set.
        /// </summary>
        public StudentZeSkoly(XmlNode n, uint uid) : base(n, uid) 
        {
            this.uiSkolniUID = uint.Parse(n.SelectSingleNode(xSkolniUID).InnerText);
        }

        /// <summary>
        /// Skolni uzivatelske ID
        /// </summary>
        public uint SkolniUID
        { 
            get { return uiSkolniUID; }
            set { uiSkolniUID = value; }
        }
       
        protected override string TypUzivatele()
        {
            return Uzivatel.xStudentZeSkoly;
        }

        /// <summary>
        /// Writes skolni-uid after the elements StudentDomaci writes.
        /// </summary>
        protected override void UlozitXML(XmlTextWriter xtw)
        {
            base.UlozitXML(xtw);
            xtw.WriteElementString(xSkolniUID, this.uiSkolniUID.ToString());
        }
    }
}
