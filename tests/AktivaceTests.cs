/*
 * These tests cover the licence and activation flow. They check serial-number validation and how
 * the registration number is built. They check how the licence file is read, and that it is
 * rejected when missing, too large, unsigned or signed with a foreign key. They also drive the
 * activation dialogs and the automatic and manual activation paths. Helpers build serial numbers
 * by probing Licence.JeSNvalidni and sign licence XML with a throwaway RSA key. GUI steps are
 * queued with Okna.Ocekavat before the call that opens the window, so each handler waits for the
 * window it expects. Tests that change the stored serial number or the automatic-activation
 * setting restore them in finally.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using SYDARIX.MountBlue.Classes;
using SYDARIX.MountBlue.Classes.Licence;
using SYDARIX.MountBlue.Controls;
using SYDARIX.MountBlue.Dialogs;
using SYDARIX.MountBlue.Properties;
using SYDARIX.MountBlue.Resources;
using Xunit;
using LicAktivace = SYDARIX.MountBlue.Classes.Licence.Aktivace;

/// <summary>
/// The fully qualified Dialogs.Aktivace is used below because LicAktivace aliases the licence class
/// of the same short name.
/// </summary>
public class AktivaceTests {
    /// <summary>
    /// This is the verification-error template with its {0} placeholder removed, passed through
    /// TextNBSP. Shown messages are compared against it with StartsWith.
    /// </summary>
    static readonly string ChybaOvereni = Texty.Licence_msgChybaOverovani.Replace("{0}", "").TextNBSP();

    /// <summary>
    /// licence.xml in the per-user MountBlueDomaci data folder. It is recomputed on every access.
    /// </summary>
    static string CestaLicence =>
        Path.Combine(SlozkaApp.DataAplikaci(SlozkaApp.TypSlozky.PrihlasenyUzivatel, SlozkaApp.JmenoSlozky.MountBlueDomaci), "licence.xml");

    // zaklad + kazde pismeno A-Z, ktera projdou
    static string[] Projdou(string zaklad) {
        // Tries all 26 letters as the final character. For example, "ABDO-CDEF-GHIJ-KLM" + 'A' …
        // 'Z' gives 19-character candidates, and only those JeSNvalidni accepts are kept.
        return "ABCDEFGHIJKLMNOPQRSTUVWXYZ".Select(c => zaklad + c).Where(Licence.JeSNvalidni).ToArray();
    }

    // dobre utvorene seriove cislo: jako kontrolni projde prave jedno pismeno
    static string SpravneSN() {
        // Assert.Single fails the test if no letter or more than one letter passes. This also
        // checks that the check letter is unique.
        return Assert.Single(Projdou("ABDO-CDEF-GHIJ-KLM"));
    }

    // licence se vsemi prvky, obalkove podepsana klicem, ktery nese v KeyInfo
    static string PodepsanaLicence(RSA klic) {
        var doc = new XmlDocument();
        // The licence carries this machine's GetComputerID value and a valid serial number, so
        // only the signature can make it fail.
        doc.LoadXml("<licence><id-instalace>" + Hardware.GetComputerID() + "</id-instalace><seriove-cislo>" + SpravneSN()
            + "</seriove-cislo><uzivatel>Test</uzivatel><typ>DO</typ><produkt>SYDARIXMountBlue</produkt><verze-major>2007</verze-major>"
            + "<verze-minor>4</verze-minor><datum-aktivace>2007-06-01T00:00:00</datum-aktivace></licence>");
        // KeyInfo embeds the RSA public key, so the signature can be checked against the key it
        // carries.
        var sx = new SignedXml(doc) { SigningKey = klic, KeyInfo = new KeyInfo() };
        sx.KeyInfo.AddClause(new RSAKeyValue(klic));
        // An empty URI references the whole document. The enveloped transform leaves the Signature
        // element out of the digest, so appending it afterwards does not break the signature.
        var r = new Reference("");
        r.AddTransform(new XmlDsigEnvelopedSignatureTransform());
        sx.AddReference(r);
        sx.ComputeSignature();
        // Proves the signature is well formed, so a later rejection cannot come from a broken
        // signature.
        Assert.True(sx.CheckSignature()); // platny podpis klicem z KeyInfo
        // The signature is computed first and only then imported into the document as the last
        // child of the root element.
        doc.DocumentElement.AppendChild(doc.ImportNode(sx.GetXml(), true));
        return doc.OuterXml;
    }

    // text MsgBoxMB se preda a okno se zavre
    static void OcekavatZpravu(Action<string> zprava) {
        // Queues a handler for the next MsgBoxMB. It passes the message text to the callback and
        // closes the box so the code under test can continue. It must be registered before the
        // call that shows the box.
        Okna.Ocekavat<MsgBoxMB>(m => { zprava(Okna.Zprava(m)); m.Close(); });
    }

    [Fact]
    public void BezLicenceSeOtevreAktivaceAStornoProgramUkonci() {
        // Starts with no licence file, so initialisation has to open the activation dialog.
        Licence.SmazatLicencniSoubor();
        Okna.Ocekavat<SYDARIX.MountBlue.Dialogs.Aktivace>(dlg => {
            TextBox txtSN = Okna.Prvek<TextBox>(dlg, "txtSN");
            ObrazkoveTlacitko cmdSNOK = Okna.Prvek<ObrazkoveTlacitko>(dlg, "cmdSNOK");
            // Only 14 of the 19 characters are typed, so the OK button must stay disabled.
            txtSN.Text = "ABDO-CDEF-GHIJ";
            Assert.False(cmdSNOK.Enabled);
            Okna.Klik(Okna.Prvek<ObrazkoveTlacitko>(dlg, "cmdSNStorno"));
        });
        // Cancelling activation makes initialisation report failure.
        Assert.False(Licence.InicializovatLicenci());
        Okna.Hotovo();
    }

    [Fact]
    public void ChybejiciVelkyNepodepsanyACiziLicenceJeOdmitnuta() {
        XmlDocument doc;
        string cesta = CestaLicence, zprava = null;
        // nepodepsany: chyba overeni, soubor se smaze
        File.WriteAllText(cesta, "<licence><typ>DO</typ></licence>");
        // Only one message box is expected in this test: the one for the unsigned file. The other
        // rejections below show no box.
        OcekavatZpravu(t => zprava = t);
        Assert.False(Licence.NacistAoveritXML(out doc));
        Okna.Hotovo();
        // Checks this as a prefix because the shown message carries extra text after the template.
        Assert.StartsWith(ChybaOvereni, zprava);
        // An unsigned file is deleted after it is rejected.
        Assert.False(File.Exists(cesta));
        // chybejici
        Assert.False(Licence.NacistAoveritXML(out doc));
        // prilis velky se odmitne bez cteni a zustane
        File.WriteAllText(cesta, "<licence>" + new string(' ', 50000) + "</licence>");
        // About 50 000 spaces make the file too large. It is rejected without reading and left on
        // disk.
        Assert.False(Licence.NacistAoveritXML(out doc));
        Assert.True(File.Exists(cesta));

        // podepsany cizim klicem: odmitne se tise, soubor zustane
        using (var cizi = new RSACryptoServiceProvider(2048))
            File.WriteAllText(cesta, PodepsanaLicence(cizi));
        // The signature itself is valid, but the foreign key is not accepted. Rejection is silent
        // and the file stays.
        Assert.False(Licence.NacistAoveritXML(out doc));
        Assert.True(File.Exists(cesta));
        // Removes the foreign-signed file so later tests start without a licence.
        Licence.SmazatLicencniSoubor();
        Okna.Hotovo();
    }

    [Fact]
    public void SerioveCisloMusiMitTvarKontrolniPismenoATyp() {
        // Stays valid only with its one check letter. The comment notes that all other final
        // letters fail, O and Q included.
        string sn = SpravneSN(); // a ostatni pismena (i O a Q) na konci neprojdou
        Assert.True(Licence.JeSNvalidni(sn));
        // The rejected inputs are: null, empty, lower case, dashes removed, an extra letter, a
        // leading space, truncated to 18 characters (check letter dropped), and a digit inside a
        // group while keeping the original check letter.
        foreach (string spatne in new[] { null, "", sn.ToLower(), sn.Replace("-", ""), sn + "A", " " + sn,
                                          sn.Substring(0, 18), "ABDO-CDEF-GHI1-KLM" + sn[18] })
            Assert.False(Licence.JeSNvalidni(spatne), spatne);
        // jiny typ nez DO neprojde s zadnym kontrolnim pismenem
        Assert.Empty(Projdou("ABDX-CDEF-GHIJ-KLM"));
        // The type letters "DO" moved to the front also fail with every check letter.
        Assert.Empty(Projdou("DOAB-CDEF-GHIJ-KLM"));
        // priklad v dialogu neni platne cislo
        string priklad = Texty.Aktivace_lblSNpriklad.Substring(Texty.Aktivace_lblSNpriklad.IndexOf("např. ") + 6);
        // The example has the full 19-character shape, yet it must still fail validation.
        Assert.Equal(19, priklad.Length);
        Assert.False(Licence.JeSNvalidni(priklad));
    }

    [Fact]
    public void RegistracniCisloJeSerioveCisloAHardwarovyOtisk() {
        // The registration number is the serial number, a colon, and the hardware ID.
        string sn = SpravneSN(), id = Hardware.GetComputerID();
        Assert.Equal(sn + ":" + id, Licence.RegistracniCislo(sn));
        // The hardware ID is exactly 16 upper-case hexadecimal digits.
        Assert.Matches("^[0-9A-F]{16}$", id);
        // The hex digit values must sum to a multiple of 16. For example, "F100000000000000" gives
        // 15 + 1 = 16, and 16 % 16 = 0.
        Assert.Equal(0, id.Sum(c => Convert.ToInt32(c.ToString(), 16)) % 16);
    }

    [Fact]
    public void AutomatickaAktivaceOdmitnutaServeremSkonciZrusenim() {
        Licence.SmazatLicencniSoubor();
        // The current context is saved so the finally block can put it back.
        SynchronizationContext puvodni = SynchronizationContext.Current;
        // The loop below pumps messages with Application.DoEvents. A
        // WindowsFormsSynchronizationContext lets work posted to this context run in that loop.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        try {
            string zprava = null, udalosti = "";
            OcekavatZpravu(t => zprava = t);
            var a = new AktivaceAuto();
            a.Zruseno += () => udalosti += "Zruseno";
            a.AktivaceDokoncena += () => udalosti += "Dokoncena";
            a.Start(SpravneSN());
            // Polls every 10 ms for up to 30 seconds, stopping as soon as either event has fired.
            for (DateTime konec = DateTime.Now.AddSeconds(30); udalosti == "" && DateTime.Now < konec; Thread.Sleep(10))
                Application.DoEvents();
            // Only Zruseno may fire, and only once. Dokoncena must not fire.
            Assert.Equal("Zruseno", udalosti);
            // The refusal is reported with exactly the AktivaceAuto_msgChyba10 text.
            Assert.Equal(Texty.AktivaceAuto_msgChyba10.TextNBSP(), zprava);
            // A refused activation leaves no licence file behind.
            Assert.False(Licence.ExistujeLicencniSoubor);
        } finally {
            SynchronizationContext.SetSynchronizationContext(puvodni);
        }
        Okna.Hotovo();
    }

    [Fact]
    public void EnterBehemAutomatickeAktivaceNespustiDruhou() {
        Licence.SmazatLicencniSoubor();
        // The automatic-activation setting is saved here and restored in finally.
        bool auto = Settings.Default.AutomatickaAktivace;
        // A stored serial number plus the auto flag make the dialog open on the choice panel, as
        // described by the comment below.
        LicAktivace.SerioveCislo = SpravneSN();
        LicAktivace.AutomatickaAktivace = true;
        string zprava = null;
        try {
            // ulozene cislo: dialog zacne volbou; Enter prejde na Auto, spusti a podruhe nic
            Okna.Ocekavat<SYDARIX.MountBlue.Dialogs.Aktivace>(dlg => {
                for (int i = 0; i < 3; i++)
                    Okna.Klavesa(dlg, Keys.Enter);
                // lblAutoProbiha still shows, so the third Enter did not start a second automatic
                // activation.
                Assert.True(Okna.Prvek<Label>(dlg, "lblAutoProbiha").Visible);
            });
            // One error message is expected. A second activation would show a second box with no
            // handler registered for it.
            OcekavatZpravu(t => zprava = t);
            // After the failure the dialog comes back on the choice panel, and Escape closes it.
            Okna.Ocekavat<SYDARIX.MountBlue.Dialogs.Aktivace>(dlg => {
                Assert.True(Okna.Prvek<Panel>(dlg, "pnlVolba").Visible);
                Okna.Klavesa(dlg, Keys.Escape);
            });
            // The dialog reports that activation did not succeed.
            Assert.False(LicAktivace.DialogAktivace());
            Okna.Hotovo();
            Assert.Equal(Texty.AktivaceAuto_msgChyba10.TextNBSP(), zprava);
        } finally {
            // Clears the serial number and restores the auto flag even if an assertion failed.
            LicAktivace.SerioveCislo = "";
            LicAktivace.AutomatickaAktivace = auto;
        }
    }

    [Fact]
    public void RucniAktivaceOdmitneSouborKteryNeniLicenci() {
        Licence.SmazatLicencniSoubor();
        // A GUID in the name keeps the temporary file unique.
        string soubor = Path.Combine(Path.GetTempPath(), "mbtest-" + Guid.NewGuid().ToString("N") + ".xml");
        // The chosen file is an unsigned licence, so it must fail verification.
        File.WriteAllText(soubor, "<licence><typ>DO</typ></licence>");
        try {
            var zpravy = new string[2];
            string udalosti = "";
            // okno OpenFileDialog je v Monu vnitrni formular; pole jmena a Otevrit ma jeho dialog (owner)
            Okna.Ocekavat<Form>(f => {
                // The file name field and the Open button are reached through the form's "owner"
                // control.
                CommonDialog ofd = Okna.Prvek<CommonDialog>(f, "owner");
                Okna.Prvek<ComboBox>(ofd, "fileNameComboBox").Text = soubor;
                Okna.Klik(Okna.Prvek<Button>(ofd, "openSaveButton"));
            });
            // Two boxes are expected in this order: the verification error, then the
            // could-not-verify notice.
            OcekavatZpravu(t => zpravy[0] = t);
            OcekavatZpravu(t => zpravy[1] = t);
            var r = new AktivaceRucni();
            r.Zruseno += () => udalosti += "Zruseno";
            r.AktivaceDokoncena += () => udalosti += "Dokoncena";
            // Opens the file dialog with a valid serial number. The handlers queued above pick the
            // file and close both messages.
            r.NajitLicencniSoubor(SpravneSN());
            Okna.Hotovo();
            Assert.StartsWith(ChybaOvereni, zpravy[0]);
            Assert.Equal(Texty.Aktivace_msgNepodariloSeOverit.TextNBSP(), zpravy[1]);
            Assert.Equal("Zruseno", udalosti);
            // The rejected file is not installed as the licence.
            Assert.False(Licence.ExistujeLicencniSoubor);
            // The user's source file survives. Unlike the licence file at CestaLicence, it is not
            // deleted.
            Assert.True(File.Exists(soubor));
        } finally {
            // The temporary file is removed whether or not the assertions pass.
            File.Delete(soubor);
        }
    }

    [Fact]
    public void AktivacniDialogUloziSerioveCisloAUkazeRegistracniCislo() {
        Licence.SmazatLicencniSoubor();
        // An empty stored serial number makes the dialog start at serial entry.
        LicAktivace.SerioveCislo = "";
        bool auto = Settings.Default.AutomatickaAktivace;
        string sn = SpravneSN();
        try {
            Okna.Ocekavat<SYDARIX.MountBlue.Dialogs.Aktivace>(dlg => {
                Okna.Prvek<TextBox>(dlg, "txtSN").Text = sn;
                ObrazkoveTlacitko ok = Okna.Prvek<ObrazkoveTlacitko>(dlg, "cmdSNOK");
                // A complete valid serial number enables OK.
                Assert.True(ok.Enabled);
                Okna.Klik(ok);
                // Clicking OK saves the serial number to Settings at once, before activation
                // finishes.
                Assert.Equal(sn, Settings.Default.SerioveCislo);
                Assert.True(Okna.Prvek<Panel>(dlg, "pnlVolba").Visible);
                // Choosing manual activation leads to the manual panel.
                Okna.Prvek<RadioButton>(dlg, "optRucne").Checked = true;
                Okna.Klik(Okna.Prvek<ObrazkoveTlacitko>(dlg, "cmdVolbaOK"));
                Assert.True(Okna.Prvek<Panel>(dlg, "pnlRucne").Visible);
                // The manual panel shows the registration number for the entered serial number and
                // also puts it on the clipboard.
                Assert.Equal(Licence.RegistracniCislo(sn), Okna.Prvek<TextBox>(dlg, "txtRegCislo").Text);
                Assert.Equal(Licence.RegistracniCislo(sn), Clipboard.GetText());
                Okna.Klik(Okna.Prvek<LinkLabel>(dlg, "lnkRucneWeb"));
                Okna.Klik(Okna.Prvek<ObrazkoveTlacitko>(dlg, "cmdRucneStorno"));
            });
            // Cancelling from the manual panel ends the dialog with no activation.
            Assert.False(LicAktivace.DialogAktivace());
            Okna.Hotovo();
        } finally {
            LicAktivace.SerioveCislo = "";
            LicAktivace.AutomatickaAktivace = auto;
        }
    }

    [Fact]
    public void DemoInfoUkazeTextyAEscapeJeZavre() {
        string texty = null;
        Okna.Ocekavat<DemoInfo>(d => {
            // The title and three texts are joined with '|' so one assertion compares them all.
            texty = string.Join("|", d.Text, Okna.Prvek<Label>(d, "lblInfo").Text,
                Okna.Prvek<Label>(d, "lblPodpis").Text, Okna.Prvek<LinkLabel>(d, "lnkWeb").Text);
            Okna.Klavesa(d, Keys.Escape);
        });
        // The handler above reads the texts and closes the window with Escape.
        DemoInfo.ZobrazitDemoInfo();
        Okna.Hotovo();
        // Only lblInfo goes through TextNBSP in the expected values. The other texts are compared
        // as stored.
        Assert.Equal(string.Join("|", Texty.DemoInfo_Title, Texty.DemoInfo_lblInfo.TextNBSP(),
            Texty.DemoInfo_lblPodpis, Texty.DemoInfo_lnkWeb), texty);
    }
}
