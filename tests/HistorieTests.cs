/*
 * These tests write user history records to a file and read them back. Each test runs on fresh
 * temporary data from DocasnaData, which is disposed afterwards. They check that every record type
 * survives a round trip and that nothing is written while Stanice.ZapisovatDoHistorie is off. They
 * also check that unknown record types are skipped and that a damaged file loads as empty.
 */
using System;
using System.IO;
using System.Linq;
using SYDARIX.MountBlue.Classes.Cviceni;
using SYDARIX.MountBlue.Classes.Klient;
using SYDARIX.MountBlue.Classes.Uzivatele;
using SYDARIX.MountBlue.Classes.Uzivatele.Historie;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;
using Xunit;

public class HistorieTests : IDisposable {
    readonly DocasnaData d = new DocasnaData();
    public void Dispose() { d.Dispose(); }

    [Fact]
    public void OsmTypuZaznamuSeZapiseANacte() {
        // History writing is a static switch on Stanice. It must be on for PridatZaznam to write
        // anything.
        Stanice.ZapisovatDoHistorie = true;
        var u = new StudentDomaci(UID.GenerujUID());
        var oz = new OznaceniCviceni(3, 'a', 2);
        // One record of each of the eight types. The text "<&>" contains XML-special characters
        // that must survive the round trip.
        Zaznam[] zaznamy = {
            new ZaznCviceni(11, oz, "popis", "zadání", "opis", TimeSpan.FromSeconds(95.7), 4, 3.14159f, 250, 230, true, true),
            new ZaznJiny("zpráva <&>"),
            new ZaznKlasifCvic(12, oz, "p", "z", "o", TimeSpan.FromSeconds(60), 1, 0.5f, 200, ZaznCviceni.CisteUhozyNA, 2, true),
            new ZaznKlavesa(65, 3, true),
            new ZaznOdhlaseni(),
            new ZaznPrenosPostupu(oz, new OznaceniCviceni(4), "KLIC-1"),
            new ZaznPrihlaseni(),
            new ZaznVystupDokoncen() };
        foreach (Zaznam z in zaznamy)
            u.Historie.PridatZaznam(z);
        // Records are compared through DocasnaData.Popis, in the order they were added.
        Assert.Equal(zaznamy.Select(DocasnaData.Popis), u.Historie.NacistHistoriiUzivatele().Select(DocasnaData.Popis));
        // Writing history creates the XML history file as well.
        Assert.True(File.Exists(u.SouborHistorieXml));
    }

    [Fact]
    public void VypnutaHistorieNicNezapiseANeznamyZaznamSePreskoci() {
        var u = new StudentDomaci(UID.GenerujUID());
        // History writing has not been switched on in this test, so this record is not written and
        // no history file appears.
        u.Historie.PridatZaznam(new ZaznJiny("ztratí se"));
        Assert.False(File.Exists(u.SouborHistorie));
        Stanice.ZapisovatDoHistorie = true;
        u.Historie.PridatZaznam(new ZaznJiny("první"));
        // A record of an unknown type is appended between two known ones. Loading skips it.
        File.AppendAllText(u.SouborHistorie, "<zaznam typ=\"zazn-budouci\" datum=\"2020-01-01T00:00:00\"><x/></zaznam>");
        u.Historie.PridatZaznam(new ZaznJiny("druhá"));
        Assert.Equal(new[] { "první", "druhá" }, u.Historie.NacistHistoriiUzivatele().Cast<ZaznJiny>().Select(z => z.Zprava));
        // A companion file with a "z" suffix exists once history has been written.
        Assert.True(File.Exists(u.SouborHistorie + "z"));
        // poskozeny soubor: prazdna historie a hlaseni chyby
        File.AppendAllText(u.SouborHistorie, "<zaznam");
        // A truncated element makes the whole history load as empty.
        Assert.Empty(u.Historie.NacistHistoriiUzivatele());
        d.Chyba();
    }
}
