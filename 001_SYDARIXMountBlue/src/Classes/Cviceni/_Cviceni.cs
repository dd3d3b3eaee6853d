using System.Xml;

namespace SYDARIX.MountBlue.Classes.Cviceni
{
    /// <summary>
    /// Jedno cvičení kurzu: jeho ID a umístění ve stromu.
    /// </summary>
    class _Cviceni
    {
        internal readonly OznaceniCviceni OznaceniCviceni;
        internal readonly uint ID;

        internal _Cviceni(XmlNode n)
        {
            // "." - atributy lekce, vetev a cviceni čte přímo z tohoto elementu
            OznaceniCviceni = new OznaceniCviceni(n, ".");
            ID = uint.Parse(n.Attributes["id"].Value);
        }

        /// <summary>
        /// Cvičení kurzu s tímto označením, nebo null.
        /// </summary>
        internal static _Cviceni NactiCviceni(OznaceniCviceni oznaceni)
        {
            return Lekce._Lekce.Lekce().Cviceni.Find(c => c.OznaceniCviceni.Equals(oznaceni));
        }
    }
}
