using System;
using System.Xml;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Historie
{
    /// <summary>
    /// Obecny struktura pro ukladani zaznamu v historii uzivatele
    /// </summary>
    [Serializable]
    public abstract class Zaznam
    {
        private DateTime dDatumAcas;

        internal abstract string Typ { get; }

        /// <summary>
        /// Konstructor pro inicializaci ze souboru
        /// </summary>
        protected Zaznam(XmlNode n)
        {
            // Parsed with the current culture. The value written in the sortable "s" format parses
            // the same in any culture.
            dDatumAcas = DateTime.Parse(n.Attributes[Historie.xDatum].Value);
        }

        /// <summary>
        /// Konstruktor pro ukladani zaznamu do uzivatelovy historie
        /// </summary>
        public Zaznam()
        {
            // Set to the local time when the record is created, not when it is saved.
            dDatumAcas = DateTime.Now;
        }

        /// <summary>
        /// Datum a cas odeslani zaznamu na server
        /// </summary>
        public DateTime DatumAcas
        {
            get { return dDatumAcas; }
        }

        internal virtual void UlozitXML(XmlTextWriter xtw)
        {
            // Sortable format, for example 2010-03-05T14:07:09. There is no time zone and no
            // fractions, so sub-second precision is lost on reload.
            xtw.WriteAttributeString(Historie.xDatum, dDatumAcas.ToString("s"));
        }
	}

}
