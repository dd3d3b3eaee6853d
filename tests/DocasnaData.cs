using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using SYDARIX.MountBlue.Classes.Klient;
using SYDARIX.MountBlue.Classes.Uzivatele;
using SYDARIX.MountBlue.Classes.Uzivatele.Historie;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;
using Xunit;

// Nova prazdna slozka dat pro jeden test: nastavi SlozkaData, vypne historii a udalost Chyba sbira jen sem
// (odpoji jine odberatele, napr. okno MsgBoxMB z Program.Spustit). Dispose vrati puvodni stav, slozku smaze
// a selze, zbyla-li neocekavana chyba.
sealed class DocasnaData : IDisposable {
    public readonly string Cesta = Path.Combine(Path.GetTempPath(), "mbtest-" + Guid.NewGuid().ToString("N"));
    public readonly List<string> Chyby = new List<string>();
    readonly string puvodni = SlozkaData.CestaData;
    readonly bool historie = Stanice.ZapisovatDoHistorie;
    static readonly FieldInfo udalost = typeof(Uzivatele).GetField("Chyba", BindingFlags.Static | BindingFlags.NonPublic);
    readonly object odberatele = udalost.GetValue(null);

    public DocasnaData() {
        SlozkaData.NastavitCestu(Cesta);
        Stanice.ZapisovatDoHistorie = false;
        udalost.SetValue(null, null);
        Uzivatele.Chyba += Zaznamenat;
    }

    void Zaznamenat(string text, string zahlavi) { Chyby.Add(zahlavi + ": " + text); }

    // prave jedna ocekavana chyba (zahlavi: text); vezme se ze seznamu
    public string Chyba() {
        string c = Assert.Single(Chyby);
        Chyby.Clear();
        return c;
    }

    public Uzivatele Nacist() {
        Uzivatele.Inicializovat();
        return Uzivatele.AktualniUzivatele;
    }

    public void Dispose() {
        udalost.SetValue(null, odberatele);
        Stanice.ZapisovatDoHistorie = historie;
        if (puvodni != null && Directory.Exists(puvodni))
            SlozkaData.NastavitCestu(puvodni);
        Directory.Delete(Cesta, true);
        Assert.Empty(Chyby);
    }

    // verejne vlastnosti uzivatele nebo zaznamu historie v jednom textu (k porovnani po nacteni)
    public static string Popis(object o) {
        return o.GetType().Name + string.Concat(o.GetType().GetProperties()
            .Where(p => p.GetIndexParameters().Length == 0).Select(p => " " + p.Name + "=" + Hodnota(p, o)));
    }

    static string Hodnota(PropertyInfo p, object o) {
        object v;
        try { v = p.GetValue(o); } catch { return "!"; }
        if (v is DateTime) return ((DateTime)v).ToString("s");
        if (v is float) return ((float)v).ToString("0.00", CultureInfo.InvariantCulture);
        if (v is TimeSpan) return ((int)((TimeSpan)v).TotalSeconds).ToString();
        if (v is Color) return ((Color)v).ToArgb().ToString();
        if (v is Zaznam) return Popis(v);
        if (v is IEnumerable<ZaznKlasifCvic>) return "[" + string.Join(";", ((IEnumerable<ZaznKlasifCvic>)v).Select(Popis)) + "]";
        return v == null ? "null" : v.ToString();
    }
}
