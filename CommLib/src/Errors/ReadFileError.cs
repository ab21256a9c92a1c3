/*
 * Serializable exception whose sole constructor forwards a message to
 * SerialCommunicationException.
 */
using System;

namespace CommLib.Errors
{
    [Serializable]
    public class ReadFileError : SerialCommunicationException
    {
        public ReadFileError(string message)
            : base(message)
        {
        }
    }
}
