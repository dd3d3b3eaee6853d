/*
 * These tests drive the home login screen through the real HlavniOkno returned by Program.Spustit.
 * The constructor deletes the saved pupils and the deleted-pupils folders, resets two settings and
 * starts the program. Spustit can be called again within a test to act as a restart and prove that
 * changes were saved. The Plocha, Seznam and Jmena helpers read the current screen by control
 * name, because the screen control changes type when a pupil logs in. Dialog and message handlers
 * are queued with Okna.Ocekavat before the click that opens them and run in the order the windows
 * appear. Dispose closes and disposes the window.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYDARIX.MountBlue;
using SYDARIX.MountBlue.Classes;
using SYDARIX.MountBlue.Classes.Cviceni;
using SYDARIX.MountBlue.Classes.Klient;
using SYDARIX.MountBlue.Classes.Plocha;
using SYDARIX.MountBlue.Classes.Uzivatele;
using SYDARIX.MountBlue.Classes.Uzivatele.Historie;
using SYDARIX.MountBlue.Classes.Uzivatele.Prihlasen;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;
using SYDARIX.MountBlue.Controls;
using SYDARIX.MountBlue.Dialogs;
using SYDARIX.MountBlue.Dialogs.Uzivatel;
using SYDARIX.MountBlue.Properties;
using SYDARIX.MountBlue.Resources;
using Xunit;

/// <summary>
/// Domácí přihlašovací plocha, jak ji program spustí za kontrolou licence (Program.Spustit).
/// </summary>
public class PrihlaseniTests : System.IDisposable {
    /// <summary>
    /// The window from the latest Spustit. It is replaced on every restart.
    /// </summary>
    HlavniOkno okno;

    public PrihlaseniTests() {
        // čerstvá složka žáků pod dočasným XDG_CONFIG_HOME testů
        string data = SlozkaApp.DataAplikaci(SlozkaApp.TypSlozky.PrihlasenyUzivatel, SlozkaApp.JmenoSlozky.MountBlueDomaci);
        // Removes saved pupils, including deleted ones. Recursive deletion also removes the files
        // inside.
        foreach (string slozka in new[] { SlozkaData.slozkaUzivatele, SlozkaData.slozkaSmazaniUzivatele })
            if (Directory.Exists(Path.Combine(data, slozka)))
                Directory.Delete(Path.Combine(data, slozka), true);
        // Clears the hide-completed choice and the last user name, because both persist across
        // runs and would change the starting list.
        Settings.Default.SkrytDokonceneVystupy = false;
        Settings.Default.UzivJmenoPosledniho = "";
        Spustit();
    }

    public void Dispose() {
        okno.Close();
        okno.Dispose();
        Okna.Hotovo();
    }

    /// <summary>
    /// Disposes any previous window before starting again, so only one window holds the program
    /// state.
    /// </summary>
    void Spustit() {
        if (okno != null)
            okno.Dispose();
        okno = Program.Spustit();
        okno.Show();
    }

    /// <summary>
    /// Typed as object because the screen is either PrihlasitDomaci or Prihlasen, depending on
    /// whether a pupil is logged in.
    /// </summary>
    object Plocha { get { return Okna.Prvek<object>(okno, "plocha"); } }
    ListView Seznam { get { return Okna.Prvek<ListView>(Plocha, "lvwUzivatele"); } }
    /// <summary>
    /// Item texts as shown. A second line after '\n' marks a pupil from school or a completed
    /// pupil.
    /// </summary>
    string[] Jmena { get { return Seznam.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray(); } }

    /// <summary>
    /// Selects every item whose text starts with the given name and deselects the rest. A prefix is
    /// used because items carry surnames and status lines.
    /// </summary>
    void Vybrat(string jmeno) {
        foreach (ListViewItem i in Seznam.Items)
            i.Selected = i.Text.StartsWith(jmeno);
    }

    /// <summary>
    /// Finds a pupil by first name in the station's current user list. It throws if there is no
    /// such pupil.
    /// </summary>
    static Uzivatel Zak(string jmeno) {
        return Klient.Stanice.AktualniUzivatele.First(u => u.Jmeno == jmeno);
    }

    static void Potvrdit(Form dlg) {
        Okna.Klik((Control)dlg.AcceptButton);
    }

    static void ZpravaJe(string text) {
        // Asserts the exact message text, then closes the box with its accept button.
        Okna.Ocekavat<MsgBoxMB>(m => { Assert.Equal(text, Okna.Zprava(m)); Potvrdit(m); });
    }

    [Fact]
    public void VychoziZaciJsouVSeznamu() {
        Assert.Equal(new[] { "David", "Eliška", "Lenka", "Michal" }, Jmena);
        // The first pupil is preselected on start.
        Assert.True(Seznam.Items[0].Selected);
        // One image for each of the four pupils.
        Assert.Equal(4, Okna.Prvek<ImageList>(Plocha, "imlUzivatele").Images.Count);
    }

    [Fact]
    public void PridanyZakZustaneIPoRestartu() {
        // A name of only a space is rejected with a message, and the dialog then comes back for a
        // second attempt.
        Okna.Ocekavat<UpravitUzivatele>(d => { Okna.Prvek<TextBox>(d, "txtJmeno").Text = " "; Potvrdit(d); });
        ZpravaJe(Texty.UpravitUzivatele_msgZadejteJmeno);
        Okna.Ocekavat<UpravitUzivatele>(d => {
            Okna.Prvek<TextBox>(d, "txtJmeno").Text = "Jana";
            Okna.Prvek<TextBox>(d, "txtPrijmeni").Text = "Dvořáková";
            Potvrdit(d);
        });
        // Opens the add dialog. The handlers queued above run in the order the windows appear.
        Okna.Klik(Okna.Prvek<LinkLabel>(Plocha, "lnkPridatUziv"));
        Assert.Contains("Jana Dvořáková", Jmena);

        // After a restart the new pupil is still listed and is a home pupil.
        Spustit();
        Assert.Equal(5, Jmena.Length);
        Assert.IsType<StudentDomaci>(Zak("Jana"));
    }

    [Fact]
    public void StornoNovehoZakaNeprida() {
        Okna.Ocekavat<UpravitUzivatele>(d => Okna.Klik((Control)d.CancelButton));
        Okna.Klik(Okna.Prvek<LinkLabel>(Plocha, "lnkPridatUziv"));
        Assert.Equal(4, Jmena.Length);
        // The station's user list has no new pupil either.
        Assert.Equal(4, Klient.Stanice.AktualniUzivatele.PocetUzivatelu);
    }

    [Fact]
    public void ZakZeSkolyPotrebujePlatneSkolniID() {
        Okna.Ocekavat<UpravitUzivatele>(d => {
            Okna.Prvek<TextBox>(d, "txtJmeno").Text = "Petr";
            // This school ID is rejected, while 19714000 on the next attempt is accepted.
            Okna.Prvek<TextBox>(d, "txtSkolniUID").Text = "12345678";
            Potvrdit(d);
        });
        ZpravaJe(Texty.UpravitUzivatele_msgSpatneSkolniUID);
        Okna.Ocekavat<UpravitUzivatele>(d => { Okna.Prvek<TextBox>(d, "txtSkolniUID").Text = "19714000"; Potvrdit(d); });
        Okna.Klik(Okna.Prvek<LinkLabel>(Plocha, "lnkPridatSkolUziv"));
        Assert.Equal(19714000u, ((StudentZeSkoly)Zak("Petr")).SkolniUID);
        // The list entry shows the name with the from-school line under it.
        Assert.Contains("Petr Nováková\n" + Texty.Uzivatele_uzivatelZeSkoly, Jmena);
    }

    [Fact]
    public void UpravaZakaSHeslemChceHeslo() {
        // Sets a password hash for "tajné". The second argument is false.
        Zak("Eliška").NastavitHeslo(Uzivatel.HashHesla("tajné"), false);
        Vybrat("Eliška");
        // "tajne" without the accent does not match, so editing is refused with a message.
        Okna.Ocekavat<Heslo>(d => { Okna.Prvek<TextBox>(d, "txtHeslo").Text = "tajne"; Potvrdit(d); });
        ZpravaJe(Texty.Heslo_msgSpatneHeslo);
        Okna.Klik(Okna.Prvek<LinkLabel>(Plocha, "lnkUpravitUziv"));

        Okna.Ocekavat<Heslo>(d => { Okna.Prvek<TextBox>(d, "txtHeslo").Text = "tajné"; Potvrdit(d); });
        // After the right password the edit dialog opens, and the surname is changed.
        Okna.Ocekavat<UpravitUzivatele>(d => { Okna.Prvek<TextBox>(d, "txtPrijmeni").Text = "Malá"; Potvrdit(d); });
        Okna.Klik(Okna.Prvek<LinkLabel>(Plocha, "lnkUpravitUziv"));
        Assert.Contains("Eliška Malá", Jmena);
        // The selection stays on the edited pupil.
        Assert.True(Seznam.SelectedItems[0].Text == "Eliška Malá");

        Spustit();
        Assert.Equal("Malá", Zak("Eliška").Prijmeni);
        // The password survives a restart together with the edit.
        Assert.True(Zak("Eliška").MaHeslo);
    }

    [Fact]
    public void OdebranyZakMaSouboryMeziSmazanymi() {
        Uzivatel michal = Zak("Michal");
        Vybrat("Michal");
        // Cancelling the confirmation removes nothing.
        Okna.Ocekavat<MsgBoxMB>(m => Okna.Klik((Control)m.CancelButton));
        Okna.Klik(Okna.Prvek<LinkLabel>(Plocha, "lnkOdebratUziv"));
        Assert.Equal(4, Jmena.Length);

        // The confirmation names the pupil being removed.
        Okna.Ocekavat<MsgBoxMB>(m => { Assert.Contains("Michal", Okna.Zprava(m)); Potvrdit(m); });
        Okna.Klik(Okna.Prvek<LinkLabel>(Plocha, "lnkOdebratUziv"));
        Assert.Equal(new[] { "David", "Eliška", "Lenka" }, Jmena);
        Assert.False(File.Exists(michal.SouborUzivatele));
        // The user file is moved into the deleted-users folder, named by UID plus the user-file
        // extension.
        Assert.True(File.Exists(Path.Combine(SlozkaData.CestaSmazaniUzivatele, michal.UID + SlozkaData.PriponaUzivatele)));
    }

    [Fact]
    public void DokonceneZakyLzeSkrytINaPriste() {
        // The checkbox stays hidden while no pupil has completed.
        Assert.False(Okna.Prvek<CheckBox>(Plocha, "chkSkrytDokoncene").Visible);
        Student lenka = (Student)Zak("Lenka");
        // Completion is saved and the program restarted, so the list is rebuilt from disk.
        lenka.NastavitVystupDokoncen();
        lenka.Ulozit();
        Spustit();
        CheckBox chk = Okna.Prvek<CheckBox>(Plocha, "chkSkrytDokoncene");
        Assert.True(chk.Visible);
        Assert.Contains("Lenka\n" + Texty.Uzivatele_uzivatelDokoncen, Jmena);

        // Checking the box hides Lenka at once. After a restart it is still checked and she is
        // still hidden.
        chk.Checked = true;
        Assert.Equal(new[] { "David", "Eliška", "Michal" }, Jmena);
        Spustit();
        Assert.True(Okna.Prvek<CheckBox>(Plocha, "chkSkrytDokoncene").Checked);
        Assert.Equal(3, Jmena.Length);
    }

    [Fact]
    public void PrihlaseniAOdhlaseniZapisujiHistorii() {
        Vybrat("Lenka");
        // Logging in swaps the screen for a Prihlasen control.
        Okna.Klik(Okna.Prvek<ObrazkoveTlacitko>(Plocha, "cmdPrihlasit"));
        Assert.IsType<Prihlasen>(Plocha);
        Assert.Equal("Lenka", Klient.Stanice.PrihlasenyUzivatel.Jmeno);
        Okna.Klik(Okna.Prvek<Button>(Plocha, "cmdOdhlasit"));
        Assert.IsType<PrihlasitDomaci>(Plocha);
        Assert.Null(Klient.Stanice.PrihlasenyUzivatel);
        // After logout the list comes back with the same pupil selected.
        Assert.Equal("Lenka", Seznam.SelectedItems[0].Text);

        // zavření okna přihlášeného žáka odhlásí
        Okna.Vyvolat(Plocha, "lvwUzivatele_DoubleClick", null, null);
        // Closing the window while Lenka is logged in adds a logout record. This gives four
        // alternating records in all.
        okno.Close();
        Zaznam[] historie = Zak("Lenka").Historie.NacistHistoriiUzivatele();
        Assert.Equal(new[] { typeof(ZaznPrihlaseni), typeof(ZaznOdhlaseni), typeof(ZaznPrihlaseni), typeof(ZaznOdhlaseni) },
            historie.Select(z => z.GetType()).ToArray());
    }

    [Fact]
    public void ZakZeSkolyPrenasiPostupKlicem() {
        // A school pupil is created, saved and reloaded by a restart, so the key is checked
        // against stored data.
        StudentZeSkoly petr = (StudentZeSkoly)Klient.Stanice.AktualniUzivatele.VytvoritNovehoUzivatele(Uzivatele.eTypNovehoUzivatele.StudentZeSkoly);
        petr.Jmeno = "Petr";
        petr.SkolniUID = 19714000;
        petr.Ulozit();
        Spustit();
        Vybrat("Petr");
        // A school key for UID 19714000, lesson 10, ID 10. The queued dialog takes it on login.
        string klic = Klice.GenerujKlic(19714000, 10, 10, true);
        Okna.Ocekavat<PostupovyKlic>(d => { Okna.Prvek<TextBox>(d, "txtKlic").Text = klic; Potvrdit(d); });
        ZpravaJe(Texty.PostupovyKlic_msgOK);
        Okna.Klik(Okna.Prvek<ObrazkoveTlacitko>(Plocha, "cmdPrihlasit"));
        // Accepting the key moves the pupil to exercise 10.
        Assert.Equal(new OznaceniCviceni(10), ((Student)Klient.Stanice.PrihlasenyUzivatel).Cviceni);

        Okna.Ocekavat<PostupovyKlic>(d => {
            // At logout the dialog offers the home key (school flag false) for the same UID,
            // lesson and ID.
            Assert.Equal(Klice.GenerujKlic(19714000, 10, 10, false), Okna.Prvek<TextBox>(d, "txtKlic").Text);
            Potvrdit(d);
        });
        Okna.Klik(Okna.Prvek<Button>(Plocha, "cmdOdhlasit"));
    }

    [Fact]
    public void NacistPostupovyKlicRozlisiVsechnyPripady() {
        StudentZeSkoly zak = (StudentZeSkoly)Klient.Stanice.AktualniUzivatele.VytvoritNovehoUzivatele(Uzivatele.eTypNovehoUzivatele.StudentZeSkoly);
        zak.SkolniUID = 19714000;
        // The current exercise is 5, so keys are judged against it.
        zak.NastavitCviceni(new OznaceniCviceni(5));
        PStudentZeSkoly p = (PStudentZeSkoly)PUzivatele.UzivatelPodleTypu(zak);

        Assert.Equal(ePostupovyKlic.spatny, p.NacistPostupovyKlic("nesmysl"));
        // Another school UID is rejected.
        Assert.Equal(ePostupovyKlic.spatny, p.NacistPostupovyKlic(Klice.GenerujKlic(19723857, 10, 10, true)));
        // A lesson and ID that do not match are rejected.
        Assert.Equal(ePostupovyKlic.spatny, p.NacistPostupovyKlic(Klice.GenerujKlic(19714000, 10, 11, true)));
        // A home key is reported separately, as zDomu.
        Assert.Equal(ePostupovyKlic.zDomu, p.NacistPostupovyKlic(Klice.GenerujKlic(19714000, 10, 10, false)));
        // A lower exercise (3) gives mensiNez, and the same exercise (5) gives stejny. Neither one
        // changes the progress.
        Assert.Equal(ePostupovyKlic.mensiNez, p.NacistPostupovyKlic(Klice.GenerujKlic(19714000, 3, 3, true)));
        Assert.Equal(ePostupovyKlic.stejny, p.NacistPostupovyKlic(Klice.GenerujKlic(19714000, 5, 5, true)));
        Assert.Equal(new OznaceniCviceni(5), zak.Cviceni);

        // Only a higher exercise is accepted. It moves the pupil to 6.
        Assert.Equal(ePostupovyKlic.OK, p.NacistPostupovyKlic(Klice.GenerujKlic(19714000, 6, 6, true)));
        Assert.Equal(new OznaceniCviceni(6), zak.Cviceni);
        // The transfer is logged as the last history record, with 5 as the starting point.
        ZaznPrenosPostupu prenos = (ZaznPrenosPostupu)zak.Historie.NacistHistoriiUzivatele().Last();
        Assert.Equal(new OznaceniCviceni(5), prenos.PostupZ);
    }

    [Fact]
    public void KlicZTreninkuNesePosledniCviceniMimoTrenink() {
        StudentZeSkoly zak = (StudentZeSkoly)Klient.Stanice.AktualniUzivatele.VytvoritNovehoUzivatele(Uzivatele.eTypNovehoUzivatele.StudentZeSkoly);
        zak.SkolniUID = 19714000;
        zak.NastavitCviceni(new OznaceniCviceni(OznaceniCviceni.PrvniCisloTreninkoveLekce));
        PStudentZeSkoly p = (PStudentZeSkoly)PUzivatele.UzivatelPodleTypu(zak);
        uint uid = 0, id = 0;
        int lekce = 0;
        bool zeSkoly = true;

        // With no history, the key from the training start carries lesson 46 and ID 46 and is a
        // home key.
        Assert.True(Klice.OveritKlic(p.VygenerovatPostupovyKlic(), ref uid, ref lekce, ref id, ref zeSkoly));
        Assert.Equal(new object[] { 19714000u, 46, 46u, false }, new object[] { uid, lekce, id, zeSkoly });

        // Adds exercise records for lessons 12 and then 800.
        foreach (int l in new[] { 12, 800 })
            zak.Historie.PridatZaznam(new ZaznCviceni((uint)l, new OznaceniCviceni(l), "", "", "", System.TimeSpan.Zero, 0, 0, 0, 0, false, false));
        Klice.OveritKlic(p.VygenerovatPostupovyKlic(), ref uid, ref lekce, ref id, ref zeSkoly);
        // The key carries 12. The later record for lesson 800 is passed over.
        Assert.Equal(12, lekce);
    }
}
