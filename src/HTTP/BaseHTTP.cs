/*
 * Shares the CR LF line terminator with subclasses.
 */
namespace HTTP
{
    public class BaseHTTP
    {
        protected static byte[] EOL = {13, 10};
    }
}
