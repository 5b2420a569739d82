/*
 * Holds one TCP connection's endpoint, client and stream. Set host and port before Connect, and
 * assign stream before Dispose, which disposes it first.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;

namespace HTTP
{
    public class HttpConnection: IDisposable
    {
        public string host;
        public int port;

        public TcpClient client;
        public Stream stream;

        public void Connect() 
        {
            client = new TcpClient();
            client.Connect(host, port);
        }
        
        public void Dispose()
        {
            stream.Dispose();

            client.Client.Close();
            client.Close();
        }
        
    }
}
