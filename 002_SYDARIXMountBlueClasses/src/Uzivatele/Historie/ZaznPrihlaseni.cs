using System;
using System.Xml;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Historie
{
    /// <summary>
    /// Timto historickym zaznamem je dan uzivateli rozumet, ze uzivatel se prihlasil na server na udany datum a cas
    /// </summary>
    [Serializable]
    public class ZaznPrihlaseni : Zaznam
    {

        public ZaznPrihlaseni()
        {
        }

        /// <summary>
        /// Konstruktor pro inicializaci zaznamu z uzivatelovy historie
        /// </summary>
        /// <param name="n">Subtree zaznamu ascociovany s touto tridou</param>
        public ZaznPrihlaseni(XmlNode n)
            : base(n)
        {
        }

        internal override string Typ
        {
            get { return Historie.xZaznPrihlaseni; }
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
