/*
 * Wraps a stored account for the running session. Subclasses pick the flags for the account
 * dialog; the dialog edits the account, and the account is saved only on OK. Odhlasit tells the
 * station first and then runs the subclass hook OdhlaseniUzivatele.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SYDARIX.MountBlue.Dialogs.Uzivatel;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Prihlasen
{
    /// <summary>
    /// Uživatel programu: jeho účet, dialog účtu, přihlášení a odhlášení.
    /// </summary>
    internal abstract class PUzivatel
    {
        private readonly Uzivatel.Uzivatel uzivatel;

        protected PUzivatel(Uzivatel.Uzivatel uziv)
        {
            uzivatel = uziv;
        }

        internal Uzivatel.Uzivatel Uzivatel
        {
            get { return uzivatel; }
        }

        protected abstract eParametry ParametryDialoguNovy();

        protected abstract eParametry ParametryDialoguUpravit();

        internal bool ZobrazitNovehoUzivatele()
        {
            return ZobrazitDialogUzivatele(ParametryDialoguNovy());
        }

        internal bool ZobrazitUpravitUzivatele()
        {
            return ZobrazitDialogUzivatele(ParametryDialoguUpravit());
        }

        // po OK se účet uloží
        private bool ZobrazitDialogUzivatele(eParametry parametry)
        {
            // The dialog is disposed before saving, and Storno returns false without saving the
            // account.
            using (UpravitUzivatele dlg = new UpravitUzivatele(Uzivatel, parametry))
                if (dlg.ShowDialog() != DialogResult.OK)
                    return false;
            Uzivatel.Ulozit();
            return true;
        }

        /// <summary>
        /// Vlastní avatar uživatele, jinak standardní avatar podle jeho čísla.
        /// </summary>
        internal static Image AvatarUzivatele(Uzivatel.Uzivatel u)
        {
            // If the flag is set but there are no image bytes, the standard avatar is used
            // instead.
            byte[] vlastni = u.VlastniAvatar ? u.AvatarImage : null;
            if (vlastni != null)
                return Image.FromStream(new MemoryStream(vlastni));
            // AvatarCislo 3 looks up the resource "avatar3"; a name with no matching resource
            // gives null.
            return (Image)Resources.Grafika.ResourceManager.GetObject("avatar" + u.AvatarCislo);
        }

        public virtual void InicializovatUzivatele() { }

        protected virtual void OdhlaseniUzivatele() { }

        internal void Odhlasit()
        {
            Klient.Klient.Stanice.OdhlasitUzivatele();
            OdhlaseniUzivatele();
        }
    }
}
