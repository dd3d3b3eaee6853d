using System;
using System.Xml;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Historie
{
    /// <summary>
    /// A history record with no fields beyond its timestamp. It is stored under the type
    /// "zazn-vystup-dokoncen".
    /// </summary>
    [Serializable]
    public class ZaznVystupDokoncen : Zaznam
    {
        public ZaznVystupDokoncen()
        {
        }

        /// <summary>
        /// Konstruktor pro inicializaci zaznamu z uzivatelovy historie
        /// </summary>
        /// <param name="n">Subtree zaznamu ascociovany s touto tridou</param>
        public ZaznVystupDokoncen(XmlNode n)
            : base(n)
        {
        }

        internal override string Typ
        {
            get { return Historie.xZaznVystupDokoncen; }
        }

        internal override void UlozitXML(XmlTextWriter xtw)
        {
            base.UlozitXML(xtw);
		}
    }
}
