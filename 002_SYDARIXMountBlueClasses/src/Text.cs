/*
 * Small text helpers used across the program. They replace the legacy non-breaking-space marker,
 * choose gendered wording, validate user names and e-mail shapes, and strip Czech and other
 * diacritics. They also turn a date into a relative label such as today, yesterday or a weekday
 * name, using localized resource strings.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

using System.Windows.Forms;

using SYDARIX.MountBlue.ResourcesU;

namespace SYDARIX.MountBlue.Classes {
    public static class Text {
        /// <summary>
        /// Character code 160 is the Unicode non-breaking space that replaces the tilde marker.
        /// </summary>
        private static readonly char NBSPnew = Convert.ToChar(160);
        private const char NBSPold = '~'; // kvuli starym datum staruje puvodni kóddování

        public static string TextNBSP(this string text) {
            return text.Replace(NBSPold, NBSPnew);
        }

        public static string TextMuzZena(Uzivatele.Uzivatel.Uzivatel.ePohlavi pohlavi, string sMuz, string sZena) {
            switch (pohlavi) {
                case Uzivatele.Uzivatel.Uzivatel.ePohlavi.muz:
                    return sMuz;
                case Uzivatele.Uzivatel.Uzivatel.ePohlavi.zena:
                    return sZena;
                default:
                    // Any value other than muz, including undefined ones, falls back to the female
                    // wording.
                    return sZena;
            }
        }

        public static bool JeUzivJmenoKorektni(string uzivJmeno) {
            // Accepts one or more lowercase ASCII letters, digits, dots, underscores or hyphens;
            // an empty string or any uppercase letter fails.
            Regex r = new Regex(@"^[a-z0-9._\-]+$");
            return r.Match(uzivJmeno).Success;
        }

        public static string TextBezDiakritiky(string text) {
            StringBuilder b = new StringBuilder();

            // originály jsou velkými malými písmeny kvuli toUpper()
            string originaly = "ěščřžýáíéúůňťďóľëüïöäÿ" + ("ěščřžýáíéúůňťďóľëüïöäÿ").ToUpper();
            // Both strings must stay the same length, since character i of originaly is replaced
            // by character i of nahrazky; for example, "Čeř" becomes "Cer".
            string nahrazky = "escrzyaieuuntdoleuioay" + ("escrzyaieuuntdoleuioay").ToUpper();

            b.Append(text);

            for (int i = 0; i < originaly.Length; i++) {
                b.Replace(originaly[i], nahrazky[i]);
            }

            return b.ToString();
        }

        public static bool JeTextEmail(string text) {
            // The part before @ must start with a letter and end with a letter or digit. The host
            // must start and end with a letter or digit. After the required dot, the last part
            // must be at least two characters of letters and inner dots, ending in a letter.
            Regex r = new Regex(@"^[a-zA-Z][\w\.-]*[a-zA-Z0-9]@[a-zA-Z0-9][\w\.-]*[a-zA-Z0-9]\.[a-zA-Z][a-zA-Z\.]*[a-zA-Z]$");
            return r.Match(text).Success;
        }

        public static string DatumToString(DateTime datum, bool zobrazitCas, DateTime dnesniDatum) {
            string sDatum;

            if (datum.Date == dnesniDatum.Date) {
                sDatum = Texty.Datum_dnes;
            } else if (datum.Date < dnesniDatum.Date) {
                TimeSpan td = dnesniDatum.Date.Subtract(datum.Date);
                // Both values are midnight dates, so the difference is a whole number of days. A
                // difference of 1 gives yesterday and 2 to 6 give the weekday name; for example,
                // if today is Wednesday, a date five days back gives Friday.
                if (td.TotalDays == 1) { // vcera
                    sDatum = Texty.Datum_vcera;
                } else if (td.TotalDays < 7) { // jednotlivy denne
                    switch (datum.Date.DayOfWeek) {
                        case DayOfWeek.Monday:
                            sDatum = Texty.Datum_pondeli;
                            break;
                        case DayOfWeek.Tuesday:
                            sDatum = Texty.Datum_utery;
                            break;
                        case DayOfWeek.Wednesday:
                            sDatum = Texty.Datum_streda;
                            break;
                        case DayOfWeek.Thursday:
                            sDatum = Texty.Datum_ctvrtek;
                            break;
                        case DayOfWeek.Friday:
                            sDatum = Texty.Datum_patek;
                            break;
                        case DayOfWeek.Saturday:
                            sDatum = Texty.Datum_sobota;
                            break;
                        case DayOfWeek.Sunday:
                            sDatum = Texty.Datum_nedele;
                            break;
                        default:
                            sDatum = datum.ToString(Texty.Datum_jine);
                            break;
                    }
                } else {
                    // v tomto roce
                    if (datum.Year == dnesniDatum.Year) {
                        sDatum = datum.ToString(Texty.Datum_letos);
                    } else {
                        sDatum = datum.ToString(Texty.Datum_jine);
                    }
                }
            } else {
                // Dates after today also use the general format.
                sDatum = datum.ToString(Texty.Datum_jine);
            }

            if (zobrazitCas) {
                sDatum += ' ' + datum.ToString(Texty.Datum_cas);
            }
            return sDatum;
        }
    }
}
