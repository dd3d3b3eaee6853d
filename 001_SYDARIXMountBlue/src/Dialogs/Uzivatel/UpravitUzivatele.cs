/*
 * Builds an account form top to bottom with a running y cursor, adding the optional ID line and
 * school-ID field according to eParametry. OK checks the input and writes it straight into the
 * account passed in; Storno changes nothing, and saving is left to the caller. The window height
 * follows from the final y.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYDARIX.MountBlue.Classes.Uzivatele;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;
using SYDARIX.MountBlue.Controls;
using SYDARIX.MountBlue.Resources;
using Ucet = SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel.Uzivatel;

namespace SYDARIX.MountBlue.Dialogs.Uzivatel
{
    /// <summary>
    /// Co dialog účtu ukazuje: UID ukáže ID účtu, UIDzeSkoly se ptá na ID ze školy.
    /// UIDmuse, UzZavrit, JestliChceVarovat a ObnovitData dialog přijímá a nic s nimi nedělá.
    /// </summary>
    [Flags]
    internal enum eParametry
    {
        UID = 1,
        UIDmuse = 2,
        UzZavrit = 4,
        JestliChceVarovat = 8,
        ObnovitData = 16,
        UIDzeSkoly = 32
    }

    /// <summary>
    /// Dialog účtu žáka: jméno, příjmení, pohlaví a heslo (prázdné heslo se nemění).
    /// </summary>
    internal class UpravitUzivatele : _Dialog
    {
        private readonly Ucet uzivatel;
        private TextBox txtJmeno;
        private TextBox txtPrijmeni;
        private RadioButton optMuz;
        private RadioButton optZena;
        private TextBox txtHeslo;
        private TextBox txtHesloZnovu;
        private TextBox txtSkolniUID;
        /// <summary>
        /// Layout cursor: it starts at 56, below the 52-point header, and each row adds 28.
        /// </summary>
        private int y = 56;

        internal UpravitUzivatele(Ucet uziv, eParametry parametry)
        {
            uzivatel = uziv;
            Text = Texty.UpravitUzivatele_Title;
            Font = new Font("Arial", 9F);

            if ((parametry & eParametry.UID) != 0)
            {
                PridatPopis(string.Format(Texty.UpravitUzivatele_lblUID, uziv.UID));
                y += 28;
            }
            txtJmeno = PridatPole(Texty.UpravitUzivatele_lblJmeno, uziv.Jmeno);
            txtPrijmeni = PridatPole(Texty.UpravitUzivatele_lblPrijmeni, uziv.Prijmeni);
            // If the account's gender is neither value, both buttons start unchecked, and OK then
            // stores zena.
            optMuz = new RadioButton { Text = Texty.UpravitUzivatele_optMuz, Location = new Point(135, y), Size = new Size(90, 20), Checked = uziv.Pohlavi == Ucet.ePohlavi.muz };
            optZena = new RadioButton { Text = Texty.UpravitUzivatele_optZena, Location = new Point(230, y), Size = new Size(90, 20), Checked = uziv.Pohlavi == Ucet.ePohlavi.zena };
            Controls.AddRange(new Control[] { optMuz, optZena });
            y += 28;
            txtHeslo = PridatPole(Texty.UpravitUzivatele_lblHeslo, "");
            txtHeslo.UseSystemPasswordChar = true;
            txtHesloZnovu = PridatPole(Texty.UpravitUzivatele_lblHesloZnovu, "");
            txtHesloZnovu.UseSystemPasswordChar = true;
            // The field exists only with this flag. cmdOK_Click treats a null txtSkolniUID as no
            // school ID to check or store.
            if ((parametry & eParametry.UIDzeSkoly) != 0)
                txtSkolniUID = PridatPole(Texty.UpravitUzivatele_lblSkolniUID, "");

            Button cmdOK = new Button { Text = Texty.MsgBox_OK, Location = new Point(169, y + 8), Size = new Size(75, 23) };
            cmdOK.Click += new EventHandler(cmdOK_Click);
            Button cmdStorno = new Button { Text = Texty.MsgBox_Storno, DialogResult = DialogResult.Cancel, Location = new Point(250, y + 8), Size = new Size(75, 23) };
            Controls.AddRange(new Control[] { cmdOK, cmdStorno });
            AcceptButton = cmdOK;
            CancelButton = cmdStorno;
            // With only UID set, the rows fall at ID 56, name 84, surname 112, gender 140 and
            // passwords 168 and 196; y ends at 224, the buttons sit at 232 and the height is 267.
            // Without UID, all of these drop by 28.
            ClientSize = new Size(340, y + 43);
        }

        private void PridatPopis(string text)
        {
            // y + 3 lines the label text up with the text box in the same row.
            Controls.Add(new Label { Text = text, Location = new Point(12, y + 3), AutoSize = true });
        }

        private TextBox PridatPole(string popis, string text)
        {
            PridatPopis(popis);
            TextBox txt = new TextBox { Text = text, Location = new Point(135, y), Size = new Size(190, 20) };
            Controls.Add(txt);
            y += 28;
            return txt;
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            string chyba = null;
            uint skolniUID = 0;
            // The first failed check wins, in this order: name, matching passwords, then the
            // school ID. A blank surname is accepted.
            if (txtJmeno.Text.Trim().Length == 0)
                chyba = Texty.UpravitUzivatele_msgZadejteJmeno;
            else if (txtHeslo.Text != txtHesloZnovu.Text)
                chyba = Texty.UpravitUzivatele_msgHeslaNesouhlasi;
            else if (txtSkolniUID != null && !UID.OveritUID(txtSkolniUID.Text.Trim(), out skolniUID))
                chyba = Texty.UpravitUzivatele_msgSpatneSkolniUID;
            // On an error the dialog stays open and keeps the input.
            if (chyba != null)
            {
                MsgBoxMB.ZobrazitMessageBox(chyba, Text, eMsgBoxTlacitka.OK);
                return;
            }

            uzivatel.Jmeno = txtJmeno.Text.Trim();
            uzivatel.Prijmeni = txtPrijmeni.Text.Trim();
            uzivatel.Pohlavi = optMuz.Checked ? Ucet.ePohlavi.muz : Ucet.ePohlavi.zena;
            // Empty password fields leave the password unchanged. Since both fields must match,
            // one empty and one filled is refused earlier.
            if (txtHeslo.Text.Length > 0)
                uzivatel.NastavitHeslo(Ucet.HashHesla(txtHeslo.Text), false);
            // Storing the school ID needs the account to be a StudentZeSkoly, or the cast throws.
            if (txtSkolniUID != null)
                ((StudentZeSkoly)uzivatel).SkolniUID = skolniUID;
            DialogResult = DialogResult.OK;
        }
    }
}
