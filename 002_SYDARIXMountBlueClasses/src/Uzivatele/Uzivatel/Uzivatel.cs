using System;
using System.Text;
using System.Xml;
using static SYDARIX.MountBlue.Classes.Grafika.Pismo;
using System.Drawing;
using System.Security.Cryptography;
using System.IO;
using SYDARIX.MountBlue.Classes.Uzivatele.Historie;
using System.Runtime.Remoting.Lifetime;
using SYDARIX.MountBlue.ResourcesU;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel
{
	/// <summary>
	/// Abstract base for every account type. It is a MarshalByRefObject, so remote clients call a
	/// single server-side instance through a proxy instead of getting a copy.
	/// </summary>
	public abstract class Uzivatel : MarshalByRefObject
	{
		/// <summary>
		/// Attribute names and type values that go into the saved file. A subclass returns one of
		/// the type values from TypUzivatele, so these strings must not change once files exist.
		/// </summary>
		internal const string xTyp = "typ";
		internal const string xVerze = "verze";
		internal const string xAdmin = "Admin";
		internal const string xUcitel = "Ucitel";
		internal const string xStudentDomaci = "StudentDomaci";
		internal const string xStudentSkolni = "StudentSkolni";
		internal const string xStudentDemo = "StudentDemo";
		internal const string xStudentZeSkoly = "StudentZeSkoly";
		/// <summary>
		/// Written as the "verze" attribute of the root element on every save.
		/// </summary>
		string sVerze = "1.0";
		const string xUzivatel = "uzivatel";
		const string xUzivJmeno = "uziv-jmeno";
		const string xAktivni = "aktivni";
		const string xTitulyPred = "tituly-pred";
		const string xJmeno = "jmeno";
		const string xPrijmeni = "prijmeni";
		const string xTitulyZa = "tituly-za";
		const string xHeslo = "heslo";
		const string xVynucenaZmena = "vynucena-zmena";
		const string xPohlavi = "pohlavi";
		const string xEmail = "email";
		const string xVelikostPisma = "velikost-pisma";
		const string xBarvaPisma = "barva-pisma";
		const string xBarvaPozadi = "barva-pozadi";
		const string xAvatarCislo = "avatar-cislo";
		const string xVlastniAvatar = "vlastni-avatar";
		/// <summary>
		/// Hash value that counts as "no password". MaHeslo compares against it, and
		/// NacistVychoziHodnoty and VynulovatHeslo assign it.
		/// </summary>
		protected const string NuloveHeslo = "d41d8cd98f0b24e980998ecf8427e";
		const string FormatJmenaUzivatele = "{0} {1}";
		const string FormatPrijmeniAjmenaUzivatele = "{1} {0}";
		const string FormatTituluPred = "{0} ";
		/// <summary>
		/// The titles formats supply their own separator, a trailing space before the name and a
		/// leading comma after it, so CeleJmenoStituly only concatenates.
		/// </summary>
		const string FormatTituluZa = ", {0}";
		/// <summary>
		/// Maximalni pocet bajtu avataru
		/// </summary>
		const int MaxVelikostAvataru = 75000;

		/// <summary>
		/// Typ pohlavi uzivatele
		/// </summary>
		public enum ePohlavi : byte
		{
			muz = 0,
			zena = 1
		}

		protected string sJmeno;
		protected string sPrijmeni;
		protected string sTitulyPred;
		protected string sTitulyZa;
		protected string sUzivJmeno;
		protected string sHeslo;
		protected bool bVynucenaZmenaHesla;
		protected ePohlavi byPohlavi;
		protected bool bAktivni;
		protected string sEmail;
		protected byte byVelikostPisma;
		protected Color clrBarvaPisma;
		protected Color clrBarvaPozadi;
		protected int iAvatarCislo;
		protected bool bVlastniAvatar;
		protected uint uUID;

		Historie.Historie oHistorie;

		protected abstract string TypUzivatele();

		/// <summary>
		/// Every constructor runs through here, so the history object always exists and is bound to
		/// this user before any field is loaded.
		/// </summary>
		protected Uzivatel(uint uid)
		{
			uUID = uid;
			oHistorie = new Historie.Historie(this);
		}

		/// <summary>
		/// dela se pri prihlaseni na servr
		/// </summary>
		internal virtual void PrihlaseniUzivatele() { }

		/// <summary>
		/// dela se pri odhlaseni ze serveru
		/// </summary>
		internal virtual void OdhlaseniUzivatele() { }

		/// <summary>
		/// Reads an account from a "uzivatel" element written by UlozitXML. Only the two titles
		/// elements may be absent. Any other missing element throws NullReferenceException, and a
		/// malformed value throws FormatException or OverflowException.
		/// </summary>
		protected Uzivatel(XmlNode n, uint uid) : this(uid)
		{
			sUzivJmeno = n.SelectSingleNode(xUzivJmeno).InnerText;
			bAktivni = bool.Parse(n.SelectSingleNode(xAktivni).InnerText);
			XmlNode n2 = n.SelectSingleNode(xTitulyPred);
			if (n2 != null)
				sTitulyPred = n2.InnerText;
			sJmeno = n.SelectSingleNode(xJmeno).InnerText;
			sPrijmeni = n.SelectSingleNode(xPrijmeni).InnerText;
			n2 = n.SelectSingleNode(xTitulyZa);
			if (n2 != null)
				sTitulyZa = n2.InnerText;

			n2 = n.SelectSingleNode(xHeslo);
			sHeslo = n2.InnerText;
			// The forced-change flag is stored as an attribute of the password element, not as an
			// element of its own.
			bVynucenaZmenaHesla = bool.Parse(n2.Attributes[xVynucenaZmena].Value);

			// The sex is stored as its byte value, for example "1" for zena. Any number 0-255
			// parses, even one with no named enum member.
			byPohlavi = (ePohlavi)byte.Parse(n.SelectSingleNode(xPohlavi).InnerText);

			sEmail = n.SelectSingleNode(xEmail).InnerText;
			byVelikostPisma = byte.Parse(n.SelectSingleNode(xVelikostPisma).InnerText);
			// Colours are stored as signed ARGB ints, so opaque white reads back from "-1".
			clrBarvaPisma = Color.FromArgb(int.Parse(n.SelectSingleNode(xBarvaPisma).InnerText));
			clrBarvaPozadi = Color.FromArgb(int.Parse(n.SelectSingleNode(xBarvaPozadi).InnerText));
			iAvatarCislo = int.Parse(n.SelectSingleNode(xAvatarCislo).InnerText);
			bVlastniAvatar = bool.Parse(n.SelectSingleNode(xVlastniAvatar).InnerText);
		}

		/// <summary>
		/// Metoda naplni polozky uzivatele vychozimi hodnotami
		/// </summary>
		public virtual void NacistVychoziHodnoty()
		{
			sUzivJmeno = uUID.ToString();
			sJmeno = "Eliška";
			sPrijmeni = "Nováková";
			iAvatarCislo = 0;
			sHeslo = NuloveHeslo;
			bAktivni = true;
			clrBarvaPisma = Color.Black;
			clrBarvaPozadi = Color.White;
			byVelikostPisma = (byte)eVelikostPisma.stredni;
			byPohlavi = ePohlavi.zena;
			bVlastniAvatar = false;
		}

		public uint UID
		{
			get { return uUID; }
		}

		/// <summary>
		/// Jmeno uzivatele
		/// </summary>
		public string Jmeno
		{
			get
			{
				return sJmeno;
			}
			set
			{
				sJmeno = value;
			}
		}

		/// <summary>
		/// Prijmeni uzivatele
		/// </summary>
		public string Prijmeni
		{
			get
			{
				return sPrijmeni;
			}
			set
			{
				sPrijmeni = value;
			}
		}

		/// <summary>
		/// Uzivatelske jmeno
		/// </summary>
		public string UzivJmeno
		{
			get
			{
				// Always lowercase on both read and write, so usernames compare
				// case-insensitively. A null value makes either accessor throw.
				return sUzivJmeno.ToLower();
			}
			set
			{
				sUzivJmeno = value.ToLower();
			}
		}

		/// <summary>
		/// Predponove tituly
		/// </summary>
		public string TitulyPred
		{
			get
			{
				return sTitulyPred;
			}
			set
			{
				sTitulyPred = value;
			}
		}

		/// <summary>
		/// Za jmenove tituly
		/// </summary>
		public string TitulyZa
		{
			get
			{
				return sTitulyZa;
			}
			set
			{
				sTitulyZa = value;
			}
		}


		/// <summary>
		/// Vrati sjenocene jmeno uzibvatele pouzivane v komunikaci
		/// </summary>
		public string CeleJmeno
		{
			get
			{
				// The Trim drops the separating space when one part is empty. For example, an
				// empty surname gives "Eliška" rather than "Eliška ".
				return string.Format(FormatJmenaUzivatele, Jmeno, Prijmeni).Trim();
			}
		}

		/// <summary>
		/// Vrati sjednocene jmeno a prijmeni uzivatele
		/// </summary>
		public string CelePrijmeniAjmeno
		{
			get
			{
				return string.Format(FormatPrijmeniAjmenaUzivatele, Jmeno, Prijmeni).Trim();
			}
		}

		/// <summary>
		/// Vrati sjednocene jmeno s tituly pouzivane v mezdi v prihlasovacim okne
		/// </summary>
		public string CeleJmenoStituly
		{
			get
			{
				string jm = string.Empty;
				// Null and empty titles are both skipped, so no stray comma or space appears.
				if (TitulyPred != null && TitulyPred.Length > 0)
					jm += string.Format(FormatTituluPred, TitulyPred);
				jm += CeleJmeno;
				if (TitulyZa != null && TitulyZa.Length > 0)
					jm += string.Format(FormatTituluZa, TitulyZa);
				return jm.Trim();
			}
		}

		/// <summary>
		/// Heslo uzivatele jako hash
		/// </summary>
		public string Heslo
		{
			get
			{
				return sHeslo;
			}
		}

		/// <summary>
		/// Nastavi zadany hash hesla uzivateli
		/// </summary>
		public void NastavitHeslo(string hash, bool bVynutitZmenu)
		{
			sHeslo = hash;
			bVynucenaZmenaHesla = bVynutitZmenu;
			Ulozit();
		}

		/// <summary>
		/// Hash hesla: MD5 textu, kazdy bajt zapsany "{0:x}", jak je zapsano NuloveHeslo
		/// </summary>
		public static string HashHesla(string heslo)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(heslo)))
				sb.AppendFormat("{0:x}", b);
			return sb.ToString();
		}

		/// <summary>
		/// Vynuluje heslo uzivateli
		/// </summary>
		public virtual void VynulovatHeslo(bool bVynutitZmenu)
		{
			NastavitHeslo(NuloveHeslo, bVynutitZmenu);
		}

		/// <summary>
		/// Udava, zda uzivatel po prihlaseni musi provest zmenu hesla su prvniho prihlaseni
		/// </summary>
		public bool VynucenaZmenaHesla
		{
			get
			{
				return bVynucenaZmenaHesla;
			}
			set
			{
				bVynucenaZmenaHesla = value;
			}
		}

		/// <summary>
		/// Udava, zda uzivatel ma nastavene svoje heslo
		/// </summary>
		public bool MaHeslo
		{
			get
			{
				// The stored hash is lowercased before it is compared, so an uppercase hex form of
				// the no-password hash still counts as having no password.
				return Heslo.ToLower() != NuloveHeslo;
			}
		}

		/// <summary>
		/// Pohlavi uzivatele
		/// </summary>
		public ePohlavi Pohlavi
		{
			get
			{
				return byPohlavi;
			}
			set
			{
				byPohlavi = value;
			}
		}

		/// <summary>
		/// Udava, zda je uzivatel aktivni
		/// </summary>
		public bool Aktivni
		{
			get
			{
				return bAktivni;
			}
			set
			{
				bAktivni = value;
			}
		}

		/// <summary>
		/// E-mail uzivatele
		/// </summary>
		public string Email
		{
			get
			{
				return sEmail;
			}
			set
			{
				sEmail = value;
			}
		}

		/// <summary>
		/// Udava, ktry standartni avatar uzivatel pouziva
		/// </summary>
		public int AvatarCislo
		{
			get
			{ return iAvatarCislo; }
			set
			{ iAvatarCislo = value; }
		}

		/// <summary>
		/// Vrati obrazek, ktery pouziva uzivatel jako avatar
		/// </summary>
		public byte[] AvatarImage
		{
			// Returns null if the file is missing, larger than MaxVelikostAvataru bytes, or fails
			// to load in any way. Otherwise the image is scaled, not cropped, to 115x115 and
			// re-encoded as JPEG.
			get
			{
				try
				{
					string sSubor = SouborAvataru;
					if (!File.Exists(sSubor))
						return null;
					FileInfo fi = new FileInfo(sSubor);
					// The size is checked before decoding so that large files are never loaded.
					if (fi.Length > MaxVelikostAvataru)
						return null;
					Image img = Image.FromFile(sSubor);
					Rectangle rImg = new Rectangle(0, 0, 115, 115);
					using (Bitmap bm = new Bitmap(rImg.Width, rImg.Height))
					{
						// The source image is released right after drawing, even a failed one,
						// because Image.FromFile holds the file open until disposed.
						using (img)
						using (Graphics g = Graphics.FromImage(bm))
						{
							g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;
							g.DrawImage(img, rImg);
						}
						MemoryStream ms = new MemoryStream();
						bm.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
						ms.Close();
						// ToArray still works after Close and returns only the bytes written.
						return ms.ToArray();
					}
				}
				catch
				{ return null; }
			}
		}

		/// <summary>
		/// Ulozi vlastni avatar uzivatele jako JPEG
		/// </summary>
		public void UlozitAvatar(byte[] avatar)
		{
			try
			{
				string sSubor = SouborAvataru;
				// Decoded first, so bytes that are no image leave the old avatar in place.
				using (Image img = Image.FromStream(new MemoryStream(avatar)))
				{
					if (File.Exists(sSubor))
						File.Delete(sSubor);
					img.Save(sSubor, System.Drawing.Imaging.ImageFormat.Jpeg);
				}
			}
			catch (Exception ex)
			{
				ChybaEvent(string.Format(Texty.Uzivatel_msgAvatarNelzeUlozit, ex.Message), Texty.Uzivatel_msgAvatarNelzeUlozit_Title);
			}
		}

		/// <summary>
		/// Udava, zda uzivatel ma vlastni avatar ulozeny ve slozce uzivatelu
		/// </summary>
		public bool VlastniAvatar
		{
			get
			{
				return bVlastniAvatar;
			}
			set
			{
				bVlastniAvatar = value;
			}
		}

		public string VerzeSouboru
		{
			get
			{
				return sVerze;
			}
		}

		/// <summary>
		/// Vrati plnou cestu k souboru uzivatelskych dat
		/// </summary>
		public string SouborUzivatele
		{
			// All per-user files share the UID as base name in the users folder and differ only by
			// extension: .mbu for the account, .jpg for the avatar, .mbh and .xml for history.
			get { return Path.Combine(SlozkaData.CestaUzivatele, Path.ChangeExtension(this.UID.ToString(), SlozkaData.PriponaUzivatele)); }
		}

		public string SouborAvataru
		{
			get { return Path.Combine(SlozkaData.CestaUzivatele, Path.ChangeExtension(this.UID.ToString(), SlozkaData.PriponaAvatar)); }
		}

		public string SouborHistorie
		{ get { return Path.Combine(SlozkaData.CestaUzivatele, Path.ChangeExtension(this.UID.ToString(), SlozkaData.PriponaHistorie)); } }

		public string SouborHistorieXml
		{ get { return Path.Combine(SlozkaData.CestaUzivatele, Path.ChangeExtension(this.UID.ToString(), SlozkaData.PriponaHistorieXml)); } }

		/// <summary>
		/// Ulozi popisek uzivatele
		/// </summary>
		public void Ulozit()
		{
			string sSoubor = SouborUzivatele;
			string sTmpSoubor = sSoubor + SlozkaData.PostfixDocasnehoSouboru;
			string sZalSoubor = sSoubor + SlozkaData.PostfixZaloznihoSouboru;
			try
			{
				//ulozeni xml do zakodovaneho stringu
				StringWriter sw = new StringWriter();
				XmlTextWriter w = new XmlTextWriter(sw);
				// No indentation, so the whole document is a single compact string before
				// encoding.
				w.Formatting = Formatting.None;
				w.WriteStartDocument(true);
				w.WriteStartElement(xUzivatel);
				w.WriteAttributeString(xVerze, VerzeSouboru);
				w.WriteAttributeString(xTyp, TypUzivatele());
				// Subclasses append their own elements here, inside the root element and after the
				// base fields, through the virtual UlozitXML.
				UlozitXML(w);
				w.WriteEndDocument();
				string zakodovano = Convert.ToBase64String(Encoding.UTF8.GetBytes(sw.ToString()));
				w.Close();
				sw.Close();

				//zapsani zakodovane rady do docasneho souboru
				using (FileStream fs = new FileStream(sTmpSoubor, FileMode.Create))
				{
					StreamWriter stw = new StreamWriter(fs, Encoding.UTF8);
					stw.Write(zakodovano);
					stw.Close();
				}

				//jestli existuje stare rada, udelame jeji zalohu
				if (File.Exists(sSoubor))
					File.Copy(sSoubor, sZalSoubor, true);

				//docasny soubor zkopirujeme do skutecneho a docasny vymazeme
				File.Copy(sTmpSoubor, sSoubor, true);
				File.Delete(sTmpSoubor);
			}
			catch (Exception ex)
			{
				ChybaEvent(string.Format(Texty.Uzivatele_msgboxNelzeUlozit, ex.Message), Texty.Uzivatele_msgboxNelzeUlozit_Title);
			}

		}

		/// <summary>
		/// Element order and names must match what the XmlNode constructor reads. Both titles
		/// elements are written only when they are non-empty, which is why the reader treats them
		/// as optional.
		/// </summary>
		protected virtual void UlozitXML(XmlTextWriter xtw)
		{
			xtw.WriteElementString(xUzivJmeno, UzivJmeno);
			xtw.WriteElementString(xAktivni, Aktivni.ToString());
			if (TitulyPred != null && TitulyPred.Length > 0)
				xtw.WriteElementString(xTitulyPred, TitulyPred);
			xtw.WriteElementString(xJmeno, Jmeno);
			xtw.WriteElementString(xPrijmeni, Prijmeni);
			if (TitulyZa != null && TitulyZa.Length > 0)
				xtw.WriteElementString(xTitulyZa, TitulyZa);
			xtw.WriteStartElement(xHeslo);
			xtw.WriteAttributeString(xVynucenaZmena, VynucenaZmenaHesla.ToString());
			xtw.WriteString(Heslo);
			xtw.WriteEndElement();
			xtw.WriteElementString(xPohlavi, ((byte)Pohlavi).ToString());
			xtw.WriteElementString(xEmail, Email);
			xtw.WriteElementString(xVelikostPisma, ((byte)VelikostPisma).ToString());
			xtw.WriteElementString(xBarvaPisma, BarvaPisma.ToArgb().ToString());
			xtw.WriteElementString(xBarvaPozadi, BarvaPozadi.ToArgb().ToString());
			xtw.WriteElementString(xAvatarCislo, AvatarCislo.ToString());
			xtw.WriteElementString(xVlastniAvatar, VlastniAvatar.ToString());
		}

		/// <summary>
		/// Velikost pisma, ktere pouziva uzivatel v aplikaci
		/// </summary>
		public eVelikostPisma VelikostPisma
		{
			get { return (eVelikostPisma)byVelikostPisma; }
			set { byVelikostPisma = (byte)value; }
		}

		/// <summary>
		/// Barva pisma, kterou si uzivatel nastavil
		/// </summary>
		public Color BarvaPisma
		{
			get { return clrBarvaPisma; }
			set { clrBarvaPisma = value; }
		}

		/// <summary>
		/// Barva pozadi, kterou si uzivatel nastavil
		/// </summary>
		public Color BarvaPozadi
		{
			get { return clrBarvaPozadi; }
			set { clrBarvaPozadi = value; }
		}

		/// <summary>
		/// Vrati objekt, ktery obsahuje historii uzivatele
		/// </summary>
		public Historie.Historie Historie
		{
			get { return oHistorie; }
		}

		internal void ChybaEvent(string text, string zahlavi)
		{
			Uzivatele.ChybaEvent(text, zahlavi);
		}

		/// <summary>
		/// Udava, zda uzivatel je prave prihlaseny v programu
		/// </summary>
		public bool JeUzivatelPrihlaseny
		{
			get { return Klient.Stanice.JeUzivPrihlaseny(this.UID); }
		}

		public override object InitializeLifetimeService()
		{
			// Remoting lease: the object stays alive for 8 hours, and each call extends it to at
			// least 8 hours. Lease settings can only be changed while the lease is still in the
			// Initial state.
			ILease oILease = (ILease)base.InitializeLifetimeService();
			if (oILease.CurrentState == LeaseState.Initial)
			{
				oILease.InitialLeaseTime = TimeSpan.FromHours(8);
				oILease.RenewOnCallTime = TimeSpan.FromHours(8);
			}
			return oILease;
		}

	}
}
