// Stand-in for the studio's stats and house-ad server (the game's server is not part of the repository):
// a plain HTTP/1.1 server on 127.0.0.1. GET /heli/version.php (the stats path Menu.SendStat asks, whatever
// its query) answers the 7 lines of answer.txt joined by '\n' as Menu.LoadPubIcon splits them (provider,
// ad version, 3 text lines, ad URL, image URL); GET of any other .png path serves the file of that name
// beside the server (house.png, the ad's blank image). Else 404. Each request line is printed.
// Start: dotnet run --project stubs/HouseAdServer -- <port>   (port 0: any free one; it prints the port)
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

public sealed class HouseAdServer : IDisposable {
	readonly TcpListener listener;
	readonly string folder;

	/// The request targets (path and query) in the order they came.
	public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

	public int Port {
		get { return ((IPEndPoint)listener.LocalEndpoint).Port; }
	}

	public HouseAdServer(int port, string folder) {
		this.folder = folder;
		listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Task.Run(Serve);
	}

	public static void Main(string[] args) {
		HouseAdServer server = new HouseAdServer(args.Length > 0 ? int.Parse(args[0]) : 8080, AppContext.BaseDirectory);
		Console.WriteLine("House-ad server on http://127.0.0.1:" + server.Port + "/ ; point the game at it with WWW_HOST_OVERRIDES=www.studio.example=127.0.0.1:" + server.Port);
		Thread.Sleep(Timeout.Infinite);
	}

	async Task Serve() {
		while (true) {
			TcpClient client;
			try {
				client = await listener.AcceptTcpClientAsync();
			} catch (Exception) {
				return; // stopped
			}
			_ = Task.Run(() => Answer(client));
		}
	}

	void Answer(TcpClient client) {
		using (client)
		using (NetworkStream stream = client.GetStream()) {
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) {
			}
			string target = request.Length > 1 ? request[1] : "/";
			Requests.Enqueue(target);
			Console.WriteLine(request[0] + " " + target);
			string path = target.Split('?')[0];
			string file = Path.Combine(folder, Path.GetFileName(path));
			string status = "200 OK", type = "text/plain";
			byte[] body;
			if (path == "/heli/version.php") {
				body = Encoding.UTF8.GetBytes(string.Join("\n", File.ReadAllLines(Path.Combine(folder, "answer.txt"))));
			} else if (path.EndsWith(".png") && File.Exists(file)) {
				body = File.ReadAllBytes(file);
				type = "image/png";
			} else {
				status = "404 Not Found";
				body = Encoding.ASCII.GetBytes("not found");
			}
			stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type
				+ "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n"));
			stream.Write(body);
		}
	}

	public void Dispose() {
		listener.Stop();
	}
}
