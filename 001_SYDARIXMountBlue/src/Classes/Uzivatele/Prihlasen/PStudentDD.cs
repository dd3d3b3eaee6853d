/*
 * Logged-in student classes for this variant. PStudentDD suppresses the ZobrazitOknoLavina window.
 * PStudentDomaci sets the user-dialog flags and switches off key transfer: it generates an empty
 * key and rejects every key it is given. PStudentZeSkoly adds the school flag and shows the
 * PostupovyKlic dialog at login and logout. It also generates and accepts keys tied to the school
 * UID, so a student's current exercise can be moved forward from a key.
 */
using SYDARIX.MountBlue.Classes.Uzivatele.Historie;
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;
using SYDARIX.MountBlue.Dialogs;
using SYDARIX.MountBlue.Dialogs.Uzivatel;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Prihlasen
{
    abstract class PStudentDD : PStudent
    {
        internal PStudentDD(StudentDD stu) : base(stu) { }

        /// <summary>
        /// The override is empty, so this variant shows no such window.
        /// </summary>
        protected override void ZobrazitOknoLavina()
        {
        }
    }

    class PStudentDomaci : PStudentDD
    {
        internal PStudentDomaci(StudentDomaci stu) : base(stu) { }

        protected override eParametry ParametryDialoguNovy()
        {
            return eParametry.UID | eParametry.UIDmuse;
        }

        protected override eParametry ParametryDialoguUpravit()
        {
            return eParametry.UID | eParametry.UIDmuse | eParametry.UzZavrit | eParametry.JestliChceVarovat |
                   eParametry.ObnovitData;
        }

        public override string VygenerovatPostupovyKlic()
        {
            return string.Empty;
        }
        
        public override ePostupovyKlic NacistPostupovyKlic(string klic)
        {
            return ePostupovyKlic.spatny;
        }
    }

    class PStudentZeSkoly : PStudentDomaci
    {
        internal PStudentZeSkoly(StudentZeSkoly stu) : base(stu) { }

        public override void InicializovatUzivatele()
        {
            // The dialog opens before base initialisation, and only while the course is not
            // finished. At logout it opens after base logout, with false as its second argument.
            if (!Student.VyukaDokoncena)
                PostupovyKlic.ZobrazitPostupovyKlic(this, true);
            base.InicializovatUzivatele();
        }

        protected override void OdhlaseniUzivatele()
        {
            base.OdhlaseniUzivatele();
            PostupovyKlic.ZobrazitPostupovyKlic(this, false);
        }

        protected override eParametry ParametryDialoguNovy()
        {
            return base.ParametryDialoguNovy() | eParametry.UIDzeSkoly;
        }

        public override string VygenerovatPostupovyKlic()
        {
            Cviceni._Cviceni c = AktualniCviceni;
            // Training exercises are not carried. The key uses the last non-training exercise in
            // history order instead, or lesson 46 if none is recorded.
            if (c.OznaceniCviceni.JeTrenink)
            {
                // Zjistit poslední číslo cvičení
                Cviceni.OznaceniCviceni poslC = 
                    new Cviceni.OznaceniCviceni(46);

                // The loop keeps overwriting poslC, so the last non-training record in enumeration
                // order wins. Lesson 46 remains only if no such record exists.
                foreach (Zaznam z in Uzivatel.Historie.NacistHistoriiUzivatele())
                {
                    if (z is ZaznCviceni)
                        if (!((ZaznCviceni)z).OznaceniCviceni.JeTrenink)
                            poslC = ((ZaznCviceni)z).OznaceniCviceni;
                }

                // Použít poslední cvičení mimo trénink
                c = Cviceni._Cviceni.NactiCviceni(poslC);
            }


            // The key carries the school UID, the lesson and the exercise ID of the chosen
            // exercise.
            return Cviceni.Klice.GenerujKlic(
                StudentZeSkoly.SkolniUID,
                c.OznaceniCviceni.Lekce, c.ID, false);
        }
        public override ePostupovyKlic NacistPostupovyKlic(string klic)
        {
            uint skUID = 0;
            int lekce = 0;
            uint cID = 0;
            bool zeSkoly = false;

            // Outcomes, in order: a different school UID gives spatny, and a cleared zeSkoly flag
            // gives zDomu. A lesson below the current one gives mensiNez, and an exercise not
            // found gives spatny. The same exercise gives stejny, and a current exercise already
            // ahead gives mensiNez. Only in the remaining case is progress recorded and the
            // exercise set.
            if (Cviceni.Klice.OveritKlic(klic, ref skUID, ref lekce, ref cID, ref zeSkoly))
            {
                if (skUID != StudentZeSkoly.SkolniUID)
                    return ePostupovyKlic.spatny;

                if (!zeSkoly)
                    return ePostupovyKlic.zDomu;

                if (lekce < Student.Cviceni.Lekce)
                    return ePostupovyKlic.mensiNez;

                // Zjistit cvičení 
                char vetev;
                int cislo;
                if (!Lekce._Lekce.Lekce().NajitCisloCviceni(lekce, cID, out vetev, out cislo))
                    return ePostupovyKlic.spatny;

                Cviceni.OznaceniCviceni coJeNove =
                    new Cviceni.OznaceniCviceni(lekce, vetev, cislo);

                // Zda je stejně
                if (Student.Cviceni.Equals(coJeNove))
                    return ePostupovyKlic.stejny;

                // Pokud je předehnáno
                if (Student.Cviceni > coJeNove)
                    return ePostupovyKlic.mensiNez;

                // The history record is created before NastavitCviceni, so it still captures the
                // old exercise alongside the new one.
                ZaznPrenosPostupu hist = 
                    new ZaznPrenosPostupu(
                        Student.Cviceni,
                        coJeNove,
                        klic);
                Uzivatel.Historie.PridatZaznam(hist);

                Student.NastavitCviceni(coJeNove);

                return ePostupovyKlic.OK;
            }
            else
                return ePostupovyKlic.spatny;
        }

        internal StudentZeSkoly StudentZeSkoly
        {
            // The cast relies on Uzivatel holding the StudentZeSkoly passed to the constructor.
            // Any other type throws InvalidCastException.
            get { return (StudentZeSkoly)Uzivatel; }
        }
    }
}
