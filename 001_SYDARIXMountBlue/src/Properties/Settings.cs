using System.Configuration;

namespace SYDARIX.MountBlue.Properties
{
    /// <summary>
    /// Uživatelská nastavení programu; ukládá je Settings.Default.Save().
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string SerioveCislo
        {
            get { return (string)this["SerioveCislo"]; }
            set { this["SerioveCislo"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("True")]
        public bool AutomatickaAktivace
        {
            get { return (bool)this["AutomatickaAktivace"]; }
            set { this["AutomatickaAktivace"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool SkrytDokonceneVystupy
        {
            get { return (bool)this["SkrytDokonceneVystupy"]; }
            set { this["SkrytDokonceneVystupy"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("")]
        public string UzivJmenoPosledniho
        {
            get { return (string)this["UzivJmenoPosledniho"]; }
            set { this["UzivJmenoPosledniho"] = value; }
        }
    }
}
