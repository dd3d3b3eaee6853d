/*
 * Loads, verifies and holds the application's single active licence, which is stored as a signed
 * XML file in the logged-in user's data folder. InicializovatLicenci first tries the existing
 * file. If reading, signature checking or the content checks fail, it shows the activation dialog
 * and repeats the same chain once. NacistAoveritXML checks the file size and verifies the XML
 * signature against an RSA key loaded from resources. The private constructor then reads the
 * elements, and JeLicenceOK compares them with this computer's Hardware ID and with the running
 * program's name and version. Static helpers check serial-number format and checksum, build the
 * registration number, and write, copy or delete the licence file.
 */
using System;
using System.IO; 
using System.Xml; 
using System.Text.RegularExpressions;

using System.Security.Cryptography.Xml; 
using System.Security.Cryptography; 

using SYDARIX.MountBlue.Resources;

/*
 * Formální podoba dokumentu 
 * -------------------------
 * <licence>
<id-instalace></id-instalace>
<seriove-cislo></seriove-cislo>
<uzivatel></uzivatel>
<typ></typ>
<produkt></produkt>
<verze-major>2007</verze-major> 
<verze-minor>4</verze-minor>
<datum-aktivace>2007-06-01T00:00:00</datum-aktivace>
<Signature>...</Signature>
</licence>
 */

namespace SYDARIX.MountBlue.Classes.Licence
{
	sealed class Licence
	{
		/// <summary>
		/// KontrolniSoucet maps its weighted sum onto this 24-letter alphabet, and the alphabet's
		/// length is the modulus.
		/// </summary>
		private const string ZNAKY = "ABCDEFGHIJKLMNPRSTUVWXYZ";
		/// <summary>
		/// Four groups of four uppercase letters joined by hyphens, 19 characters in all, so index
		/// 18 is the check letter that JeSNvalidni reads.
		/// </summary>
		private const string RegexSerioveCislo = "^([A-Z]{4}-[A-Z]{4}-[A-Z]{4}-[A-Z]{4})$";

		/// <summary>
		/// Type codes accepted by OveritZkratkuTypu. The code is taken from characters 2–3
		/// (zero-based) of the serial number.
		/// </summary>
		private readonly static string[] AkceptovaneZkratkyTypu = {"DO"};
		/// <summary>
		/// Computed once, when the type is initialised. JmenoLicencnihoSouboru is a compile-time
		/// constant, so it is available here even though it is declared further down.
		/// </summary>
		private readonly static string CestaKlicencnimuSouboru = 
			Path.Combine(SlozkaApp.DataAplikaci(SlozkaApp.TypSlozky.PrihlasenyUzivatel,
				SlozkaApp.JmenoSlozky.MountBlueDomaci), JmenoLicencnihoSouboru);
		/// <summary> Formát sériového čísla </summary>
		private const string FormatRegistracniCislo = "{0}:{1}";
		/// <summary> Jméno souboru licence </summary>
		private const string JmenoLicencnihoSouboru = @"licence.xml";
		/// <summary> Maximalní povolená velikost souboru licence </summary>
		private const Int64 MaxVelikostSouboru = 50000L;

		// Názvy elementů XML dokumentu licence
		private const string xLicence = "licence";
		/// <summary>
		/// These names must match the element names in the signed file. The constructor assumes
		/// every one of them is present.
		/// </summary>
		private const string xSN = "seriove-cislo";
		private const string xIDinstalace = "id-instalace";
		private const string xUzivatel = "uzivatel";
		private const string xProdukt = "produkt";
		private const string xTyp = "typ";
		private const string xVerzeMajor = "verze-major";
		private const string xVerzeMinor = "verze-minor";
		private const string xDatum = "datum-aktivace";
		/// <summary>
		/// Only the first element with this name is handed to SignedXml.
		/// </summary>
		private const string xSignature = "Signature";

		/// <summary> Datum aktivace </summary>
		private DateTime dDatumAktivace;
		/// <summary> Název uživatele, kterémuu je licenční licence vydána </summary>
		private string sUzivatel;
		/// <summary> Typ tiskové verze </summary>
		private string sTyp;
		/// <summary> Název produktu </summary>
		private string sProdukt;
		/// <summary> 16-ti místné sériové číslo </summary>
		private string sSerioveCislo;
		/// <summary> Verze vydané licence (major - minor) </summary>
		private Version vVerze;
		/// <summary> Číslo počítače - instalace (z hardwaru) </summary>
		private string sIDinstalace; 
		/// <summary> Ok dokument </summary>
		private static Licence licence = null;

		#region private New(xmlDoc)

