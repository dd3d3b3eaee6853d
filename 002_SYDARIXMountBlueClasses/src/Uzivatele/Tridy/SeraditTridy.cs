/*
 * Sorts Trida objects by RocnikID in ascending order. When two have the same RocnikID, their
 * Oznaceni labels are compared case-insensitively under the current culture.
 */
using System;
using System.Collections.Generic;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Tridy {
    class SeraditTridy : Comparer<Trida> {
        public override int Compare(Trida x, Trida y) {
            if (x.RocnikID < y.RocnikID) {
                return -1;
            } else if (x.RocnikID > y.RocnikID) {
                return 1;
            }

            return StringComparer.CurrentCultureIgnoreCase.Compare(x.Oznaceni, y.Oznaceni);
        }
    }
}
