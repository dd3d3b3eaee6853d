/*
 * Represents one remote client station that can log a single user in and out, while a static list
 * shared by all stations records which user UIDs are currently logged in. Logging in looks the
 * user up by name, adds the UID once, then lets the user record the login and adds a history
 * entry. Logging out removes the UID, adds the history entry and clears the user. The object is
 * remoted by reference with a three-minute lease, and its finalizer removes the UID so an
 * abandoned station does not keep the user marked as logged in.
 */
using System;
using System.Collections.Generic;

using System.Runtime.Remoting.Lifetime;

namespace SYDARIX.MountBlue.Classes.Klient {
    public class Stanice : MarshalByRefObject {
        private Uzivatele.Uzivatel.Uzivatel prihlasenyUziv;
        /// <summary>
        /// Holds each UID at most once, so a logout from any station removes the UID even if
        /// another station logged in the same user.
        /// </summary>
        private static List<uint> prihlaseniUzivatele = new List<uint>();

        /// <summary>
        /// Static, so licence text set through either constructor or NastavitTextLicence is shared
        /// by all stations.
        /// </summary>
        private static string sLicenceText;
        private static bool bZapisovatDoHistorie = false;

        public Stanice() {
        }

        ~Stanice() {
            // zrus login pri uplynuti casu, jinak nebude aktualni cas platnosti
            lock (prihlaseniUzivatele) {
                if (this.prihlasenyUziv != null && prihlaseniUzivatele.Contains(this.prihlasenyUziv.UID)) {
                    prihlaseniUzivatele.Remove(this.prihlasenyUziv.UID);
                }
            }
        }

        public Stanice(string textLicence)
            : this() {
            Stanice.NastavitTextLicence(textLicence);
        }

        public static void NastavitTextLicence(string sTextLicence) {
            Stanice.sLicenceText = sTextLicence;
        }

        public static bool ZapisovatDoHistorie {
            get { return Stanice.bZapisovatDoHistorie; }
            set { Stanice.bZapisovatDoHistorie = value; }
        }

        public string LicenceText {
            get { return Stanice.sLicenceText; }
        }

        public Uzivatele.Uzivatel.Uzivatel PrihlasenyUzivatel {
            get { return this.prihlasenyUziv; }
        }

        public static bool JeUzivPrihlaseny(uint uid) {
            lock (prihlaseniUzivatele) {
                return prihlaseniUzivatele.Contains(uid);
            }
        }

        public void PrihlasitUzivatele(string uzivJmeno) {
            this.prihlasenyUziv = Uzivatele.Uzivatele.AktualniUzivatele[uzivJmeno];
            // The list is shared by every station, which remote clients call on their own threads.
            lock (prihlaseniUzivatele) {
                if (!prihlaseniUzivatele.Contains(this.prihlasenyUziv.UID)) {
                    prihlaseniUzivatele.Add(this.prihlasenyUziv.UID);
                }
            }

            this.prihlasenyUziv.PrihlaseniUzivatele();
            this.prihlasenyUziv.Historie.PridatZaznam(new Uzivatele.Historie.ZaznPrihlaseni());
        }

        public void OdhlasitUzivatele() {
            if (this.prihlasenyUziv != null) {
                lock (prihlaseniUzivatele) {
                    if (prihlaseniUzivatele.Contains(this.prihlasenyUziv.UID)) {
                        prihlaseniUzivatele.Remove(this.prihlasenyUziv.UID);
                    }
                }
                // The logout history entry is added before OdhlaseniUzivatele and before the field
                // is cleared, while the user reference is still available.
                this.prihlasenyUziv.Historie.PridatZaznam(new Uzivatele.Historie.ZaznOdhlaseni());
                this.prihlasenyUziv.OdhlaseniUzivatele();
                this.prihlasenyUziv = null;
            }
        }

        public override object InitializeLifetimeService() {
            ILease lease = (ILease)base.InitializeLifetimeService();
            // Lease times can only be changed while the lease is still in its initial state.
            if (lease.CurrentState == LeaseState.Initial) {
                lease.InitialLeaseTime = TimeSpan.FromMinutes(3.0);
                lease.RenewOnCallTime = TimeSpan.FromMinutes(3.0);
            }
            return lease;
        }

        public Uzivatele.Uzivatele AktualniUzivatele {
            get { return Uzivatele.Uzivatele.AktualniUzivatele; }
        }

        public Uzivatele.Tridy.Tridy AktualniTridy {
            get {
                return Uzivatele.Tridy.Tridy.AktualniTridy;
            }
        }

        public DateTime AktualniDatumAcas {
            get { return DateTime.Now; }
        }
    }
}
