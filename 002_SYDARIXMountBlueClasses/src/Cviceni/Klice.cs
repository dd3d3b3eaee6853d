using System.Globalization;

namespace SYDARIX.MountBlue.Classes.Cviceni
{
    /// <summary>
    /// Postupový klíč, který si žák opíše a přenese s ním postup mezi školou a domovem.
    /// Podoba: UUUUUUUU-LLL-CCCCC-PKK, samé číslice:
    /// U = školní UID (8 číslic), L = lekce (3), C = ID cvičení (5),
    /// P = 1 klíč ze školy, 0 z domova, KK = kontrolní číslice podle ISO 7064 MOD 97-10
    /// (celé 19místné číslo dává po dělení 97 zbytek 1), takže překlep v jedné číslici
    /// klíč zneplatní. Při čtení se vynechají mezery okolo a pomlčky.
    /// </summary>
    public static class Klice
    {
        public static string GenerujKlic(uint skolniUID, int lekce, uint cviceniID, bool zeSkoly)
        {
            // Číslice klíče bez kontrolních, posunuté o dvě místa
            ulong d = (((ulong)skolniUID * 1000 + (uint)lekce) * 100000 + cviceniID) * 1000 + (zeSkoly ? 100UL : 0);
            return (d + 98 - d % 97).ToString("00000000-000-00000-000");
        }

        public static bool OveritKlic(string klic, ref uint skolniUID, ref int lekce, ref uint cviceniID, ref bool zeSkoly)
        {
            string s = klic.Trim().Replace("-", "");
            ulong n;
            if (s.Length != 19 || !ulong.TryParse(s, NumberStyles.None, null, out n) || n % 97 != 1 || n / 100 % 10 > 1)
                return false;

            zeSkoly = n / 100 % 10 == 1;
            cviceniID = (uint)(n / 1000 % 100000);
            lekce = (int)(n / 100000000 % 1000);
            skolniUID = (uint)(n / 100000000000);
            return true;
        }
    }
}
