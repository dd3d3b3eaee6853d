/*
 * Unit tests pin the text helpers, the per-user data folder, the text font and the ordering, XML
 * storage and predicates of OznaceniCviceni. Each fact calls the code directly with fixed inputs
 * and checks exact strings or values. The only test that touches the disk records which folders
 * existed beforehand and deletes only what it created.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml;
using SYDARIX.MountBlue.Classes;
using SYDARIX.MountBlue.Classes.Cviceni;
using SYDARIX.MountBlue.Classes.Grafika;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;
using Xunit;

public class TextTests {
    [Fact]
    public void DatumJeDnesVceraDenNeboDatum() {
        // A fixed reference date is passed as the last argument, so the results do not depend on
        // the clock.
        DateTime dnes = new DateTime(2026, 12, 14, 10, 0, 0);
        Assert.Equal("dnes", Text.DatumToString(dnes, false, dnes));
        Assert.Equal("včera", Text.DatumToString(dnes.AddDays(-1), false, dnes));
        // Five days back is still shown as a weekday name, while the next line shows that passing
        // true as the second argument adds a time.
        Assert.Equal("středa", Text.DatumToString(dnes.AddDays(-5), false, dnes));
        Assert.Equal("1. 2. 2020 08:05", Text.DatumToString(new DateTime(2020, 2, 1, 8, 5, 0), true, dnes));
        // A day after the reference gets the full date with the year, even within the same year.
        Assert.Equal("15. 12. 2026", Text.DatumToString(dnes.AddDays(1), false, dnes));
        // The reference is built in the clock's current year, so this case holds whichever year
        // the test runs in.
        DateTime silvestr = new DateTime(DateTime.Now.Year, 12, 31);
        // Jan 2 seen from Dec 31 is neither recent nor in the future, and it is shown as day and
        // month only.
        Assert.Equal("2. 1.", Text.DatumToString(new DateTime(silvestr.Year, 1, 2), false, silvestr));
    }

    [Fact]
    public void NbspATvarPodlePohlavi() {
        // Every '~' becomes a no-break space, including one at the end.
        Assert.Equal("a\u00A0b\u00A0", "a~b~".TextNBSP());
        Assert.Equal("byl", Text.TextMuzZena(Uzivatel.ePohlavi.muz, "byl", "byla"));
        Assert.Equal("byla", Text.TextMuzZena(Uzivatel.ePohlavi.zena, "byl", "byla"));
        // An undefined enum value falls to the second form, like zena.
        Assert.Equal("byla", Text.TextMuzZena((Uzivatel.ePohlavi)7, "byl", "byla"));
    }

    [Fact]
    public void UzivatelskeJmenoAEmail() {
        Assert.True(Text.JeUzivJmenoKorektni("jan.novak_2-b"));
        // Rejected, in order: an uppercase letter, a space, empty input, a letter with a
        // diacritic, and '@'.
        foreach (string spatne in new[] { "Jan", "jan novak", "", "žák", "jan@x" })
            Assert.False(Text.JeUzivJmenoKorektni(spatne));
        Assert.True(Text.JeTextEmail("jan.novak@skola-1.example.cz"));
        // Rejected: a domain without a dot, a space, an empty local part, a doubled '@', and a
        // missing '@'.
        foreach (string spatne in new[] { "jan.novak@skola", "jan novak@skola.cz", "@skola.cz", "jan@@skola.cz", "jan.novak.skola.cz" })
            Assert.False(Text.JeTextEmail(spatne));
    }

    [Fact]
    public void TextBezDiakritiky() {
        // Lowercase and uppercase letters lose their marks, including ones from other alphabets,
        // while spaces and punctuation stay.
        Assert.Equal("Prilis zlutoucky kun UPEL dabelske ody; Lui AOY",
            Text.TextBezDiakritiky("Příliš žluťoučký kůň ÚPĚL ďábelské ódy; Ľüï ÄÖŸ"));
    }

    [Fact]
    public void DataAplikaciZalozSlozkuPrihlasenehoUzivatele() {
        // pod tests/run.sh lezi ApplicationData v docasnem XDG_CONFIG_HOME
        string sydarix = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SYDARIX");
        string cesta = Path.Combine(sydarix, "MountBlue");
        // Records what existed before the call, so cleanup removes only folders that this test
        // created.
        bool bylSydarix = Directory.Exists(sydarix), bylaSlozka = Directory.Exists(cesta);
        try {
            Assert.Equal(cesta, SlozkaApp.DataAplikaci(SlozkaApp.TypSlozky.PrihlasenyUzivatel, SlozkaApp.JmenoSlozky.MountBlueDomaci));
            Assert.True(Directory.Exists(cesta));
            // A TypSlozky value outside the enum must throw rather than return a path.
            Assert.Throws<ArgumentOutOfRangeException>(() => SlozkaApp.DataAplikaci((SlozkaApp.TypSlozky)9, SlozkaApp.JmenoSlozky.MountBlueDomaci));
        } finally {
            // The inner folder goes first because Directory.Delete without the recursive flag
            // needs an empty directory.
            if (!bylaSlozka && Directory.Exists(cesta)) Directory.Delete(cesta);
            if (!bylSydarix && Directory.Exists(sydarix)) Directory.Delete(sydarix);
        }
    }

    [Fact]
    public void PismoTextuJeCourierNew() {
        // Font is IDisposable, so the using block releases it after the checks.
        using (Font f = Pismo.PismoTextu(Pismo.eVelikostPisma.velka)) {
            Assert.Equal("Courier New", f.OriginalFontName);
            Assert.Equal(18f, f.Size);
            Assert.Equal(FontStyle.Regular, f.Style);
        }
    }

    [Fact]
    public void OznaceniCviceniRadiHlavniVetevPrvniAUkladaSeDoXml() {
        // The constructors show the defaults: (2) prints as 002-*-1, and the parameterless one
        // equals 001-*-1.
        var sez = new List<OznaceniCviceni> { new OznaceniCviceni(2), new OznaceniCviceni(1, 'b', 1),
            new OznaceniCviceni(1, '*', 3), new OznaceniCviceni(1, 'a', 2), new OznaceniCviceni() };
        sez.Sort();
        // The lesson number is zero-padded to three digits, and '*' sorts before letters within
        // the same lesson, so the main branch comes first.
        Assert.Equal("001-*-1 001-*-3 001-a-2 001-b-1 002-*-1", string.Join(" ", sez));
        // The < and > operators must agree with the order that Sort produced.
        Assert.True(sez[1] < sez[2] && sez[4] > sez[3]);
        var sw = new StringWriter();
        using (var w = new XmlTextWriter(sw)) {
            w.WriteStartElement("r");
            // Writes under the element name "cv", and the constructor reads it back from the
            // parent element with the same name; the equality check on the next lines relies on
            // value equality.
            new OznaceniCviceni(803, 'x', 12).UlozitXML(w, "cv");
            w.WriteEndElement();
        }
        var doc = new XmlDocument();
        doc.LoadXml(sw.ToString());
        Assert.Equal(new OznaceniCviceni(803, 'x', 12), new OznaceniCviceni(doc.DocumentElement, "cv"));
    }

    [Fact]
    public void TreninkAPrvniCviceni() {
        // 800 counts as training and 799 does not, which puts the threshold between them.
        Assert.True(new OznaceniCviceni(800).JeTrenink);
        Assert.False(new OznaceniCviceni(799, 'a', 3).JeTrenink);
        // Only the default value 001-*-1 is the first exercise, so a branch letter, a later number
        // or a later lesson all fail.
        Assert.True(new OznaceniCviceni().JePrvniCviceni);
        Assert.False(new OznaceniCviceni(1, 'a', 1).JePrvniCviceni);
        Assert.False(new OznaceniCviceni(1, '*', 2).JePrvniCviceni);
        Assert.False(new OznaceniCviceni(2).JePrvniCviceni);
    }
}
