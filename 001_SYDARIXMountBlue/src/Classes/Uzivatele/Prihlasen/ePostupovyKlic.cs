namespace SYDARIX.MountBlue.Classes.Uzivatele.Prihlasen
{
    /// <summary>
    /// Výsledek načtení postupového klíče.
    /// </summary>
    internal enum ePostupovyKlic : byte
    {
        // Postup byl přenesen
        OK,
        // Není to klíč, je z jiné školy, nebo takové cvičení není
        spatny,
        // Klíč vznikl doma, zde jej nelze načíst
        zDomu,
        // Klíč ukazuje na dřívější cvičení než aktuální
        mensiNez,
        // Klíč ukazuje na aktuální cvičení
        stejny
    }
}
