using System.IO;
using System.Text;
using HTTP;

/// <summary>
/// The HTTP library's example: one GET over an HttpConnection, the reply read to its end.
/// </summary>
public class HttpExample : BaseHTTP
{
	public static string Get(string host, int port, string path)
	{
		using (HttpConnection connection = new HttpConnection { host = host, port = port })
		{
			connection.Connect();
			connection.stream = connection.client.GetStream();
			BinaryWriter writer = new BinaryWriter(connection.stream);
			writer.Write(Encoding.ASCII.GetBytes("GET " + path + " HTTP/1.1"));
			writer.Write(EOL);
			Headers headers = new Headers();
			headers.Add("Host", host);
			headers.Add("Connection", "close");
			headers.Write(writer);
			writer.Write(EOL);
			string reply = new StreamReader(connection.stream).ReadToEnd();
			if (!reply.StartsWith("HTTP/")) { throw new HTTPException("Not an HTTP reply: " + reply); }
			return reply;
		}
	}
}
