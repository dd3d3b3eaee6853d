using System;
using System.Xml;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Historie
{
    /// <summary>
    /// Historicky zaznam pro ukladani vlastnich zprav do zaznamu uzivatelske historie
    /// </summary>
    [Serializable]
    public class ZaznJiny : Zaznam
    {
        const string xZprava = "zprava";

        string sZprava;

        public ZaznJiny(string zprava)
        {
            sZprava = zprava;
        }

        /// <summary>
        /// Konstruktor pro inicializaci zaznamu
        /// </summary>
        /// <param name="n">Subsrom zaznamu odpovidajici te tride</param>
        public ZaznJiny(XmlNode n)
            : base(n)
        {
            // The "zprava" element is required, and a missing one throws NullReferenceException.
            sZprava = n.SelectSingleNode(xZprava).InnerText;
        }

        /// <summary>
        /// Jina zprava, ktera byla ulozena do historie
        /// </summary>
        public string Zprava
        {
            get { return sZprava; }
        }

        internal override string Typ
        {
            get { return Historie.xZaznJiny; }
        }

        internal override void UlozitXML(XmlTextWriter xtw)
        {
            base.UlozitXML(xtw);

            xtw.WriteElementString(xZprava, Zprava);
        }
    }
}
