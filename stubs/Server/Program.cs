// Stands in for the game's web server (UploadGameData.php, UploadScreenshots.php) and the stats
// host (PilotIDCheck.php), which can't be had here. It listens on 127.0.0.1 at the port it is
// given, takes any host's request as a proxy target (http_proxy=http://127.0.0.1:PORT), prints
// each request's scheme, host, path, query and form fields (for a file: its field, name, length
// and, read as a PNG, its width and height) and answers 200. Given a certificate file (PFX)
// after the port, it also takes https requests (https_proxy=http://127.0.0.1:PORT): it answers
// their CONNECT and ends the TLS in the tunnel with that certificate.
using System;
using System.Buffers;
using System.Buffers.Binary;
using System.IO.Pipelines;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

WebApplicationBuilder builder = WebApplication.CreateBuilder(new[] { "--Logging:LogLevel:Microsoft.AspNetCore=Warning" });
WebApplication app = null;
builder.WebHost.ConfigureKestrel(kestrel =>
{
	if (args.Length > 1)
	{
		kestrel.Listen(IPAddress.Loopback, 0, tls => tls.UseHttps(X509CertificateLoader.LoadPkcs12FromFile(args[1], null)));
	}
	kestrel.Listen(IPAddress.Loopback, int.Parse(args[0]), proxy => proxy.Use(next => async connection =>
	{
		PipeReader input = connection.Transport.Input;
		ReadResult read = await input.ReadAsync();
		if (args.Length < 2 || !Encoding.ASCII.GetString(read.Buffer.ToArray()).StartsWith("CONNECT "))
		{
			input.AdvanceTo(read.Buffer.Start);
			await next(connection);
			return;
		}
		input.AdvanceTo(read.Buffer.End);
		await connection.Transport.Output.WriteAsync(Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n"));
		using TcpClient tunnel = new TcpClient();
		await tunnel.ConnectAsync(IPAddress.Loopback, new Uri(app.Urls.First(url => url.StartsWith("https:"))).Port);
		await Task.WhenAny(input.CopyToAsync(tunnel.GetStream()), tunnel.GetStream().CopyToAsync(connection.Transport.Output));
	}));
});
app = builder.Build();
app.Run(async context =>
{
	HttpRequest request = context.Request;
	Console.WriteLine(request.Method + " " + request.Scheme + "://" + request.Host + request.Path + request.QueryString);
	if (request.HasFormContentType)
	{
		IFormCollection form = await request.ReadFormAsync();
		foreach (var field in form)
		{
			Console.WriteLine("  " + field.Key + "=" + field.Value);
		}
		foreach (IFormFile file in form.Files)
		{
			byte[] head = new byte[24];
			await file.OpenReadStream().ReadAtLeastAsync(head, 24, false);
			Console.WriteLine("  " + file.Name + ": " + file.FileName + ", " + file.Length + " bytes, PNG "
				+ BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(16)) + "x" + BinaryPrimitives.ReadInt32BigEndian(head.AsSpan(20)));
		}
	}
});
app.Run();
