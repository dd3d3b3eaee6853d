using System;
using System.Xml;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Historie
{
    /// <summary>
    /// Reprezentuje zaznam o stisku klavesy, ktery se uklada do uzivatelovy historie
    /// </summary>
    [Serializable]
    public class ZaznKlavesa : Zaznam
    {
        const string xKlavesa = "klavesa";
        const string xModifikatory = "modifikatory";
        const string xShift = "shift";

        byte byKlavesa;
        byte byModifikatory;
        bool bShift;
        

        /// <summary>
        /// Konstruktor pro ukladani zaznamu do uzivatelovy historie
        /// </summary>
        /// <param name="klavesa">Klavesa</param>
        /// <param name="modifikatory">Modifikatory</param>
        /// <param name="shift">Shift</param>
        public ZaznKlavesa(byte klavesa, byte modifikatory, bool shift)
        {
            byKlavesa = klavesa;
            byModifikatory = modifikatory;
            bShift = shift;
        }

        /// <summary>
        /// Konstruktor pro inicializaci zaznamu z uzivatelovy historie
        /// </summary>
        /// <param name="n">Subtree zaznamu ascociovany s touto tridou</param>
        public ZaznKlavesa(XmlNode n)
            : base(n)
        {
            // All three elements are required. A value above 255 in klavesa or modifikatory throws
            // OverflowException.
            byKlavesa = byte.Parse(n.SelectSingleNode(xKlavesa).InnerText);
            byModifikatory = byte.Parse(n.SelectSingleNode(xModifikatory).InnerText);
            bShift = bool.Parse(n.SelectSingleNode(xShift).InnerText);
        }

        /// <summary>
        /// Klavesa, ktera byla stisknuta
        /// </summary>
        public byte Klavesa
        {
            get { return byKlavesa; }
        }

        /// <summary>
        /// Stiskute modifikatory -> CTRL, ALT
        /// </summary>
        public byte Modifikatory
        {
            get { return byModifikatory; }
        }

        /// <summary>
        /// Udava, zda byl potreba zmacknout shift, aby vznikl aktualni znak na klavesnici
        /// </summary>
        public bool Shift
        {
            get { return bShift; }
        }

        internal override string Typ
        {
            get { return Historie.xZaznKlavesa; }
        }

        internal override void UlozitXML(XmlTextWriter xtw)
        {
            base.UlozitXML(xtw);

            xtw.WriteElementString(xKlavesa, Klavesa.ToString());
            xtw.WriteElementString(xModifikatory, Modifikatory.ToString());
            // Written as "True" or "False", which bool.Parse reads back in the constructor.
            xtw.WriteElementString(xShift, Shift.ToString());
        }
    }
}
