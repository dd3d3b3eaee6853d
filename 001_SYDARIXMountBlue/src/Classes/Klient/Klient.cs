namespace SYDARIX.MountBlue.Classes.Klient
{
    /// <summary>
    /// Stanice tohoto programu; domácí verze ji má ve vlastním procesu.
    /// </summary>
    internal static class Klient
    {
        internal static Stanice Stanice { get; set; }
    }
}
