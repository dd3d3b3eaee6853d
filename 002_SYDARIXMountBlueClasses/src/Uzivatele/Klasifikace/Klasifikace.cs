using System;
using System.Xml;
using System.Collections;
using System.Collections.Generic;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Klasifikace
{
	/// <summary>
	/// Klasifikace uzivatele
	/// </summary>
    public class Klasifikace : MarshalByRefObject, IEnumerable<Historie.ZaznKlasifCvic>
	{
        /// <summary>
        /// Seznam klasifikovanych cviceni
        /// </summary>
        List<Historie.ZaznKlasifCvic> klasif;
        /// <summary>
        /// Student, jehoz je klasifikace
        /// </summary>
        Uzivatel.Student student;

        /// <summary>
        /// Vytvori prazdnou klasifikaci pro studenta
        /// </summary>
        /// <param name="stu">student</param>
        public Klasifikace(Uzivatel.Student stu)
        {
            this.klasif = new List<Historie.ZaznKlasifCvic>();
            this.student = stu;
        }
        /// <summary>
        /// Vytvori klasifikaci z XML souboru pro daneho studenta
        /// </summary>
        /// <param name="n"></param>
        /// <param name="JmenoElementu"></param>
        /// <param name="stu">student</param>
        public Klasifikace(XmlNode n, string JmenoElementu, Uzivatel.Student stu)
            : this(stu)
        {
            // Throws if the element is missing, so a user file without a klasifikace element
            // cannot be loaded.
            XmlNode xn = n.SelectSingleNode(JmenoElementu);
            //vytvorenni klasifikaci
            foreach (XmlNode node in xn.SelectNodes(Historie.Historie.xZaznKlasifCvic))
            { this.klasif.Add(new Historie.ZaznKlasifCvic(node)); }
        }

        /// <summary>
        /// Prida klasifkaci do klasifikace
        /// </summary>
        /// <param name="klcv">Klasifikace pro prirazeni</param>
        public void PridatKlasifikaci(Historie.ZaznKlasifCvic klcv)
        {
            // Duplicates for the same exercise are kept; the latest one added counts as valid.
            this.klasif.Add(klcv);
            // Every addition saves the whole student immediately.
            this.Student.Ulozit();
        }

		/// <summary>
		/// Pocet ziskanych klasifikaci
		/// </summary>
		public int PocetKlasifikaci
		{
			get { return this.klasif.Count; }
		}

		/// <summary>
		/// Indexer pro klasifikace
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public Historie.ZaznKlasifCvic this[int index]
		{
			get { return this.klasif[index]; }
		}

        /// <summary>
        /// Student, jehoz je tato klasifikace
        /// </summary>
        public Uzivatel.Student Student
        {
            get { return this.student; }
            set { this.student = value; }
        }

        /// <summary>
        /// Urci, zda student muze opakovat klasifikaci na dane cviceni
        /// </summary>
        /// <param name="ID">ID cviceni</param>
        /// <returns></returns>
        public bool MuzeOpakovatKlasifikaci(uint ID)
        {
            // A repeat costs a big reward, so without one no repeat is offered.
            if (!this.Student.MuzeVyuzitVelkeOdmeny)
            { return false; }
            // ID 0 is never repeatable; StudentSkolni uses 0 as "no repeat pending".
            if(ID == 0)
            { return false; }
            foreach (Historie.ZaznKlasifCvic klasifCviceni in this)
            { if ((klasifCviceni.ID == ID) && klasifCviceni.VyuzitaOdmena) { return false; } }
            Historie.ZaznKlasifCvic kv = PlatneKlasifikacniCviceni(ID);
            if (kv == null) { return false; }
            // Only grades worse than 1 can be repeated; a 1 is already the best mark.
            return kv.Znamka > 1;
        }

        /// <summary>
        /// Urci, zda je na dane cviceni jiz platna klasifikace
        /// </summary>
        /// <param name="ID">ID cviceni</param>
        /// <returns></returns>
        public bool JeKlasifikaceSplnena(uint ID)
        {
            // Any grade for the exercise counts, whatever its mark.
            foreach (Historie.ZaznKlasifCvic klasifCviceni in this)
            { if (klasifCviceni.ID == ID) { return true; } }
            return false;
        }

        /// <summary>
        /// Najde, zda na dane cviceni je platna klasifikace
        /// </summary>
        /// <param name="ID">ID cviceni</param>
        /// <returns></returns>
        public Historie.ZaznKlasifCvic PlatneKlasifikacniCviceni(uint ID)
        {
            Historie.ZaznKlasifCvic vys = null;
            // The loop runs to the end so the last matching entry wins, matching the order
            // PridatKlasifikaci appends in.
            foreach (Historie.ZaznKlasifCvic klasifCviceni in this)
            { if (klasifCviceni.ID == ID) { vys = klasifCviceni; } }
            return vys;
        }

		#region IEnumerable Members

		public IEnumerator<Historie.ZaznKlasifCvic> GetEnumerator()
		{
			return this.klasif.GetEnumerator();
		}

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return this.klasif.GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Ulozi klasifikaci ve formatu XML
        /// </summary>
        /// <param name="xtw"></param>
        /// <param name="sJmenoElementu"></param>
        public void UlozitXML(XmlTextWriter xtw, string sJmenoElementu)
        {
            // The element name must match the one passed to the reading constructor, or the grades
            // are lost on reload.
            xtw.WriteStartElement(sJmenoElementu);
            //projde vsechny klasifikace a ulozi je jako "zazn-klasif-cvic"
            foreach (Historie.ZaznKlasifCvic klasif in this)
            {
                xtw.WriteStartElement(Historie.Historie.xZaznKlasifCvic);
                // Wrapped in zazn-klasif-cvic elements, the same name the reading constructor
                // selects.
                klasif.UlozitXML(xtw, false);
                xtw.WriteEndElement();
            }
            xtw.WriteEndElement();
        }

        /// <summary>
        /// Same 8 hour lease as the history object.
        /// </summary>
        public override object InitializeLifetimeService()
        {
            System.Runtime.Remoting.Lifetime.ILease lease =
                (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();

            if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.FromHours(8);
                lease.RenewOnCallTime = TimeSpan.FromHours(8);
            }
            return lease;
        }

	}
}
