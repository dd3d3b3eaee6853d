/*
 * Administrator user: constructors pass straight to Uzivatel, and TypUzivatele supplies xAdmin,
 * which Ulozit writes into the typ attribute.
 */
using System;
using System.Xml;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel
{
    /// <summary>
    /// Reprezentuje administratora serveru
    /// </summary>
    public class Admin : Uzivatel
    {
        public Admin(UInt32 uid)
            : base(uid)
        {
        }

        public Admin(XmlNode n, UInt32 uid)
            : base(n, uid)
        {
        }

        public override void NacistVychoziHodnoty()
        {
            // Base defaults run first so the assignments below override them, e.g. gender zena
            // becomes muz, while the password stays NuloveHeslo.
            base.NacistVychoziHodnoty();
            sJmeno = "Administrátor";
            sPrijmeni = "Mount Blue";
			sUzivJmeno = "admin";
			Pohlavi = ePohlavi.muz;
			bVynucenaZmenaHesla = true;
            iAvatarCislo = 60;
        }

        protected override string TypUzivatele()
        {
            return xAdmin;
        }
    }
}
