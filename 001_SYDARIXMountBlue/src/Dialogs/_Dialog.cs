using System.Drawing;
using System.Windows.Forms;

namespace SYDARIX.MountBlue.Dialogs
{
    /// <summary>
    /// Společný základ dialogů programu: bílé okno bez rámu systému, uprostřed obrazovky.
    /// Horních 52 bodů je záhlaví, kam se kreslí titulek okna.
    /// </summary>
    internal class _Dialog : Form
    {
        public _Dialog()
        {
            BackColor = Color.White;
            Font = new Font("Arial", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            FormBorderStyle = FormBorderStyle.None;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Font pismo = new Font("Arial", 13F, FontStyle.Bold))
                e.Graphics.DrawString(Text, pismo, Brushes.Black, 12, 16);
            e.Graphics.DrawRectangle(Pens.Gray, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
        }
    }
}
