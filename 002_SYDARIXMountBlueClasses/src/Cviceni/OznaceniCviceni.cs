using System;
using System.Xml;
namespace SYDARIX.MountBlue.Classes.Cviceni
{
	/// <summary>
	/// Popisuje umístění cvičení ve stromu. Iredituje IComparable, aby bylo možné porovnávat instance.
	/// </summary>
	[Serializable]
	public class OznaceniCviceni : IComparable<OznaceniCviceni>
	{
		#region Konstanty
		/// <summary>
		/// Používá se pro metodu ToString, která převádí OznaceniCviceni
		/// do potřebného formátu.
		/// </summary>
		private const string FormatToString = "{0:000}-{1}-{2:0}";
		/// <summary>
		///  Obsahuje znak, který značí, že se jedná o hlavní větev. ( * )
		/// </summary>
		public const char OznaceniHlavniVetve = '*';
		public const int PrvniCisloTreninkoveLekce = 800;
		#endregion

		#region Názvy atributů XML
		/// <summary>
		/// Definuje, jaké budou názvy atributů.
		/// </summary>
		private const string xLekce = "lekce";
		private const string xVetev = "vetev";
		private const string xCviceni = "cviceni";
		#endregion

		#region Attributy
		/// <summary>
		/// Číslo lekce
		/// </summary>
		private int iLekce;
		/// <summary>
		/// Identifikátor větve
		/// </summary>
		private char chVetev;
		private int iCviceni;
		#endregion

		#region Konstruktor
		/// <summary>
		/// The default is lesson 1, main branch, exercise 1, so JePrvniCviceni is true.
		/// </summary>
		public OznaceniCviceni() : this(1, OznaceniHlavniVetve, 1)
		{ 
			
		}
		/// <summary>
		/// Instancuje OznaceniCviceni z elementu XML.
		/// Instance pokrývá pouze: 
		/// Lekce
		/// Větev
		/// Číslo cvičení
		/// Nikoliv jmeno Cvičení
		/// </summary>
		public OznaceniCviceni(XmlNode n, string JmenoElementu){
			// Reads a child element of n with this name. If the element or any attribute is
			// missing, this throws NullReferenceException. char.Parse throws unless the branch
			// value is exactly one character.
			XmlNode element = n.SelectSingleNode(JmenoElementu);

			iLekce = int.Parse(element.Attributes[xLekce].Value);
			chVetev = char.Parse(element.Attributes[xVetev].Value);
			iCviceni = int.Parse(element.Attributes[xCviceni].Value);
		}
		/// <summary>
		/// Konstruktor je nastaven na všechny části oznaceni
		/// </summary>
		public OznaceniCviceni(int lekce, char vetev, int cviceni)
		{
			iLekce = lekce;
			chVetev = vetev;
			iCviceni = cviceni;
		}

		public OznaceniCviceni(OznaceniCviceni puvodniOznaceni, int iNoveCviceni) : this(puvodniOznaceni.Lekce, puvodniOznaceni.Vetev, iNoveCviceni)
		{ 
			
		}

		/// <summary>
		/// Switching to another branch always starts again at exercise 1.
		/// </summary>
		public OznaceniCviceni(OznaceniCviceni puvodniOznaceni, char chNovaVetev) : this(puvodniOznaceni.Lekce, chNovaVetev, 1)
		{ 
			  
		}

		/// <summary>
		/// Tento konstruktor slouží k vyhledání OznaceniCviceni v seznamu.
		/// </summary>
		public OznaceniCviceni(int iCisloLekce) : this(iCisloLekce, OznaceniHlavniVetve, 1)
		{

		}
		#endregion

		#region Vlastnosti
		/// <summary>
		/// Číslo lekce
		/// </summary>
		public int Lekce{
			get{ return iLekce; }
			set{ iLekce = value; }
		}
		/// <summary>
		/// Identifikátor větve
		/// </summary>
		public char Vetev{
			get{ return chVetev; }
			set{ chVetev = value; }
		}
		public int Cviceni {
			get{ return iCviceni; }
			set{ iCviceni = value; }
		}

