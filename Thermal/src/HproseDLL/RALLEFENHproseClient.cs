namespace HproseDLL
{
    /// <summary>
    /// Client of the image server. The main window keeps a field of this type but its server
    /// functions have no entry point, so no call is made through it and it has no members.
    /// </summary>
    public class RALLEFENHproseClient
    {
    }
}
