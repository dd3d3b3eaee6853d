using System;

namespace SYDARIX.MountBlue.Classes.Obecne
{
    /// <summary>
    /// Meze hodnocení cvičení, které si každá verze programu určuje sama.
    /// </summary>
    abstract class _ObecnaData
    {
        internal abstract float MaximalniPovolenaChybovost();
        internal abstract Int32 MaximalniPovolenyPocetChybNormalne();
        internal abstract Int32 MaximalniPovolenyPocetChybUzkousky();
    }
}
