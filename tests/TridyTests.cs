/*
 * Tests for class records: creating, saving, reloading and removing classes, checking for
 * duplicate names, linking a class to its teacher and students, and naming grade levels. Each test
 * gets a fresh DocasnaData folder, because xUnit builds a new instance per fact and calls Dispose
 * afterwards. InicializovatTridy is called again after each change to force a reload from disk, so
 * the assertions that follow prove what was persisted rather than what is held in memory.
 */
using System;
using System.IO;
using System.Linq;
using SYDARIX.MountBlue.Classes.Uzivatele;
using SYDARIX.MountBlue.Classes.Uzivatele.Tridy;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;
using Xunit;
using Typ = SYDARIX.MountBlue.Classes.Uzivatele.Uzivatele.eTypNovehoUzivatele;

public class TridyTests : IDisposable {
    readonly DocasnaData d = new DocasnaData();
    public void Dispose() { d.Dispose(); }

    [Fact]
    public void TridySeUloziNactouAOdeberou() {
        Tridy.InicializovatTridy();
        Trida a = Tridy.AktualniTridy.PridatNovouTridu(), b = Tridy.AktualniTridy.PridatNovouTridu();
        // New IDs are four-digit numbers and differ between classes.
        Assert.InRange(a.TridaID, 1000, 9999);
        Assert.NotEqual(a.TridaID, b.TridaID);
        // A new class has grade 1 and an empty label, hence the trailing space.
        Assert.Equal("1. ročník ", a.ToString());
        a.RocnikID = 11;
        a.Oznaceni = "A";
        a.UcitelUID = 19714000;
        b.RocnikID = 5;
        b.Oznaceni = "B";
        Tridy.AktualniTridy.Ulozit();
        Assert.True(File.Exists(Path.Combine(d.Cesta, "uzivatele", "tridy.mbt")));
        Tridy.InicializovatTridy();
        // After the reload, b with grade 5 sorts before a with ID 11, which prints as "prima"; b
        // keeps the default teacher UID 0.
        Assert.Equal($"{b.TridaID} 5. ročník B 0|{a.TridaID} prima A 19714000",
            string.Join("|", Tridy.AktualniTridy.SerazenySeznamTrid().Select(t => $"{t.TridaID} {t} {t.UcitelUID}")));
        // No Ulozit follows, so the reload below shows that removal persists by itself.
        Tridy.AktualniTridy.OdebratTridu(a.TridaID);
        Tridy.InicializovatTridy();
        Assert.Equal(b.TridaID, Assert.Single(Tridy.AktualniTridy).TridaID);
        Assert.Null(Tridy.AktualniTridy[a.TridaID]);
    }

    [Fact]
    public void OznaceniTridyJeJedinecneVRocnikuBezOhleduNaVelikost() {
        Tridy.InicializovatTridy();
        Trida a = Tridy.AktualniTridy.PridatNovouTridu();
        a.RocnikID = 5;
        a.Oznaceni = "a";
        // The label matches regardless of letter case within the same grade; the third argument is
        // an ID that is skipped, so a class never clashes with itself.
        Assert.True(Tridy.AktualniTridy.ExistujeTrida(5, "A", 0));
        Assert.False(Tridy.AktualniTridy.ExistujeTrida(6, "A", 0));
        Assert.False(Tridy.AktualniTridy.ExistujeTrida(5, "B", 0));
        Assert.False(Tridy.AktualniTridy.ExistujeTrida(5, "A", a.TridaID));
    }

    [Fact]
    public void TridaZnaSveZakyAUcitele() {
        var uu = d.Nacist();
        Tridy.InicializovatTridy();
        Trida t = Tridy.AktualniTridy.PridatNovouTridu();
        Assert.Equal("učitel nezadán", t.UcitelTridyToString());
        Uzivatel domaci = uu.VytvoritNovehoUzivatele(Typ.StudentDomaci);
        t.UcitelUID = domaci.UID;
        // A UID that belongs to a non-teacher account is treated the same as no teacher.
        Assert.Equal("učitel nezadán", t.UcitelTridyToString());
        Uzivatel ucitel = uu.VytvoritNovehoUzivatele(Typ.Ucitel);
        ucitel.TitulyPred = "Mgr.";
        ucitel.Jmeno = "Jana";
        ucitel.Prijmeni = "Malá";
        ucitel.TitulyZa = "Ph.D.";
        t.UcitelUID = ucitel.UID;
        Assert.Equal("Mgr. Jana Malá, Ph.D.", t.UcitelTridyToString());
        foreach (string prijmeni in new[] { "Zíka", "Beneš", "Cizí" }) {
            var s = (StudentSkolni)uu.VytvoritNovehoUzivatele(Typ.StudentSkolni);
            s.Prijmeni = prijmeni;
            // "Cizí" goes to a different class ID, so it must be left out of the list.
            s.TridaID = prijmeni == "Cizí" ? t.TridaID + 1 : t.TridaID;
        }
        // Only students of this class are listed, ordered by surname rather than by creation
        // order.
        Assert.Equal("Beneš,Zíka", string.Join(",", t.StudentiTridy().Select(s => s.Prijmeni)));
    }

    [Fact]
    public void RocnikPodleID() {
        // IDs 1–9 map to numbered grades and 11–18 map to named grades, while 0, 10 and 19 fall
        // outside both and map to the unknown text.
        Assert.Equal("1. ročník|9. ročník|prima|sekunda|tercie|kvarta|kvinta|sexta|septima|oktáva|neznámý ročník|neznámý ročník|neznámý ročník",
            string.Join("|", new[] { 1, 9, 11, 12, 13, 14, 15, 16, 17, 18, 0, 10, 19 }.Select(Rocniky.RocnikPodleID)));
    }
}
