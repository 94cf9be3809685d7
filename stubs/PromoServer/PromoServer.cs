// Stand-in for the cross-promotion server, which can't be reached from here: a small HTTP program
// on 127.0.0.1. It answers the game's POST of appId with the ads that ads.json keeps for that app
// id, in the JSON that the game's CrossPromoJSON reads, image addresses made absolute (an unknown
// app id gets none), and serves the ad images and offer icons in images/, blank placeholder PNGs.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public static class PromoServer
{
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8765;
		Start(port);
		Console.WriteLine("Cross-promotion server stand-in on http://127.0.0.1:" + port);
		Thread.Sleep(Timeout.Infinite);
	}

	public static HttpListener Start(int port)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Task.Run(() => Serve(listener, port));
		return listener;
	}

	static async Task Serve(HttpListener listener, int port)
	{
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try
			{
				context = await listener.GetContextAsync();
			}
			catch (Exception)
			{
				return;
			}
			Answer(context, port);
		}
	}

	static void Answer(HttpListenerContext context, int port)
	{
		string path = context.Request.Url.AbsolutePath;
		string folder = AppContext.BaseDirectory;
		byte[] body = null;
		if (context.Request.HttpMethod == "POST" && path.EndsWith("/get_android_ad"))
		{
			string form = new StreamReader(context.Request.InputStream).ReadToEnd();
			string appId = HttpUtility.ParseQueryString(form)["appId"] ?? "";
			JsonElement ads;
			string json = JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, "ads.json"))).RootElement.TryGetProperty(appId, out ads)
				? JsonSerializer.Serialize(ads).Replace("\"/images/", "\"http://127.0.0.1:" + port + "/images/")
				: "{}";
			body = Encoding.UTF8.GetBytes(json);
			context.Response.ContentType = "application/json";
		}
		else if (path.StartsWith("/images/") && File.Exists(Path.Combine(folder, "images", Path.GetFileName(path))))
		{
			body = File.ReadAllBytes(Path.Combine(folder, "images", Path.GetFileName(path)));
			context.Response.ContentType = "image/png";
		}
		if (body == null)
		{
			context.Response.StatusCode = 404;
			body = new byte[0];
		}
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}
}
