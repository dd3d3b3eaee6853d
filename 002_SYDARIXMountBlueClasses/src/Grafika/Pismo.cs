/*
 * Builds regular-style fonts of one fixed family, using the enum values directly as point sizes;
 * for example, stredni gives 14.
 */
using System.Drawing;

namespace SYDARIX.MountBlue.Classes.Grafika {
    public static class Pismo {

        public const string JmenoPisma = "Courier New";

        public enum eVelikostPisma {
            mala = 11,
            stredni = 14,
            velka = 18,
        }

        public static Font PismoTextu(eVelikostPisma velikost) {
            return new Font(Pismo.JmenoPisma, (float)velikost, FontStyle.Regular);
        }
    }
}
