/*
 * Shows the logged-in student's full name and a logout button. The label reads
 * PUzivatele.Prihlaseny, so this screen must be created only after login has set it. Clicking
 * logout clears the login and switches the window to the home login screen.
 */
using System.Drawing;
using System.Windows.Forms;
using SYDARIX.MountBlue.Classes.Uzivatele.Prihlasen;
using SYDARIX.MountBlue.Resources;

namespace SYDARIX.MountBlue.Classes.Plocha
{
    /// <summary>
    /// Plocha přihlášeného žáka: jeho jméno a odhlášení. Lekce v této verzi kódu nejsou.
    /// </summary>
    internal class Prihlasen : _Plocha
    {
        private Label lblPrihlasen;
        private Button cmdOdhlasit;

        internal override void InicializovatPrvky(Point pntZacatek)
        {
            base.InicializovatPrvky(pntZacatek);

            lblPrihlasen = new Label();
            lblPrihlasen.Font = new Font(VychoziPismoJmeno, 16F, FontStyle.Bold);
            // With the base start point (10, 5), the label lands at (221, 205), and the button
            // sits 60 points below it.
            lblPrihlasen.Location = new Point(pntZacatek.X + 211, pntZacatek.Y + 200);
            lblPrihlasen.Size = new Size(443, 40);
            lblPrihlasen.Text = string.Format(Texty.Prihlasen_lblPrihlasen, PUzivatele.Prihlaseny.Uzivatel.CeleJmeno);

            cmdOdhlasit = new Button();
            cmdOdhlasit.Location = new Point(pntZacatek.X + 211, pntZacatek.Y + 260);
            cmdOdhlasit.Name = "cmdOdhlasit";
            cmdOdhlasit.Size = new Size(120, 30);
            cmdOdhlasit.Text = Texty.Prihlasen_cmdOdhlasit;
            cmdOdhlasit.Click += delegate
            {
                // Logout comes first, so the login screen starts with no student set.
                PUzivatele.OdhlasitUzivatele();
                HlavniOkno.ZobrazitPlochu(new PrihlasitDomaci());
            };
        }

        protected override void ZpracovatPrvky(ZpracovatPrvkyDelegate deleg)
        {
            base.ZpracovatPrvky(deleg);
            deleg(lblPrihlasen);
            deleg(cmdOdhlasit);
        }
    }
}
