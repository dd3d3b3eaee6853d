using System;
using System.Xml;
using SYDARIX.MountBlue.Classes.Cviceni;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Historie
{
    /// <summary>
    /// Zaznam reprezentujici prenos postupu z jedne obora na druhy
    /// </summary>
    [Serializable]
    public class ZaznPrenosPostupu : Zaznam
    {
        const string xPostupZ = "postup-z";
        const string xPostupNa = "postup-na";
        const string xKlic = "klic";

        OznaceniCviceni oznPostupZ;
        OznaceniCviceni oznPostupNa;
        string sKlic;

        /// <summary>
        /// Konstruktor pro ukladani zaznamu do uzivatelovy historie
        /// </summary>
        /// <param name="oznZcviceni">Oznaceni cviceni, ze ktereho postup</param>
        /// <param name="oznNaCviceni">Oznaceni cviceni, na ktere postup</param>
        /// <param name="klic">Klic pri prechodu</param>
        public ZaznPrenosPostupu(OznaceniCviceni oznZcviceni, OznaceniCviceni oznNaCviceni, string klic)
        {
            oznPostupZ = oznZcviceni;
            oznPostupNa = oznNaCviceni;
            sKlic = klic;
        }

        /// <summary>
        /// Konstruktor pro inicializaci zaznamu z uzivatelovy historie
        /// </summary>
        /// <param name="n">Subtree zaznamu ascociovany s touto tridou</param>
        public ZaznPrenosPostupu(XmlNode n)
            : base(n)
        {
            // Each exercise label is read from its own named child, which must match the name used
            // in UlozitXML.
            oznPostupZ = new OznaceniCviceni(n, xPostupZ);
            oznPostupNa = new OznaceniCviceni(n, xPostupNa);
            sKlic = n.SelectSingleNode(xKlic).InnerText;
        }

        /// <summary>
        /// Oznaceni cviceni, ze ktereho se postupuje
        /// </summary>
        public OznaceniCviceni PostupZ
        {
            get { return oznPostupZ; }
        }

        /// <summary>
        /// Oznaceni cviceni, na ktere se postupuje
        /// </summary>
        public OznaceniCviceni PostupNa
        {
            get { return oznPostupNa; }
        }

        /// <summary>
        /// Klic, o overeni spravnosti prechodu
        /// </summary>
        public string Klic
        {
            get { return sKlic; }
        }

        internal override string Typ
        {
            get { return Historie.xZaznPrenosPostupu; }
        }

        internal override void UlozitXML(XmlTextWriter xtw)
        {
            base.UlozitXML(xtw);

            // The "from" label is written before the "to" label, then the key. All three are
            // required when reading.
            PostupZ.UlozitXML(xtw, xPostupZ);
            PostupNa.UlozitXML(xtw, xPostupNa);
            xtw.WriteElementString(xKlic, Klic);
        }
    }
}
