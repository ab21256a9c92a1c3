/*
 * Root of the message types; messageLength starts at 0 until a subclass sets it.
 */
namespace UST100.Messages
{
    public abstract class CommunicationPacket
    {
        protected int messageLength = 0;
    }
}
