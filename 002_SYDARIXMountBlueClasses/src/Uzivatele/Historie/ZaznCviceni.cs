using System;
using System.Xml;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;
using System.Globalization;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Historie
{
    /// <summary>
    /// Reprezentuje zaznam o absolvovani cviceni daneho uzivatele
    /// </summary>
    [Serializable]
	public class ZaznCviceni : Zaznam
	{
		const string xID = "id";
		const string xCviceni = "oznaceni-cviceni";
		const string xHrubeUhozy = "hrube-uhozy";
		const string xCisteUhozy = "ciste-uhozy";
		const string xChybovost = "chybovost";
		const string xPocetChyb = "pocet-chyb";
		const string xDobaPsani = "doba-psani";
		const string xPopisZadani = "popis-zadani";
		const string xTextZadani = "text-zadani";
		const string xTextOpis = "text-opis";
		const string xZiskalOdmenu = "ziskal-odmenu";
		const string xVracenZpet = "vracen-zpet";

		/// <summary>
		/// Sentinel stored in CisteUhozy when no net keystroke count was measured. CisteUhozyZadany
		/// tests for it.
		/// </summary>
		public const int CisteUhozyNA = -1;

		uint uiID;
		Cviceni.OznaceniCviceni oznCvic;
		int iHrubeUhozy;
		int iCisteUhozy;
		float fChybovost;
		int iPocetChyb;
		TimeSpan tsDobaPsani;
		string sPopisZadani;
		string sTextZadani;
		string sTextOpis;
		bool bZiskalOdmenu;
		bool bVracenZpet;

		/// <summary>
		/// Konstruktor pro ukladani zaznamu
		/// </summary>
		/// <param name="id">ID cviceni</param>
		/// <param name="ozncv">Oznaceni cviceni</param>
		/// <param name="popisZadani">Popis zadani</param>
		/// <param name="textZadani">Text zadani</param>
		/// <param name="textOpis">Text opisu zadani</param>
		/// <param name="dobaPsani">Doba psani</param>
		/// <param name="pocetChyb">Pocet chyb</param>
		/// <param name="chybovost">Chybovost</param>
		/// <param name="hrube">Hrube uhozy</param>
		/// <param name="ciste">Ciste uhozy</param>
		/// <param name="ziskalOdmenu">Ziskal odmenu</param>
		/// <param name="vracenZpet">Vraceno zpet</param>
		public ZaznCviceni(uint id, Cviceni.OznaceniCviceni ozncv, string popisZadani, string textZadani, string textOpis, TimeSpan dobaPsani, int pocetChyb, float chybovost, int hrube, int ciste, bool ziskalOdmenu, bool vracenZpet)
		{
			uiID = id;
			oznCvic = ozncv;
			sPopisZadani = popisZadani;
			sTextZadani = textZadani;
			sTextOpis = textOpis;
			tsDobaPsani = dobaPsani;
			iHrubeUhozy = hrube;
			iCisteUhozy = ciste;
			fChybovost = chybovost;
			iPocetChyb = pocetChyb;
			bZiskalOdmenu = ziskalOdmenu;
			bVracenZpet = vracenZpet;
		}

		/// <summary>
		/// Konstruktor pro inicializaci zaznamu
		/// </summary>
		/// <param name="n">Podstrom zaznamu ascociovany s tridou</param>
		public ZaznCviceni(XmlNode n) : base(n)
        {
			// The error rate is written with en-US formatting, so it must be read with the same
			// culture. Otherwise a comma-decimal culture would misread "1.25".
			System.IFormatProvider ifo = new CultureInfo("en-US");
			uiID = uint.Parse(n.SelectSingleNode(xID).InnerText);
            oznCvic = new Cviceni.OznaceniCviceni(n, xCviceni);
			// The three text elements may be absent, because UlozitXML(xtw, false) omits them.
			// They are read back as empty strings, never null.
			XmlNode n1 = n.SelectSingleNode(xPopisZadani);
			if (n1 == null)
				sPopisZadani = string.Empty;
			else
				sPopisZadani = n1.InnerText;
			n1 = n.SelectSingleNode(xTextZadani);
			if (n1 == null)
				sTextZadani = string.Empty;
			else
				sTextZadani = n1.InnerText;
			n1 = n.SelectSingleNode(xTextOpis);
			if (n1 == null)
				sTextOpis = string.Empty;
			else
				sTextOpis = n1.InnerText;
			// Stored as whole seconds. For example, 95.7 s is saved as "95" and reloads as
			// 00:01:35.
			tsDobaPsani = TimeSpan.FromSeconds(int.Parse(n.SelectSingleNode(xDobaPsani).InnerText));
			iHrubeUhozy = int.Parse(n.SelectSingleNode(xHrubeUhozy).InnerText);
			iCisteUhozy = int.Parse(n.SelectSingleNode(xCisteUhozy).InnerText);
			// Only this value is culture-sensitive. The integers are written and read with the
			// current culture.
			fChybovost = float.Parse(n.SelectSingleNode(xChybovost).InnerText, ifo);
            iPocetChyb = int.Parse(n.SelectSingleNode(xPocetChyb).InnerText);
			bZiskalOdmenu = bool.Parse(n.SelectSingleNode(xZiskalOdmenu).InnerText);
			bVracenZpet = bool.Parse(n.SelectSingleNode(xVracenZpet).InnerText);
        }

		/// <summary>
		/// Vrati ID cviceni, ktere se nachazi v databazi cviceni
		/// </summary>
		public uint ID
		{
			get { return uiID; }
		}

		/// <summary>
		/// Oznaceni cviceni, ktere je ulozeno pro spravnou identifikaci v pripade mazani cviceni
		/// </summary>
		public Cviceni.OznaceniCviceni OznaceniCviceni
		{
			get { return oznCvic; }
		}

		/// <summary>
		/// Hrube uhozy na minutu
		/// </summary>
		public int HrubeUhozy
		{
			get { return iHrubeUhozy; }
		}

		/// <summary>
		/// Ciste uhozy na minutu
		/// </summary>
		public int CisteUhozy
		{
			get { return iCisteUhozy; }
		}

        /// <summary>
        /// Chybovost
        /// </summary>
        public float Chybovost
        {
            get { return fChybovost; }
        }

		/// <summary>
		/// Pocet chyb v textu
		/// </summary>
		public int PocetChyb
		{
			get { return iPocetChyb; }
		}

		/// <summary>
		/// Zadany pocet cistych uhozu?
		/// </summary>
		public bool CisteUhozyZadany
		{
			get { return (CisteUhozy != CisteUhozyNA); }
		}

		/// <summary>
		/// Celkova doba psani cviceni
		/// </summary>
		public TimeSpan DobaPsani
		{
			get { return tsDobaPsani; }
		}

		/// <summary>
		/// Popis zadani, ktery souvisi s OznaceniCviceni, je ulozen proto, ze administrator muze cviceni smazat z databaze a tim se naruseni korektnost starych zaznamu uzivatelu
		/// </summary>
		public string PopisZadani
		{
			get { return sPopisZadani; }
		}

		/// <summary>
		/// Zadny text, ktery souvisi s OznaceniCviceni, je ulozen proto, ze administrator muze cviceni smazat z databaze a tim se naruseni korektnost starych zaznamu uzivatelu
		/// </summary>
		public string TextZadani
		{
			get { return sTextZadani; }
		}

		/// <summary>
		/// Text s opisem zadani v pripade klasifikacniho cviceni, ktery souvisi s OznaceniCviceni, je ulozen proto, ze administrator muze cviceni smazat z databaze a tim se naruseni korektnost starych zaznamu uzivatelu
		/// </summary>
		public string TextOpis
		{
			get { return sTextOpis; }
		}

		/// <summary>
		/// Udava, zda Uzivatel v tomto cviceni ziskal odmenu
		/// </summary>
		public bool ZiskalOdmenu
		{
			get { return bZiskalOdmenu; }
		}

		/// <summary>
		/// Angl:VracenZpet
		/// Udava, zda Uzivatel toto cviceni budouci cviceni vratil zpet ze vysich levelu
		/// pouzito v rezimu trenovaní
		/// </summary>
		public bool VracenZpet
		{
			get { return bVracenZpet; }
		}

		internal override string Typ
		{
			get { return Historie.xZaznCviceni; }
		}

		internal override void UlozitXML(XmlTextWriter xtw)
		{
			// By default the full record is written, including the exercise description and texts.
			UlozitXML(xtw, true);
		}

		/// <summary>
		/// Passing false leaves out the description and both texts to keep the record small. The
		/// reader fills them in as empty strings.
		/// </summary>
		internal virtual void UlozitXML(XmlTextWriter xtw, bool bUkladatDetaily)
		{
			base.UlozitXML(xtw);

			System.IFormatProvider ifo = new CultureInfo("en-US");

			xtw.WriteElementString(xID, ID.ToString());
			OznaceniCviceni.UlozitXML(xtw, xCviceni);
			xtw.WriteElementString(xHrubeUhozy, HrubeUhozy.ToString());
			xtw.WriteElementString(xCisteUhozy, CisteUhozy.ToString());
			// Rounded to two decimals. For example, 3.14159 is saved as "3.14".
			xtw.WriteElementString(xChybovost, Chybovost.ToString("0.00", ifo));
			xtw.WriteElementString(xPocetChyb, PocetChyb.ToString());
			// Truncated toward zero, not rounded.
			xtw.WriteElementString(xDobaPsani, ((int)DobaPsani.TotalSeconds).ToString());
			if (bUkladatDetaily)
			{
				xtw.WriteElementString(xPopisZadani, PopisZadani);
				xtw.WriteElementString(xTextZadani, TextZadani);
				xtw.WriteElementString(xTextOpis, TextOpis);
			}
			xtw.WriteElementString(xZiskalOdmenu, ZiskalOdmenu.ToString());
			xtw.WriteElementString(xVracenZpet, VracenZpet.ToString());
		}
    }
}
