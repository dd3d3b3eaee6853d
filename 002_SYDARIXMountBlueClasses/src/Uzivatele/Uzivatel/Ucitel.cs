/*
 * Represents a teacher user. To the base user it adds a saved ID of the last selected class and an
 * in-memory marker of the class where an answer avalanche is running. The marker is cleared on
 * login and logout and is not written by UlozitXML, so it never survives a save and reload.
 * SerazenySeznamTrid picks this teacher's classes from the loaded class list by matching UID.
 */
namespace SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel
{
    using SYDARIX.MountBlue.Classes.Uzivatele.Tridy;
    using System;
    using System.Collections.Generic;
    using System.Xml;
    /// <summary>
    /// Učitel.
    /// </summary>
    public class Ucitel : Uzivatel
    {
        const string xPosledneVybranaTridaID = "posledne-vybrana-trida-id";
        /// <summary>
        /// Zero means no avalanche is running; any positive value is the ID of the class it runs
        /// for.
        /// </summary>
        int iSpustenaLavinaProTriduID;
        int iPosledniVybranaTridaID;

        #region Konstruktor
        public Ucitel(uint uid)
            : base(uid)
        {
        }

        public Ucitel(XmlNode n, uint uid)
            : base(n, uid)
        {
            // The element must exist and hold an integer; otherwise SelectSingleNode yields null
            // or int.Parse throws, and the constructor fails.
            iPosledniVybranaTridaID = int.Parse(n.SelectSingleNode(xPosledneVybranaTridaID).InnerText);
        }
        #endregion

        #region Metoda
        public override void NacistVychoziHodnoty()
        {
            // The base defaults are applied first, so the values set below take precedence over
            // whatever the base sets.
            base.NacistVychoziHodnoty();
            sUzivJmeno = "";
            sJmeno = "";
            sPrijmeni = "";
            bVynucenaZmenaHesla = true;
            iAvatarCislo = 50;
            byPohlavi = ePohlavi.muz;
        }

        protected override string TypUzivatele()
        {
            return xUcitel;
        }

        /// <summary>
        /// Spustit lavinu odpovědí ve třídě.
        /// </summary>
        public void SpustitLavinu(int tridaID)
        {
            iSpustenaLavinaProTriduID = tridaID;
        }

        /// <summary>
        /// Zastavit lavinu odpovědí ve třídě.
        /// </summary>
        public void ZastavitLavinu()
        {
            iSpustenaLavinaProTriduID = 0;
        }

        /// <summary>
        /// Je spuštěná lavina?
        /// </summary>
        public bool JeSpustenaLavina(int tridaID)
        {
            // A non-positive class ID never matches, so JeSpustenaLavina(0) is false even after
            // SpustitLavinu(0).
            return iSpustenaLavinaProTriduID > 0
                && iSpustenaLavinaProTriduID == tridaID;
        }

        internal override void PrihlaseniUzivatele()
        {
            base.PrihlaseniUzivatele();
            ZastavitLavinu();
        }

        internal override void OdhlaseniUzivatele()
        {
            base.OdhlaseniUzivatele();
            ZastavitLavinu();
        }

        protected override void UlozitXML(XmlTextWriter xtw)
        {
            base.UlozitXML(xtw);
            xtw.WriteElementString(xPosledneVybranaTridaID, PosledniVybranaTridaID.ToString());
        }
        #endregion

        public int PosledniVybranaTridaID
        {
            get
            {
                return iPosledniVybranaTridaID;
            }
            set
            {
                iPosledniVybranaTridaID = value;
            }
        }

        /// <summary>
        /// Seřazený seznam tříd tohoto učitele.
        /// </summary>
        public Trida[] SerazenySeznamTrid()
        {
            List<Trida> sezTrid = new List<Trida>();

            // Collects only classes whose UcitelUID matches this teacher, then sorts them with
            // SeraditTridy; returns an empty array when the teacher has none.
            foreach (Trida trida in Tridy.AktualniTridy)
            {
                if (trida.UcitelUID == this.UID)
                {
                    sezTrid.Add(trida);
                }
            }

            sezTrid.Sort(new SeraditTridy());

            return sezTrid.ToArray();
        }
    }
}