		/// <summary>
		/// A missing element makes SelectSingleNode return null, so InnerText throws. Bad numbers
		/// or dates make int.Parse or DateTime.Parse throw. DateTime.Parse uses the current
		/// culture. All of these exceptions go up to InicializovatLicenci's catch. The ID and
		/// serial are upper-cased, so that they match GetComputerID's uppercase output and the
		/// case-insensitive serial check.
		/// </summary>
		private Licence(XmlDocument xmlDoc)
		{
            XmlElement elRoot = xmlDoc.DocumentElement;
			XmlNode elNode;

            elNode = elRoot.SelectSingleNode(xIDinstalace);
			sIDinstalace = elNode.InnerText.ToUpper();
			elNode = elRoot.SelectSingleNode(xSN);
			sSerioveCislo = elNode.InnerText.ToUpper();
			elNode = elRoot.SelectSingleNode(xTyp);
			sTyp = elNode.InnerText;
			elNode = elRoot.SelectSingleNode(xProdukt);
			sProdukt = elNode.InnerText;
			elNode = elRoot.SelectSingleNode(xVerzeMajor);
			int verzeMajor = int.Parse(elNode.InnerText);
			elNode = elRoot.SelectSingleNode(xVerzeMinor);
			int verzeMinor = int.Parse(elNode.InnerText);
			vVerze = new Version(verzeMajor, verzeMinor);
			elNode = elRoot.SelectSingleNode(xDatum);
			dDatumAktivace = DateTime.Parse(elNode.InnerText);
			elNode = elRoot.SelectSingleNode(xUzivatel);
			sUzivatel = elNode.InnerText;
		}

		#endregion
		#region internal Shared AktivniLicence [ReadOnly]

		/// <summary>
		/// This stays null until InicializovatLicenci succeeds.
		/// </summary>
		internal static Licence AktivniLicence
		{ get { return licence; } }

		#endregion
        #region internal Shared InicializovatLicenci()

        /// <summary>
        /// Short-circuit evaluation means the activation dialog is shown only when the first chain
        /// returns false. An exception in the first chain, for example from the constructor, skips
        /// the dialog and goes straight to the catch. A second call throws and is reported there,
        /// and it returns false without replacing the licence already held.
        /// </summary>
        internal static bool InicializovatLicenci()
        {
            try
            {
                if (licence != null)
                    throw new Exception("Nelze opakovaně aktivovat licenci aplikace!");

                XmlDocument xmlDoc;
                Licence lic = null;

                bool ok =
                    (NacistAoveritXML(out xmlDoc) &&
                     NacistLicenci(xmlDoc, out lic) &&
                     lic.JeLicenceOK()) 

                    ||

                    (Aktivace.DialogAktivace() &&
                     NacistAoveritXML(out xmlDoc) &&
                     NacistLicenci(xmlDoc, out lic) &&
                     lic.JeLicenceOK())
                    ;

                // The static licence is set only after every check has passed.
                if (ok)
                    licence = lic;

                return ok;
            }
            catch (Exception e)
            {
                Aktivace.Chyba(string.Format(
                        Texty.Licence_msgChybaOverovani,
                        e.Message));
                return false;
            }
        }

        #endregion
		#region internal Shared NacistLicenci(dokument, licence)

		/// <summary>
		/// Provede převzetí licenčních dat z XML dokumentu
		/// </summary>
		/// <param name="xmlDoc">XML dokument licence</param>
		/// <param name="lic">Nová licence</param>
		/// <returns>Bylo vykonáno OK</returns>
		internal static bool NacistLicenci(XmlDocument xmlDoc, out Licence lic)
		{
			// This always returns true. Parse errors surface as exceptions from the constructor,
			// not as false.
			lic = new Licence(xmlDoc);

			return true; // OK
		}

		#endregion
		#region internal DatumAktivace [ReadOnly]

		internal DateTime DatumAktivace
		{
			get { return dDatumAktivace; }
		}

		#endregion
		#region internal Uzivatel [ReadOnly]

		internal string Uzivatel
		{
			get { return sUzivatel; }
		}

		#endregion
		#region internal Typ [ReadOnly]

		internal string Typ
		{
			get { return sTyp; }
		}

		#endregion
		#region internal Produkt [ReadOnly]

		internal string Produkt
		{
			get { return sProdukt; }
		}

		#endregion
		#region internal SerioveCislo [ReadOnly]

		internal string SerioveCislo
		{
			get { return sSerioveCislo; }
		}

		#endregion
		#region internal Verze [ReadOnly]

		internal Version Verze
		{
			get { return vVerze; }
		}

		#endregion
		#region internal IDinstalace [ReadOnly]

		internal string IDinstalace
		{
			get { return sIDinstalace; }
		}

		#endregion
		#region internal TypLicence [ReadOnly]

