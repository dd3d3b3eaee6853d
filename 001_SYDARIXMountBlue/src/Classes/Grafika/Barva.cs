using System.Drawing;

namespace SYDARIX.MountBlue.Classes.Grafika
{
    internal static class Barva
    {
        /// <summary>
        /// Barva žáka, který dokončil výstupní test.
        /// </summary>
        internal static readonly Color DokoncenyUzivatel = Color.Gray;
    }
}
