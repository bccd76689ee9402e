// Part of the BlazorWebView stand-in: where Android's WebView would show the page, ASP.NET Core
// serves it on 127.0.0.1 (port: the WEBVIEW_PORT environment variable, default 5080) to any browser.
// Files come from the WebViewManager (the host page's folder, the build's static web assets and
// _framework/blazor.webview.js); the page's messages travel on a WebSocket, which a script injected
// into the host page plugs into window.external before it starts Blazor.
using System.Net.WebSockets;
using System.Text;
using System.Threading.Channels;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.Logging;

namespace Microsoft.AspNetCore.Components.WebView.Maui;

sealed class WebSocketWebViewManager : WebViewManager
{
	const string Bridge = """
		<script>
		(function () {
			var socket = new WebSocket('ws://' + location.host + '/_webview'), pending = [], receivers = [];
			window.external = window.external || {};
			window.external.sendMessage = function (m) { socket.readyState === 1 ? socket.send(m) : pending.push(m); };
			window.external.receiveMessage = function (f) { receivers.push(f); };
			socket.onopen = function () { pending.splice(0).forEach(function (m) { socket.send(m); }); };
			socket.onmessage = function (e) { receivers.forEach(function (f) { f(e.data); }); };
			socket.onclose = function () { document.title = 'Disconnected'; };
			window.addEventListener('load', function () { Blazor.start(); });
		})();
		</script>
		""";

	static readonly Uri AppBaseUri = new($"http://127.0.0.1:{Environment.GetEnvironmentVariable("WEBVIEW_PORT") ?? "5080"}/");

	readonly Android.Webkit.WebView webView;
	readonly WebApplication server;
	Channel<string>? outgoing;

	public WebSocketWebViewManager(Android.Webkit.WebView webView, IServiceProvider services, Dispatcher dispatcher,
		IFileProvider fileProvider, JSComponentConfigurationStore jsComponents, string hostPageRelativePath)
		: base(services, dispatcher, AppBaseUri, fileProvider, jsComponents, hostPageRelativePath)
	{
		this.webView = webView;
		var builder = WebApplication.CreateSlimBuilder();
		builder.Logging.SetMinimumLevel(LogLevel.Warning);
		builder.WebHost.UseUrls(AppBaseUri.ToString());
		server = builder.Build();
		server.UseWebSockets();
		server.Run(context => context.WebSockets.IsWebSocketRequest ? ConnectPageAsync(context) : ServeFileAsync(context));
		server.StartAsync().GetAwaiter().GetResult();
	}

	protected override void NavigateCore(Uri absoluteUri)
	{
		webView.Url = absoluteUri.ToString();
		Console.WriteLine($"[webview] open {absoluteUri} in a browser");
	}

	protected override void SendMessage(string message) => outgoing?.Writer.TryWrite(message);

	async Task ServeFileAsync(HttpContext context)
	{
		var uri = new Uri(AppBaseUri, context.Request.Path + context.Request.QueryString);
		// Addresses without a file extension are the app's routes: they get the host page.
		TryGetResponseContent(uri.ToString(), !Path.HasExtension(uri.AbsolutePath), out var status, out _,
			out var content, out var headers);
		context.Response.StatusCode = status;
		foreach (var (name, value) in headers)
			context.Response.Headers[name] = value;
		await using (content)
		{
			if (!context.Response.ContentType!.StartsWith("text/html"))
			{
				await content.CopyToAsync(context.Response.Body);
				return;
			}
			var page = await new StreamReader(content).ReadToEndAsync();
			context.Response.Headers.ContentLength = null;
			await context.Response.WriteAsync(page.Replace("</head>", Bridge + "</head>"));
		}
	}

	/// <summary>One page at a time, as in a WebView: a new one (a reload) takes the messages over.</summary>
	async Task ConnectPageAsync(HttpContext context)
	{
		using var socket = await context.WebSockets.AcceptWebSocketAsync();
		var channel = outgoing = Channel.CreateUnbounded<string>();
		var sending = Task.Run(async () =>
		{
			await foreach (var message in channel.Reader.ReadAllAsync())
				await socket.SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, default);
		});
		var buffer = new byte[64 * 1024];
		var message = new MemoryStream();
		try
		{
			while (socket.State == WebSocketState.Open)
			{
				var received = await socket.ReceiveAsync(buffer, default);
				if (received.MessageType == WebSocketMessageType.Close) break;
				message.Write(buffer, 0, received.Count);
				if (!received.EndOfMessage) continue;
				MessageReceived(AppBaseUri, Encoding.UTF8.GetString(message.GetBuffer(), 0, (int)message.Length));
				message.SetLength(0);
			}
			channel.Writer.TryComplete();
			await sending;
		}
		catch (WebSocketException)
		{
			// A closed tab or a reload drops the socket without a close handshake.
			channel.Writer.TryComplete();
		}
	}

	protected override async ValueTask DisposeAsyncCore()
	{
		await server.StopAsync();
		await base.DisposeAsyncCore();
	}
}
