/*
 * Supplies fixed limits for this variant: an error rate of 1.0, and 3 and 5 as the allowed error
 * counts for the two modes.
 */
using System;

namespace SYDARIX.MountBlue.Classes.Obecne
{
    class ObecnaDataDomaci : _ObecnaData
    {
        internal override float MaximalniPovolenaChybovost()
        {
            return 1.0f;
        }

        internal override Int32 MaximalniPovolenyPocetChybNormalne()
        {
            return 3;
        }
        internal override Int32 MaximalniPovolenyPocetChybUzkousky()
        {
            return 5;
        }
    }
}
