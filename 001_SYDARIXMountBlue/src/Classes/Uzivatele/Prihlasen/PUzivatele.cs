/*
 * Static session state for the home version: the logged-in user, two settings saved at each
 * change, and the steps to add, log in and log out students. Adding creates the account in the
 * station's user list and removes it again if the dialog is cancelled. Login goes through the
 * station, remembers the user name, wraps the account by its type and then shows the logged-in
 * screen.
 */
using SYDARIX.MountBlue.Classes.Plocha;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;
using SYDARIX.MountBlue.Properties;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Prihlasen
{
    /// <summary>
    /// Žáci domácí verze: přidání, přihlášení a odhlášení, nastavení přihlašovací plochy.
    /// </summary>
    internal static class PUzivatele
    {
        /// <summary>
        /// Přihlášený žák, nebo null.
        /// </summary>
        internal static PUzivatel Prihlaseny { get; private set; }

        internal static bool SkrytDokonceneVystupy
        {
            get { return Settings.Default.SkrytDokonceneVystupy; }
            // Each assignment writes the settings file at once.
            set
            {
                Settings.Default.SkrytDokonceneVystupy = value;
                Settings.Default.Save();
            }
        }

        internal static string UzivJmenoPosledniho
        {
            get { return Settings.Default.UzivJmenoPosledniho; }
            set
            {
                Settings.Default.UzivJmenoPosledniho = value;
                Settings.Default.Save();
            }
        }

        /// <summary>
        /// Nový žák s avatarem avatarCislo; uid je jeho ID, 0 když přidán nebyl.
        /// </summary>
        internal static bool PridatStudenta(out uint uid, int avatarCislo)
        {
            return Pridat(Uzivatele.eTypNovehoUzivatele.StudentDomaci, avatarCislo, out uid);
        }

        internal static bool PridatStudentaZeSkoly(out uint uid)
        {
            return Pridat(Uzivatele.eTypNovehoUzivatele.StudentZeSkoly, 0, out uid);
        }

        // nový účet se uloží po OK v dialogu, po Storno se zahodí
        private static bool Pridat(Uzivatele.eTypNovehoUzivatele typ, int avatarCislo, out uint uid)
        {
            Uzivatele uzivatele = Klient.Klient.Stanice.AktualniUzivatele;
            Uzivatel.Uzivatel u = uzivatele.VytvoritNovehoUzivatele(typ);
            u.AvatarCislo = avatarCislo;
            uid = u.UID;
            // The wrapper only picks the dialog flags; the dialog edits u itself.
            if (UzivatelPodleTypu(u).ZobrazitNovehoUzivatele())
                return true;

            // uid is reset, so on a cancel the caller gets 0 rather than the ID of the removed
            // account.
            uzivatele.OdebratUzivatele(u.UID);
            uid = 0;
            return false;
        }

        internal static PUzivatel UzivatelPodleTypu(Uzivatel.Uzivatel u)
        {
            // Every other account is cast to StudentDomaci, and any other type throws
            // InvalidCastException.
            if (u is StudentZeSkoly)
                return new PStudentZeSkoly((StudentZeSkoly)u);
            return new PStudentDomaci((StudentDomaci)u);
        }

        internal static void PrihlasitUzivatele(string uzivJmeno)
        {
            Klient.Klient.Stanice.PrihlasitUzivatele(uzivJmeno);
            UzivJmenoPosledniho = uzivJmeno;
            // Prihlaseny is set before the screen switch because the Prihlasen screen reads the
            // student's name from it.
            Prihlaseny = UzivatelPodleTypu(Klient.Klient.Stanice.PrihlasenyUzivatel);
            Prihlaseny.InicializovatUzivatele();
            HlavniOkno.Aktualni.ZobrazitPlochu(new Plocha.Prihlasen());
        }

        internal static void OdhlasitUzivatele()
        {
            // Cleared before Odhlasit runs, so the logout hooks already see no one logged in.
            // Calling this with nobody logged in throws.
            PUzivatel odhlasovany = Prihlaseny;
            Prihlaseny = null;
            odhlasovany.Odhlasit();
        }
    }
}