		/// <summary>
		/// Pokud jde o hlavní větev, vrací true
		/// </summary>
		public bool JeHlavniVetev{
			get{
				return (Vetev == OznaceniCviceni.OznaceniHlavniVetve);
			}
		}
		/// <summary>
		/// Pokud jde o LEKCI 1, vetev Hlavní a cvičení 1 - tato hodnota vrací true
		/// </summary>
		public bool JePrvniCviceni{
			get{
				return (Lekce == 1 &&
					    JeHlavniVetev &&
				        Cviceni == 1);
			}
		}
		/// <summary>
		/// Pokud jde o první cvičení v dané lekci
		/// </summary>
		public bool JePrvniCviceniVlekci{
			get{
				return (Cviceni == 1);
			}
		}
		/// <summary>
		/// Vrací true, pokud se jedná o trénink. tj. lekce >= 800
		/// </summary>
		/// <value>true nebo false</value>
		public bool JeTrenink{
			get{
				return (Lekce >= PrvniCisloTreninkoveLekce);
			}
		}
		#endregion

		#region Metody
		/// <summary>
		/// Writes the same attribute names the XML constructor reads, so the element can be loaded
		/// back.
		/// </summary>
		public void UlozitXML(XmlTextWriter xtw, string sJmenoElementu){
			xtw.WriteStartElement(sJmenoElementu);
			xtw.WriteAttributeString(xLekce, Lekce.ToString());
			xtw.WriteAttributeString(xVetev, Vetev.ToString());
			xtw.WriteAttributeString(xCviceni, Cviceni.ToString());
			xtw.WriteEndElement();
		}
		#endregion

		#region Overrides
		public override bool Equals(object obj)
		{
			if (null != obj && obj is OznaceniCviceni){
				OznaceniCviceni t = (OznaceniCviceni)obj;
				return (Lekce == t.Lekce && 
					Vetev == t.Vetev &&
					Cviceni == t.Cviceni);
			}
			return false;
		}
		public override int GetHashCode()
		{
			// Equal instances give the same text, e.g. (3, '*', 12) gives "003-*-12", so the hash
			// agrees with Equals. Changing a property changes the hash, so don't change an
			// instance while it is a key in a hash set or dictionary.
			return this.ToString().GetHashCode();
		}
		public override string ToString()
		{
			return string.Format(FormatToString, Lekce, Vetev, Cviceni);
		}
		#endregion

		#region Operators
		public static bool operator <(OznaceniCviceni oz1, OznaceniCviceni oz2)
		{
			return (oz1.CompareTo(oz2) < 0);
		}
		public static bool operator >(OznaceniCviceni oz1, OznaceniCviceni oz2)
		{
			return (oz1.CompareTo(oz2) > 0);
		}
		public static bool operator <=(OznaceniCviceni oz1, OznaceniCviceni oz2)
		{
			return (oz1.CompareTo(oz2) <= 0);
		}
		public static bool operator >=(OznaceniCviceni oz1, OznaceniCviceni oz2)
		{
			return (oz1.CompareTo(oz2) >= 0);
		}
		#endregion

		#region IComparable override

		/// <returns>Kladné hodnoty jsou větší instance</returns>
		public int CompareTo(OznaceniCviceni other)
		{
			if (Lekce < other.Lekce)
				return -1;
			if (Lekce > other.Lekce)
				return 1;

			// The branch is compared by character code, so '*' (code 42) sorts before digits and
			// letters, and the main branch comes first within a lesson.
			if (Vetev < other.Vetev)
				return -1;
			if (Vetev > other.Vetev)
				return 1;

			if (Cviceni < other.Cviceni)
				return -1;
			if (Cviceni > other.Cviceni)
				return 1;

			return 0;
		}
		#endregion
	}
}
