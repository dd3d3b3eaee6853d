/*
 * Dialog for the progress key, with two modes. From school, the student types a key; OK loads it
 * through PStudent.NacistPostupovyKlic and reports the result, and Skip closes without loading. To
 * school, a read-only box shows a freshly generated key, and OK only closes. After a rejected key
 * the dialog stays open, so another key can be entered.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SYDARIX.MountBlue.Classes.Uzivatele.Prihlasen;
using SYDARIX.MountBlue.Controls;
using SYDARIX.MountBlue.Resources;

namespace SYDARIX.MountBlue.Dialogs
{
    /// <summary>
    /// Postupový klíč: při přihlášení žák zadá klíč ze školy (nebo přeskočí),
    /// při odhlášení si opíše klíč pro školu.
    /// </summary>
    internal class PostupovyKlic : _Dialog
    {
        private readonly PStudent student;
        private readonly bool bZeSkoly;
        private TextBox txtKlic;

        private PostupovyKlic(PStudent stu, bool zeSkoly)
        {
            student = stu;
            bZeSkoly = zeSkoly;
            Text = Texty.PostupovyKlic_Title;
            ClientSize = new Size(360, 180);
            Label lblInfo = new Label { Location = new Point(12, 62), Size = new Size(336, 45), Font = new Font("Arial", 9F) };
            lblInfo.Text = zeSkoly ? Texty.PostupovyKlic_lblZeSkoly : Texty.PostupovyKlic_lblDoSkoly;
            // Read-only in the to-school mode, so the generated key can be selected and copied but
            // not changed.
            txtKlic = new TextBox { Location = new Point(12, 112), Size = new Size(336, 26), Font = new Font("Courier New", 12F), ReadOnly = !zeSkoly };
            if (!zeSkoly)
                txtKlic.Text = stu.VygenerovatPostupovyKlic();
            // OK has no DialogResult, so it never closes the dialog by itself; cmdOK_Click
            // decides.
            Button cmdOK = new Button { Text = Texty.MsgBox_OK, Location = new Point(192, 147), Size = new Size(75, 23) };
            cmdOK.Click += new EventHandler(cmdOK_Click);
            Controls.AddRange(new Control[] { lblInfo, txtKlic, cmdOK });
            AcceptButton = cmdOK;
            // Only the from-school mode gets a cancel button. In the other mode Esc does nothing,
            // and OK is the only way out.
            if (zeSkoly)
            {
                Button cmdPreskocit = new Button { Text = Texty.PostupovyKlic_cmdPreskocit, DialogResult = DialogResult.Cancel, Location = new Point(273, 147), Size = new Size(75, 23) };
                Controls.Add(cmdPreskocit);
                CancelButton = cmdPreskocit;
            }
        }

        private void cmdOK_Click(object sender, EventArgs e)
        {
            if (bZeSkoly)
            {
                ePostupovyKlic vysledek = student.NacistPostupovyKlic(txtKlic.Text);
                // The message resource name is built from the result; for example, mensiNez gives
                // "PostupovyKlic_msgmensiNez".
                MsgBoxMB.ZobrazitMessageBox(Texty.ResourceManager.GetString("PostupovyKlic_msg" + vysledek), Text, eMsgBoxTlacitka.OK);
                // jiny klic lze zadat znovu, nebo preskocit
                if (vysledek != ePostupovyKlic.OK && vysledek != ePostupovyKlic.stejny)
                    return;
            }
            DialogResult = DialogResult.OK;
        }

        internal static void ZobrazitPostupovyKlic(PStudent student, bool zeSkoly)
        {
            using (PostupovyKlic dlg = new PostupovyKlic(student, zeSkoly))
                dlg.ShowDialog();
        }
    }
}
