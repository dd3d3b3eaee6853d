/*
 * Tests for user accounts: seeding and removal, ordering, recovery from damaged files, full save
 * and reload of every account type, passwords, avatars, rewards, grading records, school grading
 * windows, the teacher's lavina, tracking of the highest exercise, and UID rules. Each fact gets
 * its own DocasnaData folder; d.Nacist() reloads the users from it, and d.Chyba() and d.Chyby
 * expose the error messages shown during the test. Reloading after a change is how a test proves
 * that the change was written to disk.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using SYDARIX.MountBlue.Classes.Cviceni;
using SYDARIX.MountBlue.Classes.Klient;
using SYDARIX.MountBlue.Classes.Uzivatele;
using SYDARIX.MountBlue.Classes.Uzivatele.Historie;
using SYDARIX.MountBlue.Classes.Uzivatele.Tridy;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;
using SYDARIX.MountBlue.ResourcesU;
using Xunit;
using Typ = SYDARIX.MountBlue.Classes.Uzivatele.Uzivatele.eTypNovehoUzivatele;

public class UzivateleTests : IDisposable {
    readonly DocasnaData d = new DocasnaData();
    public void Dispose() { d.Dispose(); }

    /// <summary>
    /// Creates an account of the given type and casts it to T, which throws if the created class is
    /// not a T; a login is set only when one is given.
    /// </summary>
    static T Novy<T>(Uzivatele uu, Typ typ, string jmeno = null) where T : Uzivatel {
        var u = (T)uu.VytvoritNovehoUzivatele(typ);
        if (jmeno != null) u.UzivJmeno = jmeno;
        return u;
    }

    /// <summary>
    /// Builds a grading record with a fixed exercise and fixed statistics, so that only the ID, the
    /// grade and the reward flag vary between records.
    /// </summary>
    static ZaznKlasifCvic Znamka(uint id, byte znamka, bool vyuzitaOdmena = false) {
        return new ZaznKlasifCvic(id, new OznaceniCviceni(3, 'a', 2), "", "", "", TimeSpan.FromSeconds(61), 2, 1.5f, 180, 170, znamka, vyuzitaOdmena);
    }

    [Fact]
    public void DomaciVerzeZalozi4ZakyJenDoPrazdneSlozky() {
        // Seeding happens only into an empty folder: the second Inicializovat below leaves four
        // accounts and four files.
        Uzivatele.Inicializovat(Uzivatele.eTypUzivatelu.domaci);
        var zaci = Uzivatele.AktualniUzivatele.OrderBy(u => u.AvatarCislo).ToList();
        Assert.Equal("Eliška zena 0,Lenka zena 1,Michal muz 2,David muz 3",
            string.Join(",", zaci.Select(u => u.CeleJmeno + " " + u.Pohlavi + " " + u.AvatarCislo)));
        // Seeded students use their UID as login and are already saved.
        Assert.All(zaci, u => Assert.True(u is StudentDomaci && u.UzivJmeno == u.UID.ToString() && File.Exists(u.SouborUzivatele)));
        Uzivatele.Inicializovat(Uzivatele.eTypUzivatelu.domaci);
        Assert.Equal(4, Uzivatele.AktualniUzivatele.PocetUzivatelu);
        Assert.Equal(4, SlozkaData.SouboryUzivatelu().Length);
        // A second, empty temporary folder shows that administrator mode seeds a single Admin with
        // the minimum UID and login "admin".
        using (new DocasnaData()) {
            Uzivatele.Inicializovat(Uzivatele.eTypUzivatelu.administrator);
            var admin = Assert.IsType<Admin>(Assert.Single(Uzivatele.AktualniUzivatele));
            Assert.Equal($"{UID.MinimalniUID} admin", $"{admin.UID} {admin.UzivJmeno}");
        }
    }

    [Fact]
    public void OdebranyUzivatelPresuneVsechnySouboryDoSmazanych() {
        // A static switch that is turned on here, so that adding a history record produces the
        // .mbh file checked below.
        Stanice.ZapisovatDoHistorie = true;
        var uu = d.Nacist();
        var u = Novy<Student>(uu, Typ.StudentDomaci, "pepa");
        u.Ulozit();
        // The second save is what the .mbuz check below depends on.
        u.Ulozit();
        u.Historie.PridatZaznam(new ZaznJiny("x"));
        // An empty avatar file is enough for the move to be checked.
        File.WriteAllText(u.SouborAvataru, "");
        Novy<Uzivatel>(uu, Typ.Ucitel).Ulozit();
        // Removal by login ignores letter case.
        Assert.True(uu.OdebratUzivatele("PEPA"));
        Assert.Null(uu[u.UID]);
        // Each of the four files must leave the user folder and appear in the deleted-users
        // folder.
        foreach (string pripona in new[] { ".mbu", ".mbuz", ".mbh", ".jpg" }) {
            Assert.False(File.Exists(Path.Combine(d.Cesta, "uzivatele", u.UID + pripona)));
            Assert.True(File.Exists(Path.Combine(d.Cesta, "smazani_uzivatele", u.UID + pripona)));
        }
        // A reload finds only the teacher.
        Assert.Single(d.Nacist());
        // A second removal, by login or by UID, returns false and shows an error message.
        Assert.False(uu.OdebratUzivatele("pepa"));
        Assert.False(uu.OdebratUzivatele(u.UID));
        Assert.StartsWith(Texty.Uzivatele_msgboxChybaOdstraneni_Title, d.Chyba());
    }

    [Fact]
    public void SerazenySeznamJePodlePrijmeniJmenaALoginuBezAdminu() {
        var uu = d.Nacist();
        // Each entry holds surname, first name and login; login "c" becomes a teacher so that
        // teachers are mixed into the order.
        foreach (string s in new[] { "Novák Jan b", "Novák Jan a", "Adámek Zdeněk c", "Novák Adam d" }) {
            string[] p = s.Split(' ');
            var u = Novy<Uzivatel>(uu, p[2] == "c" ? Typ.Ucitel : Typ.StudentSkolni, p[2]);
            u.Prijmeni = p[0];
            u.Jmeno = p[1];
        }
        Novy<Uzivatel>(uu, Typ.Admin, "a0");
        // Order is by surname, then first name, then login: Adámek (c), Novák Adam (d), Novák Jan
        // (a), Novák Jan (b); the admin "a0" is left out.
        Assert.Equal("c,d,a,b", string.Join(",", uu.SerazenySeznamUzivatelu().Select(u => u.UzivJmeno)));
    }

    [Fact]
    public void PoskozenyUcetSeNacteZeZalohyJinakHlasiChybu() {
        var uu = d.Nacist();
        var a = Novy<Uzivatel>(uu, Typ.StudentDomaci);
        a.Jmeno = "Záloha";
        // Saved twice, so that an earlier copy holding "Záloha" remains next to the current file
        // holding "Nová".
        a.Ulozit();
        a.Jmeno = "Nová";
        a.Ulozit();
        var b = Novy<Uzivatel>(uu, Typ.Ucitel);
        b.Ulozit();
        File.WriteAllText(a.SouborUzivatele, "poškozený soubor");
        // Valid Base64 XML that still fails to load; b was saved only once, so it has no earlier
        // copy to fall back on.
        File.WriteAllText(b.SouborUzivatele, Convert.ToBase64String(Encoding.UTF8.GetBytes("<uzivatel verze=\"2.0\" typ=\"Ucitel\"/>")));
        // A file name that is not a UID is skipped without an error, as the count of two shows.
        File.WriteAllText(Path.Combine(d.Cesta, "uzivatele", "cizi.mbu"), "");
        uu = d.Nacist();
        // The corrupt main file is replaced by the earlier copy, so the older name comes back.
        Assert.Equal("Záloha", Assert.Single(uu).Jmeno);
        // The recovered account still reports an error, which together with b makes two.
        Assert.Equal(2, d.Chyby.Count);
        Assert.All(d.Chyby, c => Assert.StartsWith(Texty.Uzivatele_msgboxUzivateleNelzeNacist_Title, c));
        Assert.Contains(d.Chyby, c => c.EndsWith(b.SouborUzivatele));
        // Empties the collected errors once they have been checked.
        d.Chyby.Clear();
    }

    [Fact]
    public void NovyUcetKazdehoTypuSeUloziANacte() {
        var uu = d.Nacist();
        var puvodni = new List<Uzivatel>();
        foreach (Typ typ in Enum.GetValues(typeof(Typ))) {
            Uzivatel u = Novy<Uzivatel>(uu, typ, "u" + typ);
            // The class created matches the enum name exactly.
            Assert.Equal(typ.ToString(), u.GetType().Name);
            Assert.False(u.MaHeslo);
            u.Jmeno = "Jiří";
            u.Prijmeni = "Dvořák";
            u.TitulyPred = "Mgr.";
            u.TitulyZa = "Ph.D.";
            u.Email = "jiri@example.cz";
            u.Pohlavi = Uzivatel.ePohlavi.zena;
            u.Aktivni = false;
            u.VelikostPisma = SYDARIX.MountBlue.Classes.Grafika.Pismo.eVelikostPisma.velka;
            u.BarvaPisma = Color.FromArgb(10, 20, 30);
            u.BarvaPozadi = Color.Yellow;
            u.AvatarCislo = 7;
            u.VlastniAvatar = true;
            var s = u as Student;
            if (s != null) {
                s.NastavitCviceni(new OznaceniCviceni(3, 'a', 2));
                s.PridatMalouOdmenu();
                s.NastavitZnameKlavesy("fjdk");
                s.Klasifikace.PridatKlasifikaci(Znamka(7, 2, true));
                s.NastavitVystupDokoncen();
                s.PraveDokonceno = false;
            }
            if (u is StudentSkolni) {
                ((StudentSkolni)u).TridaID = 4321;
                ((StudentSkolni)u).DomaciVyuka = true;
            }
            if (u is StudentZeSkoly) ((StudentZeSkoly)u).SkolniUID = 19714000;
            if (u is Ucitel) ((Ucitel)u).PosledniVybranaTridaID = 1234;
            u.NastavitHeslo(Uzivatel.HashHesla("heslo"), true);
            puvodni.Add(u);
        }
        uu = d.Nacist();
        Assert.Equal(6, uu.PocetUzivatelu);
        foreach (Uzivatel u in puvodni) {
            // DocasnaData.Popis serializes every field, so the reloaded account must match the
            // original in full.
            Assert.Equal(DocasnaData.Popis(u), DocasnaData.Popis(uu[u.UID]));
            // Lookup by login ignores case and returns the same instance as lookup by UID.
            Assert.Same(uu[u.UID], uu[u.UzivJmeno.ToUpper()]);
        }
        // A created Admin gets a generated UID, never the minimum one.
        Assert.Null(uu[UID.MinimalniUID]);
        Assert.Null(uu["nikdo"]);
    }

    [Fact]
    public void HesloSeNastaviAVynuluje() {
        var u = Novy<Uzivatel>(d.Nacist(), Typ.StudentDomaci);
        Assert.False(u.MaHeslo);
        // Pins HashHesla to a fixed hex digest for a known input.
        Assert.Equal("5f933566e6a228758725650790720349", Uzivatel.HashHesla("password"));
        u.NastavitHeslo(Uzivatel.HashHesla("password"), false);
        Assert.True(u.MaHeslo);
        // NastavitHeslo saves the account on its own.
        Assert.True(File.Exists(u.SouborUzivatele));
        // The hash of an empty string counts as no password, in either letter case.
        u.NastavitHeslo(Uzivatel.HashHesla(""), false);
        Assert.False(u.MaHeslo);
        u.NastavitHeslo(Uzivatel.HashHesla("").ToUpper(), false);
        Assert.False(u.MaHeslo);
        u.NastavitHeslo("abc", false);
        // Resetting with true clears the password and forces a change, and the reload shows that
        // both persist.
        u.VynulovatHeslo(true);
        var nacteny = d.Nacist()[u.UID];
        Assert.False(nacteny.MaHeslo);
        Assert.True(nacteny.VynucenaZmenaHesla);
    }

    [Fact]
    public void AvatarJeJpeg115x115AVelkySouborSeNenacte() {
        var u = Novy<Uzivatel>(d.Nacist(), Typ.StudentDomaci);
        Assert.Null(u.AvatarImage);
        var png = new MemoryStream();
        // A 300×200 PNG goes in, so both the format and the size must change.
        using (var bmp = new Bitmap(300, 200)) bmp.Save(png, ImageFormat.Png);
        u.UlozitAvatar(png.ToArray());
        byte[] jpeg = u.AvatarImage;
        Assert.Equal(new byte[] { 0xFF, 0xD9 }, jpeg.Skip(jpeg.Length - 2)); // konci znackou EOI, bez vyplne
        using (var img = Image.FromStream(new MemoryStream(jpeg))) {
            // The result is a square JPEG of 115×115, whatever the shape of the source.
            Assert.Equal(new Size(115, 115), img.Size);
            Assert.Equal(ImageFormat.Jpeg, img.RawFormat);
        }
        // Bytes that are not an image produce an error message instead of an exception.
        u.UlozitAvatar(new byte[] { 1, 2, 3 });
        Assert.StartsWith(Texty.Uzivatel_msgAvatarNelzeUlozit_Title, d.Chyba());
        // A 75001-byte file is refused when read, so AvatarImage returns null.
        File.WriteAllBytes(u.SouborAvataru, new byte[75001]);
        Assert.Null(u.AvatarImage);
    }

    [Fact]
    public void PetMalychOdmenJeVelkaAOdebiraSeKNule() {
        var s = Novy<Student>(d.Nacist(), Typ.StudentDomaci);
        Assert.Equal("0/0 False", Popis(s));
        // Twelve small rewards become two big ones with two small left over, because five small
        // make one big.
        for (int i = 0; i < 12; i++) s.PridatMalouOdmenu();
        Assert.Equal("2/2 True", Popis(s));
        s.OdebratVelkouOdmenu();
        Assert.Equal("1/2 True", Popis(s));
        s.OdebratVelkouOdmenu();
        // The third removal, with no big reward left, also drops the two remaining small ones,
        // ending at 0/0 rather than going below zero.
        s.OdebratVelkouOdmenu();
        Assert.Equal("0/0 False", Popis(s));
        Assert.Equal("0/0 False", Popis((Student)d.Nacist()[s.UID]));
    }

    static string Popis(Student s) { return $"{s.PocetVelkychOdmen}/{s.PocetMalychOdmen} {s.MuzeVyuzitVelkeOdmeny}"; }

    [Fact]
    public void PlatiPosledniZnamkaAOpakovatJdeJenZaVelkouOdmenu() {
        var s = Novy<Student>(d.Nacist(), Typ.StudentDomaci);
        var k = s.Klasifikace;
        // Two records for ID 7, where the later grade is 2; ID 10 already has a reward flag set,
        // and ID 0 is stored as well.
        foreach (var z in new[] { Znamka(7, 3), Znamka(7, 2), Znamka(9, 1), Znamka(10, 4, true), Znamka(0, 4) })
            k.PridatKlasifikaci(z);
        // The record added last for an ID is the one that counts.
        Assert.Equal(2, k.PlatneKlasifikacniCviceni(7).Znamka);
        Assert.Null(k.PlatneKlasifikacniCviceni(8));
        Assert.True(k.JeKlasifikaceSplnena(7));
        Assert.False(k.JeKlasifikaceSplnena(8));
        // Retaking needs a big reward, and the five small rewards on the next line make exactly
        // one.
        Assert.False(k.MuzeOpakovatKlasifikaci(7));
        for (int i = 0; i < 5; i++) s.PridatMalouOdmenu();
        Assert.True(k.MuzeOpakovatKlasifikaci(7));
        // Even with a big reward, IDs 0 and 8, ID 9 (which holds a 1) and ID 10 (already flagged)
        // cannot be retaken.
        foreach (uint id in new uint[] { 0, 8, 9, 10 })
            Assert.False(k.MuzeOpakovatKlasifikaci(id));
        // All five records persist, including the superseded one.
        Assert.Equal(5, ((Student)d.Nacist()[s.UID]).Klasifikace.PocetKlasifikaci);
    }

    [Fact]
    public void SkolniKlasifikaceSePovoliJednouOhlasiAZakaze() {
        // Built directly rather than through Uzivatele, so no folder or file is involved.
        var s = new StudentSkolni(UID.GenerujUID());
        // povolena, opakovani (ID), pise; KlasifikacePravePovolena se ctenim spotrebuje
        Func<string> stav = () => $"{s.KlasifikacePovolena} {s.KlasifikaceOpakovani}{s.KlasifikaceOpakovaniID} {s.KlasifikaciPravePise}";
        Assert.Equal("False False0 False", stav());
        Assert.False(s.KlasifikacePravePovolena);
        s.KlasifikacePovolit();
        Assert.Equal("True False0 False", stav());
        // Allowing sets a deadline about twenty minutes ahead.
        Assert.InRange(s.KlasifikacePovolenaDo, DateTime.Now.AddMinutes(19), DateTime.Now.AddMinutes(20));
        Assert.True(s.KlasifikacePravePovolena);
        Assert.False(s.KlasifikacePravePovolena);
        s.KlasifikaceNastavitOpakovani(15);
        s.KlasifikaceZacalPsat();
        Assert.Equal("True True15 True", stav());
        // Starting to write arms KlasifikacePravePovolena again after it was used up.
        Assert.True(s.KlasifikacePravePovolena);
        s.KlasifikaceZakazat();
        Assert.Equal("False False0 False", stav());
        Assert.False(s.KlasifikacePravePovolena);
        var doma = new StudentDomaci(UID.GenerujUID());
        // For a StudentDomaci, disallowing has no effect and grading stays allowed.
        doma.KlasifikaceZakazat();
        Assert.True(doma.KlasifikacePovolena);
    }

    [Fact]
    public void LavinaUciteleDojdeJenKZakumJehoTridy() {
        var uu = d.Nacist();
        Tridy.InicializovatTridy();
        Trida a = Tridy.AktualniTridy.PridatNovouTridu(), b = Tridy.AktualniTridy.PridatNovouTridu();
        var ucitel = Novy<Ucitel>(uu, Typ.Ucitel);
        // Only class a is assigned to this teacher.
        a.UcitelUID = ucitel.UID;
        var sa = Novy<StudentSkolni>(uu, Typ.StudentSkolni);
        var sb = Novy<StudentSkolni>(uu, Typ.StudentSkolni);
        var bezTridy = Novy<StudentSkolni>(uu, Typ.StudentSkolni);
        sa.TridaID = a.TridaID;
        sb.TridaID = b.TridaID;
        Func<string> laviny = () => $"{sa.JeSpustenaLavina()} {sb.JeSpustenaLavina()} {bezTridy.JeSpustenaLavina()}";
        Assert.Equal("False False False", laviny());
        ucitel.SpustitLavinu(a.TridaID);
        // Only students of the started class that belong to this teacher see it, and a student
        // without a class never does.
        Assert.Equal("True False False", laviny());
        ucitel.SpustitLavinu(b.TridaID);
        // Class b has no teacher set, so starting it reaches nobody and also replaces the run on
        // class a.
        Assert.Equal("False False False", laviny());
        ucitel.SpustitLavinu(a.TridaID);
        ucitel.ZastavitLavinu();
        Assert.False(sa.JeSpustenaLavina());
    }

    [Fact]
    public void MaximalniCviceniPostupujeJenZMaxima() {
        var s = Novy<StudentSkolni>(d.Nacist(), Typ.StudentSkolni);
        // The first exercise that is set also becomes the maximum.
        s.NastavitCviceni(new OznaceniCviceni(5));
        Assert.Equal(5, s.CviceniMax.Lekce);
        // z maxima zpet na drivejsi lekci: maximum zustane
        s.NastavitCviceni(new OznaceniCviceni(4));
        Assert.Equal("004-*-1 005-*-1", $"{s.Cviceni} {s.CviceniMax}");
        // A manual move down to lesson 2, followed by a normal move to 3, still leaves the maximum
        // at 5, because 3 is not above it.
        s.NastavitCviceniRucne(new OznaceniCviceni(2));
        s.NastavitCviceni(new OznaceniCviceni(3));
        Assert.Equal("003-*-1 005-*-1", $"{s.Cviceni} {s.CviceniMax}");
        // The reload confirms that both the current exercise and the maximum persist.
        s = (StudentSkolni)d.Nacist()[s.UID];
        Assert.Equal("003-*-1 005-*-1", $"{s.Cviceni} {s.CviceniMax}");
    }

    [Fact]
    public void UIDJeNasobek9857VRozsahuAGenerujeSeVolne() {
        uint uid;
        // Valid: the minimum, the maximum, and a multiple of 9857 between them.
        foreach (uint ok in new[] { UID.MinimalniUID, 9857u * 2000, UID.MaximalniUID })
            Assert.True(UID.OveritUID(ok));
        // Invalid: a multiple below the range, a value one above a valid UID, a multiple above the
        // range, and zero.
        foreach (uint spatne in new[] { 9857u * 1014, 9857u * 2000 + 1, 9857u * 10146, 0u })
            Assert.False(UID.OveritUID(spatne));
        Assert.True(UID.OveritUID("19714000", out uid) && uid == 19714000);
        Assert.False(UID.OveritUID("abc", out uid));
        // The UID is taken from the file name, so a non-numeric name such as the class file is
        // rejected.
        Assert.True(UID.OveritJmenoSouboru("/data/uzivatele/19714000.mbu", out uid));
        Assert.False(UID.OveritJmenoSouboru("/data/uzivatele/tridy.mbt", out uid));
        // 500 generated UIDs must all be valid, none may equal the minimum, and none may repeat.
        var ids = Enumerable.Range(0, 500).Select(i => UID.GenerujUID()).ToList();
        Assert.All(ids, i => Assert.True(UID.OveritUID(i) && i != UID.MinimalniUID));
        Assert.Equal(ids.Count, ids.Distinct().Count());
    }
}
