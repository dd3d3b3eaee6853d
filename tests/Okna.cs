using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Obsluha oken, která testovaný kód otevírá modálně: časovač na vlákně testu najde další
/// očekávané okno a provede s ním akci. Okno, které nikdo nečeká, se po čase zavře a test selže.
/// </summary>
static class Okna {
    const BindingFlags Vse = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    static readonly Queue<KeyValuePair<Type, Action<Form>>> fronta = new Queue<KeyValuePair<Type, Action<Form>>>();
    static Timer casovac;
    static DateTime posledni;
    static string chyba;
    static bool probiha;

    internal static void Ocekavat<T>(Action<T> akce) where T : Form {
        fronta.Enqueue(new KeyValuePair<Type, Action<Form>>(typeof(T), f => akce((T)f)));
        if (casovac == null) {
            casovac = new Timer { Interval = 50 };
            casovac.Tick += Tik;
        }
        posledni = DateTime.Now;
        casovac.Start();
    }

    /// <summary>
    /// Všechna očekávaná okna přišla a žádné jiné ne.
    /// </summary>
    internal static void Hotovo() {
        string c = chyba ?? (fronta.Count > 0 ? "nepřišlo okno " + fronta.Peek().Key.Name : null);
        fronta.Clear();
        chyba = null;
        posledni = DateTime.Now;
        Assert.True(c == null, c);
    }

    static void Tik(object sender, EventArgs e) {
        List<Form> okna = new List<Form>(OtevrenaOkna());
        okna.Reverse(); // nejnovější okno první
        foreach (Form f in okna) {
            if (fronta.Count > 0 && fronta.Peek().Key.IsInstanceOfType(f) && !probiha) {
                // akce poběží ze smyčky zpráv, aby časovač obsloužil i okna, která akce otevře
                posledni = DateTime.Now;
                Action<Form> akce = fronta.Dequeue().Value;
                probiha = true;
                f.BeginInvoke((MethodInvoker)delegate {
                    probiha = false;
                    try {
                        akce(f);
                    } catch (Exception ex) {
                        chyba = chyba ?? ex.ToString();
                        f.Close();
                    }
                });
                return;
            }
            if (f.Modal && (DateTime.Now - posledni).TotalSeconds > 10) {
                chyba = chyba ?? "nečekané okno " + f.GetType().Name + ": " + f.Text;
                f.Close();
            }
        }
    }

    static IEnumerable<Form> OtevrenaOkna() {
        foreach (Form f in Application.OpenForms)
            if (f.Visible)
                yield return f;
    }

    /// <summary>
    /// Soukromé pole formuláře nebo plochy, hledané i v předcích.
    /// </summary>
    internal static T Prvek<T>(object o, string jmeno) {
        for (Type t = o.GetType(); t != null; t = t.BaseType) {
            FieldInfo fi = t.GetField(jmeno, Vse | BindingFlags.DeclaredOnly);
            if (fi != null)
                return (T)fi.GetValue(o);
        }
        throw new ArgumentException(jmeno);
    }

    internal static object Vyvolat(object o, string metoda, params object[] parametry) {
        for (Type t = o.GetType(); t != null; t = t.BaseType) {
            MethodInfo mi = t.GetMethod(metoda, Vse | BindingFlags.DeclaredOnly);
            if (mi != null)
                return mi.Invoke(o, parametry);
        }
        throw new ArgumentException(metoda);
    }

    /// <summary>
    /// Klepnutí na tlačítko, obrázkové tlačítko nebo odkaz.
    /// </summary>
    internal static void Klik(Control c) {
        LinkLabel lnk = c as LinkLabel;
        if (lnk != null)
            Vyvolat(lnk, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(lnk.Links[0]));
        else
            Vyvolat(c, "OnClick", EventArgs.Empty);
    }

    internal static void Klavesa(Form f, Keys klavesa) {
        Vyvolat(f, "OnKeyDown", new KeyEventArgs(klavesa));
    }

    /// <summary>
    /// Text zprávy v okně MsgBoxMB.
    /// </summary>
    internal static string Zprava(Form msgBox) {
        return Prvek<Label>(msgBox, "lblText").Text;
    }
}
