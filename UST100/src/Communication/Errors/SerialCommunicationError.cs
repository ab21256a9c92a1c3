using System;

namespace UST100.Communication.Errors
{
    #region SerialCommunicationError Exception
    /// <summary>
    /// SerialCommunicationError is an application specific error to represent port communication issues
    /// </summary>
    public class SerialCommunicationError : Exception
    {
        /// <summary>
        /// Only this code is shown by ToString; the base Message is not set by this constructor.
        /// </summary>
        private string errCode;

        /// <summary>
        /// Constructs a new SerialCommunicationError exception specifying the error code as additional context information
        /// </summary>
        public SerialCommunicationError(string err)
        {
            this.errCode = err;
        }
        /// <summary>
        /// Returns the error code held by this exception instance
        /// </summary>
        public override string ToString()
        {
            return errCode;
        }
    }
    #endregion //SerialCommunicationError Exception
}
