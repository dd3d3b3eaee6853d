/*
 * Student side of a logged-in user: typed access to the Student account, its current exercise
 * looked up in the course, and progress-key handling left to subclasses.
 */
using SYDARIX.MountBlue.Classes.Uzivatele.Uzivatel;

namespace SYDARIX.MountBlue.Classes.Uzivatele.Prihlasen
{
    /// <summary>
    /// Přihlášený žák: jeho cvičení a postupové klíče.
    /// </summary>
    internal abstract class PStudent : PUzivatel
    {
        protected PStudent(Student stu) : base(stu) { }

        internal Student Student
        {
            get { return (Student)Uzivatel; }
        }

        internal Cviceni._Cviceni AktualniCviceni
        {
            // Searched afresh on each read; null when the course has no exercise with the
            // student's marking.
            get { return Cviceni._Cviceni.NactiCviceni(Student.Cviceni); }
        }

        protected abstract void ZobrazitOknoLavina();

        public abstract string VygenerovatPostupovyKlic();

        public abstract ePostupovyKlic NacistPostupovyKlic(string klic);

        public override void InicializovatUzivatele()
        {
            base.InicializovatUzivatele();
            if (Student.JeSpustenaLavina())
                ZobrazitOknoLavina();
        }
    }
}
