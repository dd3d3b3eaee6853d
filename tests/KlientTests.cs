/*
 * These tests check the Stanice login registry, the daily log file and stored network settings.
 * KlientTests uses DocasnaData temporary storage. It checks login and logout by user name across
 * two stations, how they affect per-user state and history, and that the shared login registry
 * stays consistent when four threads log in and out at once. NastaveniSiteTests works on the real
 * common-data net.xml. Its constructor backs the file up and removes it, and Dispose restores it
 * or removes anything the test created. It checks save, load, rejection of a damaged file, and the
 * settings dialog.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SYDARIX.MountBlue.Classes.Klient;
using SYDARIX.MountBlue.Classes.Log;
using SYDARIX.MountBlue.Classes.Uzivatele.Historie;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;
using SYDARIX.MountBlue.ResourcesU;
using Xunit;
using Typ = SYDARIX.MountBlue.Classes.Uzivatele.Uzivatele.eTypNovehoUzivatele;

public class KlientTests : IDisposable {
    readonly DocasnaData d = new DocasnaData();
    public void Dispose() { d.Dispose(); }

    [Fact]
    public void PrihlaseniAOdhlaseniNaStanici() {
        Stanice.ZapisovatDoHistorie = true;
        // Loads the user list from the temporary data folder.
        var uu = d.Nacist();
        var zak = (StudentSkolni)uu.VytvoritNovehoUzivatele(Typ.StudentSkolni);
        var ucitel = (Ucitel)uu.VytvoritNovehoUzivatele(Typ.Ucitel);
        zak.UzivJmeno = "zak";
        ucitel.UzivJmeno = "ucitel";
        // Classification and avalanche 5 are switched on before login, so the assertion below
        // shows that login turns both off.
        zak.KlasifikacePovolit();
        ucitel.SpustitLavinu(5);
        Stanice st = new Stanice(), st2 = new Stanice();
        // "ZAK" finds the user named "zak", so the name lookup ignores case.
        st.PrihlasitUzivatele("ZAK");
        st2.PrihlasitUzivatele("ucitel");
        Assert.Same(zak, st.PrihlasenyUzivatel);
        // The static registry and the user's own flag must agree.
        Assert.True(Stanice.JeUzivPrihlaseny(zak.UID) && zak.JeUzivatelPrihlaseny);
        Assert.False(zak.KlasifikacePovolena || ucitel.JeSpustenaLavina(5));
        st.OdhlasitUzivatele();
        // A second logout on an already empty station must not fail or add another history record.
        st.OdhlasitUzivatele();
        Assert.Null(st.PrihlasenyUzivatel);
        Assert.False(Stanice.JeUzivPrihlaseny(zak.UID));
        // Logging out one station leaves the other station's user logged in.
        Assert.True(Stanice.JeUzivPrihlaseny(ucitel.UID));
        // The double logout still produces exactly one login record and one logout record.
        Assert.Equal(new[] { typeof(ZaznPrihlaseni), typeof(ZaznOdhlaseni) }, zak.Historie.NacistHistoriiUzivatele().Select(z => z.GetType()));
        // Logs out the teacher so no login is left over from this test.
        st2.OdhlasitUzivatele();
    }

    [Fact]
    public void SoucasnePrihlasovaniZViceStanicNicNeztrati() {
        var uu = d.Nacist();
        // Four home students with distinct user names, one for each thread.
        var zaci = Enumerable.Range(0, 4).Select(i => {
            var z = uu.VytvoritNovehoUzivatele(Typ.StudentDomaci);
            z.UzivJmeno = "zak" + i;
            return z;
        }).ToArray();
        // The first error text recorded by any thread. Once set, every loop stops.
        string chyba = null;
        var vlakna = zaci.Select(z => new System.Threading.Thread(() => {
            var st = new Stanice();
            try {
                // Each thread runs up to 20 000 login/logout pairs and checks the shared registry
                // after each step.
                for (int i = 0; i < 20000 && chyba == null; i++) {
                    st.PrihlasitUzivatele(z.UzivJmeno);
                    if (!Stanice.JeUzivPrihlaseny(z.UID)) chyba = "ztraceno prihlaseni " + i;
                    st.OdhlasitUzivatele();
                    if (Stanice.JeUzivPrihlaseny(z.UID)) chyba = "zustalo prihlaseni " + i;
                }
            } catch (Exception ex) { chyba = ex.ToString(); }
        })).ToArray();
        foreach (var v in vlakna) v.Start();
        // Waits for all threads before checking, so no error can arrive late.
        foreach (var v in vlakna) v.Join();
        Assert.Null(chyba);
    }

    [Fact]
    public void LogZapiseRadkyDoDnesnihoSouboru() {
        // The line break and the double space must become single spaces on one log line.
        Log.ZapsatDoLogu("první\r\nřádek  dva");
        Log.ZapsatDoLogu("třetí");
        // The log file is log/log-yyyy-MM-dd.txt under the temporary data folder, named after
        // today's date.
        string[] radky = File.ReadAllLines(Path.Combine(d.Cesta, "log", $"log-{DateTime.Now:yyyy-MM-dd}.txt"));
        Assert.Equal(2, radky.Length);
        // Each entry is one line, with the message after a tab.
        Assert.EndsWith("\tprvní řádek dva", radky[0]);
        Assert.EndsWith("\ttřetí", radky[1]);
    }
}

// net.xml lezi ve spolecnych datech aplikaci (pod Mono /usr/share/SYDARIX/MountBlueKlient): test ho
// zazalohuje a pak vrati, jinak smaze soubor i slozky, ktere predtim nebyly
public class NastaveniSiteTests : IDisposable {
    /// <summary>
    /// The folders are built under CommonApplicationData, matching the comment above.
    /// </summary>
    static readonly string sydarix = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SYDARIX");
    static readonly string slozka = Path.Combine(sydarix, "MountBlueKlient"), soubor = Path.Combine(slozka, "net.xml");
    /// <summary>
    /// xUnit creates a new instance for each test, so this state is captured before each test.
    /// </summary>
    readonly bool bylSydarix = Directory.Exists(sydarix), bylaSlozka = Directory.Exists(slozka);
    readonly byte[] puvodni = File.Exists(soubor) ? File.ReadAllBytes(soubor) : null;

    public NastaveniSiteTests() {
        // Each test starts with no net.xml. The original bytes are held in puvodni.
        if (puvodni != null) File.Delete(soubor);
    }

    public void Dispose() {
        // Puts the original file back, or deletes a file that the test created.
        if (puvodni != null) File.WriteAllBytes(soubor, puvodni);
        else if (File.Exists(soubor)) File.Delete(soubor);
        // A folder is removed only if it did not exist before. Directory.Delete without recursion
        // throws if something else was put in it.
        if (!bylaSlozka && Directory.Exists(slozka)) Directory.Delete(slozka);
        if (!bylSydarix && Directory.Exists(sydarix)) Directory.Delete(sydarix);
    }

    static string Nacteno() {
        var n = NastaveniSite.NacistNastaveniSite();
        // Gives null when nothing could be loaded, otherwise "server:port".
        return n == null ? null : $"{n.Server}:{n.Port}";
    }

    [Fact]
    public void UlozeneNastaveniSeNactePoskozeneJeNull() {
        Assert.Equal(soubor, NastaveniSite.CestaKsouboru);
        // No file means no settings.
        Assert.Null(Nacteno());
        NastaveniSite.UlozitNastaveni("127.0.0.3", 4000);
        Assert.Equal("127.0.0.3:4000", Nacteno());
        // A port attribute that is not a number makes the whole file count as missing.
        File.WriteAllText(soubor, "<nastaveni-site server=\"127.0.0.3\" port=\"x\"/>");
        Assert.Null(Nacteno());
    }

    [Fact]
    public void DialogOdmitneSpatnouAdresuADobrouUlozi() {
        // The saved values must show up prefilled in the dialog.
        NastaveniSite.UlozitNastaveni("127.0.0.2", 1234);
        Okna.Ocekavat<SYDARIX.MountBlue.Dialogs.NastaveniSite>(dlg => {
            Assert.Equal(Texty.NastaveniSite_Title, dlg.Text);
            // Label and Button texts must appear in the order of the form's Controls collection.
            Assert.Equal(new[] { Texty.NastaveniSite_lblServerInfo, Texty.NastaveniSite_lblServer, Texty.NastaveniSite_lblPort,
                Texty.NastaveniSite_cmdOK, Texty.NastaveniSite_cmdStorno },
                dlg.Controls.Cast<Control>().Where(c => c is Label || c is Button).Select(c => c.Text));
            Assert.Equal(1234, Okna.Prvek<NumericUpDown>(dlg, "numPort").Value);
            Okna.Prvek<TextBox>(dlg, "txtServer").Text = "abc";
            // "abc" is not an IP address. Accepting brings up the error box, then the dialog
            // again.
            Okna.Klik((Control)dlg.AcceptButton);
        });
        // The error box is matched by its title and closed.
        Okna.Ocekavat<Form>(m => { Assert.Equal(Texty.NastaveniSite_msgSpatnaIPadresa_Title, m.Text); m.Close(); });
        Okna.Ocekavat<SYDARIX.MountBlue.Dialogs.NastaveniSite>(dlg => {
            Okna.Prvek<TextBox>(dlg, "txtServer").Text = " 127.0.0.1 ";
            Okna.Prvek<NumericUpDown>(dlg, "numPort").Value = 8080;
            Okna.Klik((Control)dlg.AcceptButton);
        });
        // The dialog reports that settings were saved.
        Assert.True(NastaveniSite.ZobrazitDialogNastaveni());
        Okna.Hotovo();
        Assert.Equal("127.0.0.1:8080", Nacteno());
    }
}
