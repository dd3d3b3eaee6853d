/*
 * Turns a year-of-study ID into display text. IDs 1 to 9 share one format string with the number
 * inserted, and 11 to 18 each have their own resource string. Everything else, including 10, 0 and
 * negatives, gives the unknown text.
 */
using SYDARIX.MountBlue.ResourcesU;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Tridy {
    public static class Rocniky {
        /// <summary>
        /// Lists exactly the IDs that RocnikPodleID names; 10 is not among them.
        /// </summary>
        public static readonly int[] PlatneIDrocniku = { 1, 2, 3, 4, 5, 6, 7, 8, 9,
                                                          11, 12, 13, 14, 15, 16, 17, 18 };

        public static string RocnikPodleID(int rocnikID) {
            if (rocnikID >= 1 && rocnikID <= 9) {
                return string.Format(Texty.Rocnik_bezny, rocnikID.ToString());
            } else {
                switch (rocnikID) {
                    case 11: return Texty.Rocnik_11;
                    case 12: return Texty.Rocnik_12;
                    case 13: return Texty.Rocnik_13;
                    case 14: return Texty.Rocnik_14;
                    case 15: return Texty.Rocnik_15;
                    case 16: return Texty.Rocnik_16;
                    case 17: return Texty.Rocnik_17;
                    case 18: return Texty.Rocnik_18;

                    default:
                        return Texty.Rocnik_neznamy;
                }
            }
        }
    }
}
