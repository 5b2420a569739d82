/*
 * Exercises the example programs end to end on the stub engine. A test builds a scene with
 * Scene.Start and a Program builder, then drives it with Scene.Do commands such as "type
 * Label=text", "click Caption" and "key Escape", or by calling Host.Frame directly. It then checks
 * Scene.Log, Host.Controls, PlayerPrefs or the stub SDK. The network tests talk to real loopback
 * peers: a one-request TcpListener for the HTTP client, and a node socket.io server for the socket
 * test. PlayerPrefs is kept in a file in the working directory, so saved endpoints outlast one
 * scene build.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using HTTP;
using Lego.Networking.Core;
using UnityEngine;
using Xunit;

public class ExampleTests
{
	[Fact]
	public void CameraLetterboxesAt4By3AndPillarboxesAt21By9()
	{
		Scene.Start(() => Program.BuildGame(1024, 768));
		Rect rect = Scene.Get<Camera>("Main Camera").rect;
		// At 1024x768 the rect keeps 0.75 × 768 = 576 rows, and 1024 / 576 is 16:9; the 0.125 bars
		// above and below centre it.
		Assert.Equal(new[] { 0f, 0.125f, 1f, 0.75f }, new[] { rect.x, rect.y, rect.width, rect.height });
		Scene.Start(() => Program.BuildGame(2520, 1080));
		rect = Scene.Get<Camera>("Main Camera").rect;
		// At 2520x1080, 16:9 needs 1920 columns: 1920 / 2520 ≈ 0.762 wide, and (1 − 0.762) / 2 ≈
		// 0.119 of bar on each side.
		Assert.Equal(0.119, rect.x, 3);
		Assert.Equal(0.762, rect.width, 3);
		Assert.Equal(new[] { 0f, 1f }, new[] { rect.y, rect.height });
	}

	[Fact]
	public void HeadersMatchNamesInAnyCaseButPopOnlyTheExactSpelling()
	{
		Headers headers = new Headers();
		headers.Add("Content-Type", "text/plain");
		headers.Add("content-type", "text/html");
		Assert.Equal(new[] { "text/plain", "text/html" }, headers.GetAll("CONTENT-TYPE"));
		Assert.Equal("text/plain", headers.Get("content-TYPE"));
		Assert.True(headers.Contains("Content-type"));
		headers.Set("CONTENT-TYPE", "image/png");
		headers.Add("Host", "example");
		// Pop with "host" leaves the "Host" entry, so Pop needs the exact spelling, while Get,
		// GetAll and Contains ignore case.
		headers.Pop("host");
		Assert.True(headers.Contains("Host"));
		headers.Pop("Host");
		Assert.False(headers.Contains("Host"));
		MemoryStream stream = new MemoryStream();
		headers.Write(new BinaryWriter(stream));
		// The bytes show that Set replaced both Content-Type values with one entry under the
		// spelling first added, not "CONTENT-TYPE". Only header lines are written.
		Assert.Equal("Content-Type: image/png\r\n", Encoding.ASCII.GetString(stream.ToArray()));
	}

	[Fact]
	public async Task HttpExampleGetsOverLoopbackAndRefusesAReplyThatIsNotHttp()
	{
		Task<string> request;
		Assert.Equal("HTTP/1.1 200 OK\r\n\r\nhi", Serve("HTTP/1.1 200 OK\r\n\r\nhi", out request));
		Assert.Equal("GET /x HTTP/1.1\r\nHost: 127.0.0.1\r\nConnection: close\r\n\r\n", await request);
		// A reply with no HTTP status line makes Get throw HTTPException.
		Assert.Throws<HTTPException>(() => Serve("SSH-2.0\r\n", out request));
	}

	/// <summary>A one-request loopback server: it reads the request, writes the reply and closes.</summary>
	private static string Serve(string reply, out Task<string> request)
	{
		// Port 0 lets the system choose a free port, which is read back from LocalEndpoint to give
		// to the client.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		request = Task.Run(() =>
		{
			using (TcpClient client = listener.AcceptTcpClient())
			{
				string received = "";
				byte[] buffer = new byte[1024];
				// The loop reads until the blank line that ends the headers; a GET has no body, so
				// that is the whole request.
				while (!received.EndsWith("\r\n\r\n")) { received += Encoding.ASCII.GetString(buffer, 0, client.GetStream().Read(buffer, 0, buffer.Length)); }
				client.GetStream().Write(Encoding.ASCII.GetBytes(reply));
				listener.Stop();
				return received;
			}
		});
		return HttpExample.Get("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port, "/x");
	}

	[Fact]
	public void SignInScreenKeepsTheDefaultThenSavesTypedEndpointsOnReload()
	{
		Scene.Start(Program.BuildLego);
		// The default config endpoint is stored before anything is typed, but no call endpoint is
		// stored.
		Assert.StartsWith("https://accounts.example/", PlayerPrefs.GetString("configEndpoint"));
		Assert.False(PlayerPrefs.HasKey("callEndpoint"));
		Scene.Do("type Config Endpoint=http://localhost/config", "type Call Endpoint=http://localhost/call", "type Experience:=arena", "click Reload endpoint");
		Assert.Equal("http://localhost/config", PlayerPrefs.GetString("configEndpoint"));
		Assert.Equal("http://localhost/call", PlayerPrefs.GetString("callEndpoint"));
		Assert.Equal("http://localhost/config", LEGOSDKFacade.Instance.EndpointConfiguratorURL);
		Assert.Contains("LEGOSDK SetExperience(arena)", Scene.Log);

		// After the rebuild the click still sends the saved /call endpoint rather than the one
		// just typed, so typed endpoints are used only once Reload endpoint saves them.
		Scene.Start(Program.BuildLego, true);
		Scene.Do("type Call Endpoint=http://localhost/unsaved", "click Call Endpoint");
		Assert.Contains("LEGOSDK GetRequest(http://localhost/call, application/json)", Scene.Log);
	}

	[Fact]
	public void SignInScreenButtonsReachTheSdkAndEscapeQuits()
	{
		Scene.Start(Program.BuildLego);
		// The keys are button captions and the values are the log text that each stub SDK call
		// prints with its arguments.
		Dictionary<string, string> calls = new Dictionary<string, string>
		{
			{ "Show Login", "LogIn()" }, { "Show Register", "Register()" }, { "Show Webview", "PresentGenericWebPage(http://www.shop.example)" },
			{ "CurrentUser", "GetCurrentUser(no user signed in)" }, { "Log out", "LogOutUser()" }, { "Delete Cookies", "DeleteLEGOCookies()" },
			{ "Session ID", "GetSessionID(no session)" }, { "Get Texts", "GetTexts()" }, { "Privacy Policy", "PresentPrivacyPolicy(LEGO_enUS)" },
			{ "Cookie Policy", "PresentCookiePolicy(LEGO_enUS)" }, { "Terms Of Use", "PresentTermsOfUseInLEGOApps(LEGO_enUS)" }, { "Parental Gate", "PresentParentalGate()" }
		};
		foreach (KeyValuePair<string, string> call in calls)
		{
			Scene.Do("click " + call.Key);
			Assert.Contains("LEGOSDK " + call.Value, Scene.Log);
		}
		Assert.False(Host.Quitting);
		Scene.Do("key Escape");
		Assert.True(Host.Quitting);
	}

	[Fact]
	public void OnScreenLogShowsMessagesUntilClearLogOnALargerScreen()
	{
		UnityEngine.Screen.SetResolution(2048, 1536, false);
		Scene.Start(Program.BuildLego);
		UnityEngine.Debug.Log("hello log");
		// One more frame is needed so that OnGUI draws the new log line before Host.Controls is
		// read.
		Host.Frame();
		Assert.Contains(Host.Controls, c => c.StartsWith("Label") && c.Contains("hello log"));
		// The background is expected to cover the whole enlarged 2048x1536 screen.
		Assert.Contains("Texture background " + new Rect(0, 0, 2048, 1536), Host.Controls);
		Scene.Do("click Clear Log");
		Assert.DoesNotContain(Host.Controls, c => c.Contains("hello log"));
	}

	[Fact]
	public void SocketIOExampleGetsNewsAndItsEventComesBack()
	{
		// Binding and then releasing port 0 finds a free port for the node server to listen on.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		string root = AppContext.BaseDirectory;
		// The walk goes up from the build output directory until it reaches the folder that holds
		// stubs.
		while (!Directory.Exists(Path.Combine(root, "stubs"))) { root = Path.GetDirectoryName(root.TrimEnd('/')); }
		ProcessStartInfo info = new ProcessStartInfo("node", Path.Combine(root, "stubs/socketio-server/server.js")) { RedirectStandardOutput = true };
		info.Environment["PORT"] = port.ToString();
		using (Process server = Process.Start(info))
		{
			try
			{
				// The test waits for the server's "listening" line so the client does not connect
				// before the port is bound.
				Assert.StartsWith("listening", server.StandardOutput.ReadLine());
				Scene.Start(() => Program.BuildSocketIO("http://127.0.0.1:" + port));
				// The loop allows up to 300 frames with 33 ms sleeps, about 10 s. Each frame's
				// Update drains the socket messages queued by the client thread.
				for (int i = 0; i < 300 && !Scene.Log.Contains("Received Event: news([\"boo!\"])"); i++)
				{
					Host.Frame();
					Thread.Sleep(33);
				}
				// Exactly two events are expected, in order: the greeting first, then the echoed
				// "boo!".
				Assert.Equal(new[] { "Received Event: news([{\"hello\":\"world\"}])", "Received Event: news([\"boo!\"])" }, Scene.Log);
				// The server printing "boo!" shows that the event sent from the scene reached it.
				Assert.Equal("boo!", server.StandardOutput.ReadLine());
			}
			finally
			{
				// Killing the server in finally stops the node process from outliving a failed
				// assertion.
				server.Kill();
			}
		}
	}
}
