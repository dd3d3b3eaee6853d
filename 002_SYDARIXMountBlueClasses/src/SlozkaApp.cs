/*
 * Maps an audience (all users or the current user) and an application to a folder path under a
 * fixed subfolder of the system application data folders, creating the folder if it does not
 * exist.
 */
using System;
using System.IO;

namespace SYDARIX.MountBlue.Classes {
    public static class SlozkaApp {
        private const string SlozkaSYDARIX = "SYDARIX";
        /// <summary>
        /// Both base paths are computed once, when the type is first used, from the machine-wide
        /// and the per-user roaming application data folders.
        /// </summary>
        private static readonly string VsichniUzivateleDataAplikaciSYDARIX = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), SlozkaSYDARIX);
        private static readonly string PrihlasenyUzivatelDataAplikaciSYDARIX = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), SlozkaSYDARIX);

        public enum JmenoSlozky : byte {
            MountBlueDemo,
            MountBlueDomaci,
            MountBlueKlient,
            MountBlueServer
        }
        public enum TypSlozky : byte {
            VsichniUzivatele,
            PrihlasenyUzivatel
        }

        public static string DataAplikaci(SlozkaApp.TypSlozky typ, SlozkaApp.JmenoSlozky jmeno) {
            string sydarix;
            switch (typ) {
                case TypSlozky.VsichniUzivatele: {
                        sydarix = VsichniUzivateleDataAplikaciSYDARIX;
                        break;
                    }
                case TypSlozky.PrihlasenyUzivatel: {
                        sydarix = PrihlasenyUzivatelDataAplikaciSYDARIX;
                        break;
                    }
                default:
                    // Reached only for values outside the enum, such as an arbitrary byte cast to
                    // TypSlozky.
                    throw new ArgumentOutOfRangeException("Argument 'typ' má nesprávnou hodnotu.");
            }

            string aplikace;
            switch (jmeno) {
                case JmenoSlozky.MountBlueDemo: {
                        aplikace = Path.Combine(sydarix, "MountBlueDemo");
                        break;
                    }
                case JmenoSlozky.MountBlueDomaci: {
                        // This application uses a folder name without the enum member's suffix.
                        aplikace = Path.Combine(sydarix, "MountBlue");
                        break;
                    }
                case JmenoSlozky.MountBlueKlient: {
                        aplikace = Path.Combine(sydarix, "MountBlueKlient");
                        break;
                    }
                case JmenoSlozky.MountBlueServer: {
                        aplikace = Path.Combine(sydarix, "MountBlueServer");
                        break;
                    }
                default:
                    throw new ArgumentOutOfRangeException("Argument 'jméno' má nesprávnou hodnotu.");
            }

            // Creation errors are ignored, so callers can receive a path that does not exist, and
            // later file access there can fail.
            if (!Directory.Exists(aplikace)) {
                try {
                    Directory.CreateDirectory(aplikace);
                } catch { }
            }

            return aplikace;
        }
    }
}
