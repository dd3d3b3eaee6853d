using System;
using System.IO;


namespace SYDARIX.MountBlue.Classes.Uzivatele
{
    public static class SlozkaData
    {
        /// <summary>
        /// pripona souboru uzivatele
        /// </summary>
        public const string PriponaUzivatele = ".mbu";
        /// <summary>
        /// pripona souboru historie
        /// </summary>
		public const string PriponaHistorie = ".mbh";
        /// <summary>
        /// pripona souboru historie pro obnovu dat
        /// </summary>
		public const string PriponaHistorieXml = ".xml";
        /// <summary>
        /// pripona souboru avataru
        /// </summary>
        public const string PriponaAvatar = ".jpg";
        /// <summary>
        /// jmeno souboru ukladajiciho informace pro vsechny tridy
        /// </summary>
		public const string SouborTridy = "tridy.mbt";
		/// <summary>
		/// Gives "*.mbu", the search pattern for user files.
		/// </summary>
		public const string FiltrUzivatelu = "*" + PriponaUzivatele;
        /// <summary>
        /// postfix plny nahrazovanych souboru
        /// </summary>
		public const string PostfixDocasnehoSouboru = "t";
        /// <summary>
        /// postfix zalozniho nebo obnovenho souboru
        /// </summary>
		public const string PostfixZaloznihoSouboru = "z";
        /// <summary>
        /// slozka pro ukladani souboru smazanych uzivatelu
        /// </summary>
        public const string slozkaSmazaniUzivatele = "smazani_uzivatele";
        /// <summary>
        /// slozka pro ukladani uzivatelu
        /// </summary>
        public const string slozkaUzivatele = "uzivatele";

		private static String sCestaData;
		private static String sCestaUzivatele;
        private static string sCestaSmazaniUzivatele;

		/// <summary>
		/// Must be called before any path getter is used; until then they return null.
		/// </summary>
		public static bool NastavitCestu(string slozkaData)
		{
			SlozkaData.sCestaData = slozkaData;
			sCestaUzivatele = Path.Combine(slozkaData, slozkaUzivatele);
            sCestaSmazaniUzivatele = Path.Combine(slozkaData, slozkaSmazaniUzivatele);
            // && binds tighter than ||, so this reads (users ok && deleted exists) || create
            // deleted; when the deleted folder exists the users folder is still created or checked
            // first, otherwise the users check is skipped entirely.
            return (Directory.Exists(sCestaUzivatele) || Directory.CreateDirectory(sCestaUzivatele).Exists)
                && Directory.Exists(sCestaSmazaniUzivatele)
                || Directory.CreateDirectory(sCestaSmazaniUzivatele).Exists;
		}

		public static string CestaData
		{
			get { return sCestaData; }
		}

        public static string CestaUzivatele
        {
			get { return sCestaUzivatele; }
		}

        public static string CestaSmazaniUzivatele
        {
            get { return sCestaSmazaniUzivatele; }
        }

		public static string[] SouboryUzivatelu()
		{
            // Throws if the users folder does not exist.
            return Directory.GetFiles(CestaUzivatele, FiltrUzivatelu);
		}

	}
}
