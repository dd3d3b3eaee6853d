/*
 * Keeps a user's activity history as a file of XML record fragments and turns that file back into
 * typed record objects. PridatZaznam first copies the existing file to a backup path. It then
 * appends one `zaznam` element, whose `typ` attribute names the record kind and whose content the
 * record writes itself. The file gets no declaration and no root element. NacistHistoriiUzivatele
 * wraps the whole file in a `historie` root, saves that as a complete XML document to a second
 * path, and builds one record object per recognised `typ`. Both methods report any failure through
 * the user's ChybaEvent instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;
using System.IO;
using SYDARIX.MountBlue.ResourcesU;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Historie
{
	/// <summary>
	/// Each instance works on the files of the single user passed to the constructor. The class is
	/// a remoting object, so callers may reach it across an application domain boundary.
	/// </summary>
	public class Historie : MarshalByRefObject
    {
        private const string xEncoding = "UTF-8";
        private const string xStandalone = "yes";
        private const string xVersion = "1.0";
        private const string xPrefix = "smb";
        private const string xNamespace = "sydarix";
        private const string xHistorie = "historie";
        private const string xStylesheetJmeno = "xml-stylesheet";
        private const string xStylesheetHodnota = "type='text/xsl' href='historie.xsl'";
        private const string xZaznam = "zaznam";
        private const string xTyp = "typ";
        /// <summary>
        /// These public values are written as the `typ` attribute and matched in the loader's
        /// switch. Klasifikace also uses xZaznKlasifCvic as an element name, so renaming one
        /// changes the stored format.
        /// </summary>
        public const string xDatum = "datum";
		public const string xZaznCviceni = "zazn-cviceni";
        public const string xZaznJiny = "zazn-jiny";
        public const string xZaznKlasifCvic = "zazn-klasif-cvic";
        public const string xZaznKlavesa = "zazn-klavesa";
        public const string xZaznOdhlaseni = "zazn-odhlaseni";
        public const string xZaznPrenosPostupu = "zazn-prenos-postupu";
        public const string xZaznPrihlaseni = "zazn-prihlaseni";
        public const string xZaznVystupDokoncen = "zazn-vystup-dokoncen";

        private Uzivatel.Uzivatel uzivatel;

        internal Historie(Uzivatel.Uzivatel uziv)
        {
            this.uzivatel = uziv;
        }

        /// <summary>
        /// With OneWay, a remoting caller does not wait for the write and receives no exception, so
        /// failures only surface through ChybaEvent.
        /// </summary>
        [System.Runtime.Remoting.Messaging.OneWay]
        public void PridatZaznam(Zaznam zaznam)
        {
            // When the station setting turns writing off, nothing happens at all, including the
            // backup copy.
            if (!Klient.Stanice.ZapisovatDoHistorie)
            { return; }
            //ulozeni zaznamu do historie
            try
            {
                string cesta = this.Uzivatel.SouborHistorie;
                // The backup is the history path with PostfixZaloznihoSouboru appended. It is
                // overwritten on every call, so it holds the file as it was just before the latest
                // append.
                string zaloha = cesta + SlozkaData.PostfixZaloznihoSouboru;
                //zaloha sobuboru
                if (File.Exists(cesta))
                { File.Copy(cesta, zaloha, true); }
                //ulozeni
                using (FileStream fs = new FileStream(cesta, FileMode.Append,
                    FileAccess.Write, FileShare.ReadWrite))
                {
                    // No declaration or root element is written, which is what lets each call
                    // append another sibling element to the end of the file.
                    XmlTextWriter writer = new XmlTextWriter(
                        fs, System.Text.Encoding.UTF8);
                    writer.Formatting = Formatting.None;
                    writer.WriteStartElement(xZaznam);
                    writer.WriteAttributeString(xTyp, zaznam.Typ);
                    // The typ attribute is already written, so the record may add further
                    // attributes before its child content.
                    zaznam.UlozitXML(writer);
                    writer.WriteEndElement();
                    // Closing the writer flushes the element; a failure before it leaves the file
                    // to the using, which closes it.
                    writer.Close();
                }
            }
            catch (Exception ex)
            {
                // The record is dropped and the error is not rethrown.
                this.Uzivatel.ChybaEvent(
                    String.Format(Texty.Uzivatele_msgboxNelzeUlozit, ex.Message),
                    Texty.Uzivatele_msgboxNelzeUlozit_Title);
            }
        }

		/// <summary>
		/// Nacte historii uzivatele ze souboru uzivatele
		/// </summary>
		/// <returns></returns>
        public Zaznam[] NacistHistoriiUzivatele()
        {
            // Records are collected here. If an exception stops the loop part-way, the records
            // built so far are still returned.
            List<Zaznam> vys = new List<Zaznam>();
            try
            {
                string cestaBinarni = this.Uzivatel.SouborHistorie;
                string cestaXml = this.Uzivatel.SouborHistorieXml;
                XmlDocument doc = new XmlDocument();
                // Whitespace is kept so the saved XML copy reproduces the stored text as it was.
                doc.PreserveWhitespace = true;
                XmlNode dekl = doc.CreateXmlDeclaration(xVersion, xEncoding, xStandalone);
                doc.AppendChild(dekl);
                XmlNode xnHistorie = doc.CreateElement(xHistorie);
                //nacteni historie z binarniho souboru
                if (File.Exists(cestaBinarni))
                {
					// ReadWrite sharing lets this read run while PridatZaznam has the file open
					// for append.
					using (FileStream fs= new FileStream(
						cestaBinarni, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						StreamReader sr = new StreamReader(fs, System.Text.Encoding.UTF8);
						// Assigning InnerXml parses the fragment sequence, so several top-level
						// `zaznam` elements become children of the root. Malformed text throws
						// here, and the method then returns an empty array.
						xnHistorie.InnerXml = sr.ReadToEnd();
						sr.Close();
					}
				}
				doc.AppendChild(xnHistorie);
                // The complete document is saved before any records are built, so the XML copy is
                // written even if building a record fails.
                doc.Save(cestaXml);

				//vytvorenni novych zaznamu
                XmlNodeList zaznamy = xnHistorie.SelectNodes(xZaznam);
				for (int i = 0; i < zaznamy.Count; i++)
				{
                    Zaznam z = null;
                    // A record without a typ attribute makes the indexer return null, which throws
                    // and ends the loop.
                    switch (zaznamy[i].Attributes[xTyp].Value)
                    {
                        case xZaznCviceni:
                            z = new ZaznCviceni(zaznamy[i]);
                            break;
                        case xZaznJiny:
                            z = new ZaznJiny(zaznamy[i]);
                            break;
                        case xZaznKlasifCvic:
                            z = new ZaznKlasifCvic(zaznamy[i]);
                            break;
                        case xZaznKlavesa:
                            z = new ZaznKlavesa(zaznamy[i]);
                            break;
                        case xZaznOdhlaseni:
                            z = new ZaznOdhlaseni(zaznamy[i]);
                            break;
                        case xZaznPrenosPostupu:
                            z = new ZaznPrenosPostupu(zaznamy[i]);
                            break;
                        case xZaznPrihlaseni:
                            z = new ZaznPrihlaseni(zaznamy[i]);
                            break;
                        case xZaznVystupDokoncen:
                            z = new ZaznVystupDokoncen(zaznamy[i]);
                            break;
                    }
                    // A typ value that matches no case leaves z null, so the record is skipped.
                    if (z != null)
                    { vys.Add(z); }
                }
			}
            catch (Exception ex)
            {
                this.Uzivatel.ChybaEvent(
                    String.Format(Texty.Uzivatele_msgboxNelzeUlozit, ex.Message),
                    Texty.Uzivatele_msgboxNelzeUlozit_Title);
            }
            // The result is never null. It is empty when no file exists or parsing failed.
            return vys.ToArray();
        }

		protected Uzivatel.Uzivatel Uzivatel
        {
			get { return uzivatel; }
        }

        public override object InitializeLifetimeService()
        {
            System.Runtime.Remoting.Lifetime.ILease lease = 
                (System.Runtime.Remoting.Lifetime.ILease)base.InitializeLifetimeService();

            // The times can only be set while the lease is still Initial. Each call renews the
            // lease to eight hours.
            if (lease.CurrentState == System.Runtime.Remoting.Lifetime.LeaseState.Initial)
            {
                lease.InitialLeaseTime = TimeSpan.FromHours(8);
                lease.RenewOnCallTime = TimeSpan.FromHours(8);
            }
            return lease;
        }
	}
}
