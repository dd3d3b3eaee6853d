using System;
using System.Xml;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Historie
{
    /// <summary>
    /// Reprezentuje zaznam o absolvovani klasifikacniho cviceni daneho uzivatele
    /// </summary>
    [Serializable]
    public class ZaznKlasifCvic : ZaznCviceni
    {
        const string xZnamka = "znamka";
        const string xVyuzitaOdmena = "vyuzita-odmena";

        /// <summary>
        /// Mark value meaning "not graded". ZnamkaZadana tests for it.
        /// </summary>
        public const byte ZnamkaNA = 0;

        bool bVyuzitaOdmena;
        byte byZnamka;

		public ZaznKlasifCvic(uint id, Cviceni.OznaceniCviceni ozncv, string popisZadani, string textZadani, string textOpis, TimeSpan dobaPsani, int pocetChyb, float chybovost, int hrube, int ciste, byte znamka, bool vyuzilOdmeny)
			: base(id, ozncv, popisZadani, textZadani, textOpis, dobaPsani, pocetChyb, chybovost, hrube, ciste, false, false)
		{
			byZnamka = znamka;
			bVyuzitaOdmena = vyuzilOdmeny;
		}

        /// <summary>
        /// Konstruktor pro inicializaci zaznamu
        /// </summary>
        /// <param name="n">Podstrom zaznamu ascociovany s tridou</param>
        public ZaznKlasifCvic(XmlNode n)
            : base(n)
        {
            byZnamka = byte.Parse(n.SelectSingleNode(xZnamka).InnerText);
            bVyuzitaOdmena = bool.Parse(n.SelectSingleNode(xVyuzitaOdmena).InnerText);
        }

        /// <summary>
        /// Zadano znamka?
        /// </summary>
        public bool ZnamkaZadana
        {
            get { return (Znamka != ZnamkaNA); }
        }

        /// <summary>
        /// Klasifikacni znamka, kterou dany uzivatel ziskal
        /// </summary>
        public byte Znamka
        {
            get { return byZnamka; }
        }

        /// <summary>
        /// Udava, zda uzivatel vyuzil odmenu
        /// </summary>
        public bool VyuzitaOdmena
        {
            get { return bVyuzitaOdmena; }
        }

        internal override string Typ
        {
            get { return Historie.xZaznKlasifCvic; }
        }

        /// <summary>
        /// Only the two-argument overload is overridden. The one-argument UlozitXML in ZaznCviceni
        /// calls it virtually, so the mark is saved in both paths, after all base elements.
        /// </summary>
        internal override void UlozitXML(XmlTextWriter xtw, bool bUkladatDetaily)
        {
            base.UlozitXML(xtw, bUkladatDetaily);

            xtw.WriteElementString(xZnamka, Znamka.ToString());
            xtw.WriteElementString(xVyuzitaOdmena, VyuzitaOdmena.ToString());
        }
    }
}
