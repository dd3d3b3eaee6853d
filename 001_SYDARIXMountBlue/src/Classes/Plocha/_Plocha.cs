/*
 * A screen draws into the main window without being a control itself. Zobrazit builds the screen's
 * controls, adds each one that ZpracovatPrvky passes to the window, and then calls ZacatekPlochy.
 * Skryt removes and disposes the same controls and then calls DeinicializovatPrvky. Overrides of
 * ZpracovatPrvky call the base first, so controls are added in class order.
 */
using System.Drawing;
using System.Windows.Forms;

namespace SYDARIX.MountBlue.Classes.Plocha
{
    /// <summary>
    /// Základ ploch hlavního okna. Plocha není Control: své prvky předává přes ZpracovatPrvky
    /// a základ je do okna vloží, ukáže a zase odebere.
    /// </summary>
    internal abstract class _Plocha
    {
        protected const string VychoziPismoJmeno = "Arial";

        protected delegate void ZpracovatPrvkyDelegate(Control prvek);

        private HlavniOkno okno;

        protected HlavniOkno HlavniOkno
        {
            get { return okno; }
        }

        internal virtual bool FixniVyska()
        {
            return true;
        }

        internal virtual void InicializovatPrvky(Point pntZacatek) { }

        internal virtual void DeinicializovatPrvky() { }

        internal virtual void ZacatekPlochy() { }

        protected virtual void ZpracovatPrvky(ZpracovatPrvkyDelegate deleg) { }

        internal void Zobrazit(HlavniOkno hlavniOkno)
        {
            // Set before InicializovatPrvky, because subclasses such as _Prihlasit read HlavniOkno
            // while placing their controls.
            okno = hlavniOkno;
            InicializovatPrvky(new Point(10, 5));
            ZpracovatPrvky(delegate(Control prvek) { okno.Controls.Add(prvek); });
            ZacatekPlochy();
        }

        internal void Skryt()
        {
            ZpracovatPrvky(delegate(Control prvek) { okno.Controls.Remove(prvek); prvek.Dispose(); });
            DeinicializovatPrvky();
        }
    }
}