		/// <summary>
		/// This is characters 2–3 of the serial number, so "ABDO-…" gives "DO". Serials shorter
		/// than four characters give an empty string, which OveritZkratkuTypu rejects.
		/// </summary>
		internal string TypZkratka
		{
			get
			{
				if (SerioveCislo.Length >=4)
					return SerioveCislo.Substring(2, 2);
				else
					return string.Empty;
			}
		}

		#endregion
		#region internal JeIDinstalaceOK [ReadOnly]

		private bool JeIDinstalaceOK
		{
			// GetComputerID is called again on every read, which runs the WMI queries each time.
			get { return (IDinstalace == Hardware.GetComputerID()); }
		}

		#endregion
		
		#region internal JeVerzeOK [ReadOnly]

		private bool JeVerzeOK
		{
			// Kompatibilita s licencí
			get
			{
				// A licence accepts a program whose major version is lower, or whose major version
				// is equal and whose minor version is not higher. For example, licence 2007.4
				// accepts 2007.3 and 2006.9 but rejects 2007.5 and 2008.0. The Version constructor
				// throws if ProductVersion is not a valid version string.
				Version v = Verze; // verze licence
				Version p = new Version(System.Windows.Forms.Application.ProductVersion); // verze programu
				return (p.Major < v.Major) ||
					   (p.Major == v.Major && p.Minor <= v.Minor);
			}
		}

		#endregion
		#region internal JeProduktOK [ReadOnly]

		private bool JeProduktOK
		{
			// The product name is compared case-insensitively with the running application's name.
			get { return (Produkt.ToUpper() == System.Windows.Forms.Application.ProductName.ToUpper()); }
		}

		#endregion
		#region internal JeSerioveCisloOK [ReadOnly]

		private bool JeSerioveCisloOK(string zadaneSerioveCislo)
		{
			// The comparison is case-insensitive, and a null argument throws.
			return (SerioveCislo.ToUpper() == zadaneSerioveCislo.ToUpper());
		}

		#endregion
		#region internal JeTypOK [ReadOnly]

		private bool JeTypOK
		{
			get { return OveritZkratkuTypu(TypZkratka); }
		}

		#endregion

		#region internal Shared OveritZkratkuTypu(zkratka)

		/// <summary>
		/// This is an exact, case-sensitive match against AkceptovaneZkratkyTypu.
		/// </summary>
		internal static bool OveritZkratkuTypu(string zkratka)
		{
			foreach (string typ in AkceptovaneZkratkyTypu)
				if (typ == zkratka) 
					return true;
			return false;
		}

		#endregion

		#region internal Shared ExistujeLicencniSoubor [ReadOnly]

		internal static bool ExistujeLicencniSoubor
		{
			get { return File.Exists(CestaKlicencnimuSouboru); }
		}

		#endregion
		#region internal Shared JeVelikostSouboruOK [ReadOnly]

		/// <summary>
		/// A missing file counts as not OK. Files over 50000 bytes are rejected before any parsing.
		/// </summary>
		internal static bool JeVelikostSouboruOK
		{
			get
			{
				if (!ExistujeLicencniSoubor)
					return false;

				FileInfo fi = new FileInfo(CestaKlicencnimuSouboru);

				return fi.Length <= MaxVelikostSouboru;
			}
		}

		#endregion

		#region internal Shared NacistAoveritXML(out xmlDoc)

		/// <summary>
		/// The size check comes before Load, and XmlResolver is null so that external resources
		/// referenced by the document are not fetched. A size failure returns false with xmlDoc set
		/// to an empty document, not null. Any exception, such as malformed XML, a bad key resource
		/// or no Signature element, deletes the licence file. A signature that simply does not
		/// verify only returns false and keeps the file.
		/// </summary>
		internal static bool NacistAoveritXML(out XmlDocument xmlDoc)
		{
			try
			{
				xmlDoc = new XmlDocument();
				xmlDoc.XmlResolver = null;

				// Ošetření existence a velikosti souboru
				if (!JeVelikostSouboruOK)
					return false;

				string xmlPath = CestaKlicencnimuSouboru;
				RSA key = new RSACryptoServiceProvider();
				string xmlString = SYDARIX.MountBlue.Resources.Aktivace.xmlKlic;
				key.FromXmlString(xmlString);

				xmlDoc.Load(xmlPath);

				SignedXml signedXml = new SignedXml(xmlDoc);

				XmlNodeList nodeList = xmlDoc.GetElementsByTagName(xSignature);

				signedXml.LoadXml((XmlElement)nodeList[0]);

				// This is true only if the signature verifies against the key loaded above.
				return signedXml.CheckSignature(key);
			}
			catch (Exception e)
			{
				Aktivace.Chyba(string.Format(
					Texty.Licence_msgChybaOverovani,
					e.Message));
				                
				SmazatLicencniSoubor();

				xmlDoc = null;
				return false;
			}
		}

