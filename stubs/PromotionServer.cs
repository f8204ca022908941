// Stand-in for the promotion server: a small HTTP server on 127.0.0.1 that answers
// /promotion/v0/moregame with the catalogue file promotion/moregame.json and serves the PNG icons
// that it names under /promotion/icons/ from promotion/. The game's URLs name a host that does not exist
// here; with http_proxy pointing at this server, requests arrive in absolute form and are answered
// by path. Each request is logged on standard error.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

public class PromotionServer
{
	readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
	readonly string folder;

	public PromotionServer(string folder)
	{
		this.folder = folder;
		listener.Start();
		Task.Run(Serve);
	}

	public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

	async Task Serve()
	{
		while (true)
		{
			TcpClient client = await listener.AcceptTcpClientAsync();
			_ = Task.Run(() => Answer(client));
		}
	}

	void Answer(TcpClient client)
	{
		using (client)
		using (NetworkStream stream = client.GetStream())
		{
			StreamReader reader = new StreamReader(stream, Encoding.ASCII);
			string[] request = (reader.ReadLine() ?? "").Split(' ');
			while (!string.IsNullOrEmpty(reader.ReadLine())) { }
			string target = request.Length > 1 ? request[1] : "/";
			string path = target.StartsWith("/") ? target.Split('?')[0] : new Uri(target).AbsolutePath;
			string name = path == "/promotion/v0/moregame" ? "moregame.json" : path.StartsWith("/promotion/icons/") ? Path.GetFileName(path) : "";
			string file = Path.Combine(folder, name);
			byte[] body = name != "" && File.Exists(file) ? File.ReadAllBytes(file) : null;
			string head = body == null ? "HTTP/1.1 404 Not Found" : "HTTP/1.1 200 OK";
			body = body ?? Encoding.ASCII.GetBytes("not found");
			string type = file.EndsWith(".png") ? "image/png" : "application/json";
			byte[] header = Encoding.ASCII.GetBytes(head + "\r\nContent-Type: " + type + "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
			stream.Write(header, 0, header.Length);
			stream.Write(body, 0, body.Length);
			Console.Error.WriteLine("promotion " + request[0] + " " + target + " " + head.Substring(9));
		}
	}
}
