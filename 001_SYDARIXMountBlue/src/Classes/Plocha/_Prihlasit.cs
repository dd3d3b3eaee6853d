/*
 * Base for login screens: adds an image OK button near the bottom of the window, with a tooltip,
 * and leaves what a click does to subclasses through cmdPrihlasit_TlacitkoStisknuto. The tooltip
 * is not a control, so it is not passed through ZpracovatPrvky; it is created in
 * InicializovatPrvky and disposed in DeinicializovatPrvky instead.
 */
using System.Drawing;
using System.Windows.Forms;
using SYDARIX.MountBlue.Controls;
using SYDARIX.MountBlue.Resources;

namespace SYDARIX.MountBlue.Classes.Plocha
{
    /// <summary>
    /// Základ přihlašovacích ploch: tlačítko Přihlásit a bublinová nápověda.
    /// </summary>
    internal abstract class _Prihlasit : _Plocha
    {
        protected ObrazkoveTlacitko cmdPrihlasit;
        protected ToolTip ttt;

        internal override void InicializovatPrvky(Point pntZacatek)
        {
            base.InicializovatPrvky(pntZacatek);

            ttt = new ToolTip();
            cmdPrihlasit = new ObrazkoveTlacitko();
            cmdPrihlasit.Anchor = AnchorStyles.Bottom;
            cmdPrihlasit.BackgroundImageLayout = ImageLayout.Stretch;
            // Placed 200 points above the bottom of the display area. With start (10, 5) and an
            // 800-high area, it sits at (604, 605), and the bottom anchor keeps that gap if the
            // window height changes.
            cmdPrihlasit.Location = new Point(pntZacatek.X + 594, pntZacatek.Y + HlavniOkno.DisplayRectangle.Height - 200);
            cmdPrihlasit.Name = "cmdPrihlasit";
            cmdPrihlasit.Size = new Size(60, 23);
            cmdPrihlasit.NormalniObrazek = Resources.Grafika.pngTlOkN;
            cmdPrihlasit.ZvyraznenyObrazek = Resources.Grafika.pngTlOkH;
            cmdPrihlasit.StisknutyObrazek = Resources.Grafika.pngTlOkD;
            cmdPrihlasit.ZakazanyObrazek = Resources.Grafika.pngTlOkZ;
            cmdPrihlasit.TlacitkoStisknuto += new ObrazkoveTlacitko.Stisknuto(cmdPrihlasit_TlacitkoStisknuto);
            ttt.SetToolTip(cmdPrihlasit, Texty.Prihlasit_cmdPrihlasit_TTT);
        }

        protected abstract void cmdPrihlasit_TlacitkoStisknuto();

        protected override void ZpracovatPrvky(ZpracovatPrvkyDelegate deleg)
        {
            base.ZpracovatPrvky(deleg);
            deleg(cmdPrihlasit);
        }

        internal override void DeinicializovatPrvky()
        {
            base.DeinicializovatPrvky();
            ttt.Dispose();
        }
    }
}
