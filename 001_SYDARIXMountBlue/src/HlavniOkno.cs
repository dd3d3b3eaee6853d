/*
 * Main window that shows one screen at a time, starting with the home login screen; ZobrazitPlochu
 * hides the old screen before showing the new one. Aktualni points to the last window constructed,
 * and closing the window logs out any logged-in student.
 */
using System.Drawing;
using System.Windows.Forms;
using SYDARIX.MountBlue.Classes.Plocha;
using SYDARIX.MountBlue.Classes.Uzivatele.Prihlasen;
using SYDARIX.MountBlue.Resources;

namespace SYDARIX.MountBlue
{
    /// <summary>
    /// Hlavní okno programu; ukazuje vždy jednu plochu.
    /// </summary>
    internal class HlavniOkno : Form
    {
        private _Plocha plocha;

        internal static HlavniOkno Aktualni { get; private set; }

        public HlavniOkno()
        {
            Aktualni = this;
            Text = Texty.HlavniOkno_Title;
            BackColor = Color.White;
            ClientSize = new Size(870, 800);
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            ZobrazitPlochu(new PrihlasitDomaci());
        }

        internal void ZobrazitPlochu(_Plocha novaPlocha)
        {
            // Skipped on the first call from the constructor, when no screen exists yet.
            if (plocha != null)
                plocha.Skryt();
            plocha = novaPlocha;
            // plocha bez pevne vysky dovoli menit vysku okna
            FormBorderStyle = plocha.FixniVyska() ? FormBorderStyle.FixedSingle : FormBorderStyle.Sizable;
            plocha.Zobrazit(this);
        }

        // zavreni okna odhlasi prihlaseneho zaka
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // OdhlasitUzivatele needs someone logged in, hence the check.
            if (PUzivatele.Prihlaseny != null)
                PUzivatele.OdhlasitUzivatele();
            base.OnFormClosing(e);
        }
    }
}
