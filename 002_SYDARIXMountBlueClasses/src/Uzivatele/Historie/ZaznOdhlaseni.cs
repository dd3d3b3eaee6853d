using System;
using System.Xml;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Historie
{
    /// <summary>
    /// Timto historickym zaznamem je oznaceno odhlaseni uzivatele
    /// </summary>
    [Serializable]
    public class ZaznOdhlaseni : Zaznam
    {

        public ZaznOdhlaseni()
        {
        }

        /// <summary>
        /// Konstruktor pro inicializaci zaznamu z uzivatelovy historie
        /// </summary>
        /// <param name="n">Subtree zaznamu ascociovany s touto tridou</param>
        public ZaznOdhlaseni(XmlNode n)
            : base(n)
        {
        }

        internal override string Typ
        {
            get { return Historie.xZaznOdhlaseni; }
        }

        /// <summary>
        /// Writes nothing besides the inherited date attribute.
        /// </summary>
        internal override void UlozitXML(XmlTextWriter xtw)
        {
            base.UlozitXML(xtw);
        }
    }
}
