using System;
using System.Diagnostics;
using System.Windows.Forms;
using SYDARIX.MountBlue.Classes;
using SYDARIX.MountBlue.Classes.Klient;
using SYDARIX.MountBlue.Classes.Licence;
using SYDARIX.MountBlue.Classes.Uzivatele;
using SYDARIX.MountBlue.Controls;

namespace SYDARIX.MountBlue
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // bez platne licence program konci
            if (!Licence.InicializovatLicenci())
                return;

            Application.Run(Spustit());
        }

        /// <summary>
        /// Start za kontrolou licence: složka dat, uživatelé, stanice a hlavní okno s přihlášením.
        /// </summary>
        internal static HlavniOkno Spustit()
        {
            SlozkaData.NastavitCestu(SlozkaApp.DataAplikaci(SlozkaApp.TypSlozky.PrihlasenyUzivatel, SlozkaApp.JmenoSlozky.MountBlueDomaci));
            Uzivatele.Chyba += delegate(string text, string zahlavi) { MsgBoxMB.ZobrazitMessageBox(text, zahlavi, eMsgBoxTlacitka.OK); };
            Uzivatele.Inicializovat(Uzivatele.eTypUzivatelu.domaci);
            Stanice.ZapisovatDoHistorie = true;
            Klient.Stanice = new Stanice();
            return new HlavniOkno();
        }

        /// <summary>
        /// Otevře webovou adresu v prohlížeči. Mono (od 6.6) adresu přes Process.Start(adresa)
        /// neotevře, proto ji na Unixu předá přímo xdg-open.
        /// </summary>
        internal static void OtevritAdresu(string adresa)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix)
                Process.Start("xdg-open", adresa);
            else
                Process.Start(adresa);
        }
    }
}
