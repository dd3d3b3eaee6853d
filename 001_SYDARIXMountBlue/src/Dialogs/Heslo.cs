/*
 * Modal password prompt; only OveritHeslo creates it. It hashes what was typed with Ucet.HashHesla
 * and compares the result to the stored hash in lower case. A wrong password is reported in a
 * message box.
 */
using System.Drawing;
using System.Windows.Forms;
using SYDARIX.MountBlue.Controls;
using SYDARIX.MountBlue.Resources;
using Ucet = SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel.Uzivatel;

namespace SYDARIX.MountBlue.Dialogs
{
    /// <summary>
    /// Dotaz na heslo uživatele.
    /// </summary>
    internal class Heslo : _Dialog
    {
        private TextBox txtHeslo;

        private Heslo()
        {
            Text = Texty.Heslo_Title;
            ClientSize = new Size(300, 150);
            txtHeslo = new TextBox { Location = new Point(12, 84), Size = new Size(276, 20), UseSystemPasswordChar = true };
            Button cmdOK = new Button { Text = Texty.MsgBox_OK, DialogResult = DialogResult.OK, Location = new Point(132, 117), Size = new Size(75, 23) };
            Button cmdStorno = new Button { Text = Texty.MsgBox_Storno, DialogResult = DialogResult.Cancel, Location = new Point(213, 117), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { new Label { Text = Texty.Heslo_lblHeslo, Location = new Point(12, 62), Size = new Size(276, 20) }, txtHeslo, cmdOK, cmdStorno });
            // Enter confirms and Esc cancels.
            AcceptButton = cmdOK;
            CancelButton = cmdStorno;
        }

        /// <summary>
        /// Zeptá se na heslo a porovná jeho hash; špatné heslo oznámí.
        /// </summary>
        internal static bool OveritHeslo(string hash, IWin32Window owner)
        {
            using (Heslo dlg = new Heslo())
            {
                // Storno or Esc returns false without any message.
                if (dlg.ShowDialog(owner) != DialogResult.OK)
                    return false;
                // The comparison is exact and case-sensitive, against the lowercased stored hash.
                if (Ucet.HashHesla(dlg.txtHeslo.Text) == hash.ToLower())
                    return true;
            }
            // Reached only on a mismatch. The message shows after the prompt is disposed, and the
            // caller gets false, the same as for a cancel.
            MsgBoxMB.ZobrazitMessageBox(Texty.Heslo_msgSpatneHeslo, Texty.Heslo_Title, eMsgBoxTlacitka.OK);
            return false;
        }
    }
}
