using System;

namespace HTTP
{
    /// <summary>
    /// Base class of HTTP exceptions.
    /// </summary>
    public class HTTPException : Exception
    {
        /// <summary>
        /// Base for HTTP errors; it passes only the message to Exception.
        /// </summary>
        public HTTPException(string message)
            : base(message)
        {
        }
    }
}
