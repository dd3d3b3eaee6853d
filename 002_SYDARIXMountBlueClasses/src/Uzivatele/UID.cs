/*
 * Issues and validates numeric user IDs, which are multiples of PrvocisloUID between MinimalniUID
 * and MaximalniUID. OveritJmenoSouboru and OveritUID accept a user file by its name. GenerujUID
 * draws random candidates and skips any ID in the shared list rezervUID, which holds both the IDs
 * it generated and those registered through PridatPouziteUID when user files are loaded.
 */
namespace SYDARIX.MountBlue.Classes.Uzivatele
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Uživatelská ID.
    /// </summary>
    public static class UID
    {
        /// <summary>
        /// IDs already in use; GenerujUID locks on this list while it checks and adds.
        /// </summary>
        static List<uint> rezervUID;

        #region Konstruktor
        static UID()
        {
            rezervUID = new List<uint>();
        }
        #endregion

        public const uint MinUID = 10000000;
        public static uint MinimalniUID
        {
            get
            {
                return 10004855;
            }
        }

        public const uint MaxUID = 99999999;
        public static uint MaximalniUID
        {
            get
            {
                return 99999265;
            }
        }

        public const uint PrvocisloUID = 9857;

        /// <summary>
        /// Je název souboru platným uživatelským ID?
        /// </summary>
        public static bool OveritJmenoSouboru(string soubor, out uint uid)
        {
            return OveritUID(Path.GetFileNameWithoutExtension(soubor), out uid);
        }

        /// <summary>
        /// Je číslo uživatelským ID?
        /// </summary>
        public static bool OveritUID(string cislo, out uint uid)
        {
            // Text that is not an unsigned integer, including a negative number, fails TryParse
            // and gives false.
            return uint.TryParse(cislo, out uid) && OveritUID(uid);
        }

        /// <summary>
        /// Je číslo uživatelským ID?
        /// </summary>
        public static bool OveritUID(uint cislo)
        {
            return cislo % PrvocisloUID == 0
                && cislo >= MinimalniUID
                && cislo <= MaximalniUID;
        }

        /// <summary>
        /// Přidat použité ID.
        /// </summary>
        public static void PridatPouziteUID(uint uid)
        {
            rezervUID.Add(uid);
        }

        #region Generuj UID
        /// <summary>
        /// Vracím volné ID.
        /// </summary>
        public static uint GenerujUID()
        {
            lock (rezervUID) {
                uint vrat = 0;

                Random nahoda = new Random();
                do {
                    // Integer division plus one rounds up to the next multiple strictly above the
                    // drawn value. A draw of 10004855 gives 1015 + 1 = 1016, and 1016 × 9857 =
                    // 10014712, so MinimalniUID itself is never produced. The highest draw,
                    // 99999264, gives 10145 × 9857 = 99999265.
                    vrat = ((uint) nahoda.Next((int)MinimalniUID, (int)MaximalniUID) / PrvocisloUID + 1) * PrvocisloUID;
                } while (rezervUID.Contains(vrat) || vrat < MinimalniUID || vrat > MaximalniUID);

                rezervUID.Add(vrat);

                return vrat;
            }
        }
        #endregion
    }
}