		#endregion

		#region internal JeOK

		/// <summary>
		/// The hardware ID is checked first, so its WMI queries run on every call. The later checks
		/// are skipped once one fails.
		/// </summary>
		internal bool JeLicenceOK()
		{
			return JeIDinstalaceOK && JeProduktOK && JeTypOK && JeVerzeOK;
		}

		/// <summary>
		/// The given serial is compared before the other checks run.
		/// </summary>
		internal bool JeLicenceOK(string sSerioveCislo)
		{
			return JeSerioveCisloOK(sSerioveCislo) && JeLicenceOK();
		}

		#endregion

		#region internal Shared JeSNvalidni

		/// <summary>
		/// The checksum covers the first 18 characters, hyphens included, and must equal the 19th.
		/// The type code at positions 2–3 must also be accepted.
		/// </summary>
		internal static bool JeSNvalidni(string SN)
		{
			if (SN == null)
				return false;
			if (SN.Length == 0)
				return false;

			Regex reg = new Regex(RegexSerioveCislo);
			if (!reg.Match(SN).Success)
				return false;

			string txt = SN.Substring(0, 18);
			string checkSum = SN.Substring(18, 1);

			string typ = SN.Substring(2, 2);

			return (KontrolniSoucet(txt) == checkSum) && OveritZkratkuTypu(typ);
		}

		#endregion
		#region private Shared KontrolniSoucet(text)

		/// <summary>
		/// Provede výpočet kontrolního součtu
		/// </summary>
		/// <param name="s">Jednotlivé znaky sériového čísla bez kontrolního znaku</param>
		/// <returns>Kontrolní znak (poslední znak sériového čísla)</returns>
		private static string KontrolniSoucet(string s)
		{
			// Each character code is multiplied by its 1-based position. For example, "AB" gives
			// 65*1 + 66*2 = 197, and 197 % 24 = 5 selects ZNAKY[5] = "F". Hyphens count with code
			// 45.
			int ret = 0;
			int p = 0;
			foreach (char c in s.ToCharArray())
			{
				ret += Convert.ToInt32(c) * (++ p);
			}

			int prvek = ret % ZNAKY.Length;
			return ZNAKY[prvek].ToString();
		}

		#endregion

		#region internal Shared RegistracniCislo(sSerioveCislo)

		/// <summary>
		/// The result has the form "serial:computerID", with the ID taken from
		/// Hardware.GetComputerID.
		/// </summary>
		internal static string RegistracniCislo(string sSerioveCislo)
		{
			return string.Format(
				FormatRegistracniCislo,
				sSerioveCislo,
				Classes.Licence.Hardware.GetComputerID());
		}

		#endregion

		#region internal Shared ZkopirovatSouborLicence

		/// <summary>
		/// The existing licence is deleted first, so a failed copy leaves no licence file.
		/// File.Copy does not overwrite, so if the silent delete failed, the copy throws and the
		/// error is shown.
		/// </summary>
		internal static bool ZkopirovatSouborLicence(string zdroj)
		{
			try
			{
				SmazatLicencniSoubor();
				System.IO.File.Copy(zdroj, CestaKlicencnimuSouboru);
				return true;
			}
			catch (Exception e)
			{
				Aktivace.Chyba(string.Format(
					Texty.Licence_msgChybaKopirovani,
					e.Message));
				return false;
			}
		}

		#endregion

		#region internal Shared VytvoritLicencniSoubor

		/// <summary>
		/// Vytvoří licenční soubor
		/// </summary>
		/// <param name="streamSouboru">Obsah souboru</param>
		/// <returns>OK</returns>
		internal static bool VytvoritLicencniSoubor(string streamSouboru)
		{
			try
			{
				SmazatLicencniSoubor();

				// FileMode.Create truncates any existing file, and StreamWriter writes the text as
				// UTF-8.
				FileStream fs = new FileStream(CestaKlicencnimuSouboru, FileMode.Create);
				StreamWriter sw = new StreamWriter(fs);
				sw.Write(streamSouboru);
				sw.Close();
				fs.Close();
				return true;
			}
			catch (Exception e)
			{
				Aktivace.Chyba(string.Format(
					Texty.Licence_msgChybaVytvareni,
					e.Message));
				return false;
			}
		}

		#endregion

		#region internal Shared SmazatLicencniSoubor

		/// <summary>
		/// All errors are swallowed, so callers cannot tell whether the file is gone.
		/// </summary>
		internal static void SmazatLicencniSoubor()
		{
			try
			{
				if (ExistujeLicencniSoubor)
					File.Delete(CestaKlicencnimuSouboru);
			}
			catch
			{ }
		}

		#endregion
	}
}
