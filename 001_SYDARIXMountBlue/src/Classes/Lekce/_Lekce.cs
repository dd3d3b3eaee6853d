/*
 * Loads the course's exercises from Data/cviceni.xml once, on the first call to Lekce(), and keeps
 * them in file order in one shared instance. _Cviceni.NactiCviceni and NajitCisloCviceni search
 * this list one item at a time, and later calls reuse it without reading the file again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using SYDARIX.MountBlue.Classes.Cviceni;

namespace SYDARIX.MountBlue.Classes.Lekce
{
    /// <summary>
    /// Kurz: všechna cvičení ze souboru Data/cviceni.xml vedle programu, načtená jednou.
    /// </summary>
    class _Lekce
    {
        private static _Lekce kurz;

        internal readonly List<_Cviceni> Cviceni = new List<_Cviceni>();

        private _Lekce()
        {
            XmlDocument doc = new XmlDocument();
            // The path is built from the program's base directory, so the file is found no matter
            // what the current working directory is.
            doc.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data/cviceni.xml"));
            foreach (XmlNode n in doc.SelectNodes("cviceni/c"))
                Cviceni.Add(new _Cviceni(n));
        }

        internal static _Lekce Lekce()
        {
            // If loading throws, kurz stays null and the next call tries again.
            if (kurz == null)
                kurz = new _Lekce();
            return kurz;
        }

        /// <summary>
        /// Zda lekce obsahuje cvičení s tímto ID; vrací jeho větev a číslo.
        /// </summary>
        internal bool NajitCisloCviceni(int lekce, uint cviceniID, out char vetev, out int cislo)
        {
            // The first match in file order wins, and both the ID and the lesson must agree.
            foreach (_Cviceni c in Cviceni)
                if (c.ID == cviceniID && c.OznaceniCviceni.Lekce == lekce)
                {
                    vetev = c.OznaceniCviceni.Vetev;
                    cislo = c.OznaceniCviceni.Cviceni;
                    return true;
                }

            vetev = OznaceniCviceni.OznaceniHlavniVetve;
            cislo = 0;
            return false;
        }
    }
}
