namespace UST100.Communication
{
    /// <summary>
    /// Root of the program's transports.
    /// </summary>
    public class CommunicationBase
    {
    }
}
