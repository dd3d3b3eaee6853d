/*
 * Modal message dialog in the program's own dialog style: a text label below the 52-point header,
 * then either an OK button or Yes and No buttons. It returns the DialogResult of the pressed
 * button, and MsgBoxBublina forwards to it unchanged.
 */
using System.Drawing;
using System.Windows.Forms;
using SYDARIX.MountBlue.Classes;
using SYDARIX.MountBlue.Resources;

namespace SYDARIX.MountBlue.Controls
{
    internal enum eMsgBoxTlacitka : byte
    {
        OK,
        AnoNe
    }

    /// <summary>
    /// Zpráva v okně programu s tlačítkem OK nebo s tlačítky Ano a Ne.
    /// </summary>
    internal class MsgBoxMB : Dialogs._Dialog
    {
        private Label lblText;

        private MsgBoxMB(string text, string titulek, eMsgBoxTlacitka tlacitka)
        {
            Text = titulek;
            ClientSize = new Size(400, 200);
            Font = new Font("Arial", 9F);

            lblText = new Label();
            // Starts at 56, just under the header that _Dialog paints.
            lblText.Location = new Point(12, 56);
            lblText.Size = new Size(376, 90);
            lblText.Text = text.TextNBSP();
            Controls.Add(lblText);

            // No sits at the right edge (313 + 75 = 388 of 400 points) with Yes to its left; Esc
            // answers No and Enter answers Yes. A single OK button serves both keys.
            if (tlacitka == eMsgBoxTlacitka.AnoNe)
            {
                CancelButton = PridatTlacitko(Texty.MsgBox_Ne, DialogResult.No, 313);
                AcceptButton = PridatTlacitko(Texty.MsgBox_Ano, DialogResult.Yes, 232);
            }
            else
                CancelButton = AcceptButton = PridatTlacitko(Texty.MsgBox_OK, DialogResult.OK, 313);
        }

        private Button PridatTlacitko(string text, DialogResult vysledek, int x)
        {
            Button cmd = new Button();
            cmd.Text = text;
            cmd.DialogResult = vysledek;
            // At y 165, the 23-high button ends at 188, inside the 200-high client area.
            cmd.Location = new Point(x, 165);
            cmd.Size = new Size(75, 23);
            Controls.Add(cmd);
            return cmd;
        }

        internal static DialogResult ZobrazitMessageBox(string text, string titulek, eMsgBoxTlacitka tlacitka)
        {
            // The using block disposes the form after ShowDialog returns its result.
            using (MsgBoxMB frm = new MsgBoxMB(text, titulek, tlacitka))
                return frm.ShowDialog();
        }
    }

    /// <summary>
    /// Otázka v bublině; ukazuje ji okno zprávy MsgBoxMB.
    /// </summary>
    internal static class MsgBoxBublina
    {
        internal static DialogResult ZobrazitMessageBox(string text, string titulek, eMsgBoxTlacitka tlacitka)
        {
            return MsgBoxMB.ZobrazitMessageBox(text, titulek, tlacitka);
        }
    }
}
