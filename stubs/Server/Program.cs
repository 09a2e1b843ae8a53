// Stands in for the game's web server (UploadGameData.php, UploadScreenshots.php) and the stats
// host (PilotIDCheck.php), which can't be had here. It listens on 127.0.0.1 at the port it is
// given, takes any host's request as a proxy target (http_proxy=http://127.0.0.1:PORT), prints
// each request's path, query and form fields (for a file: its field, name, length and, read as
// a PNG, its width and height) and answers 200.
using System;
using System.Buffers.Binary;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

WebApplication app = WebApplication.Create(new[] { "--Logging:LogLevel:Microsoft.AspNetCore=Warning" });
app.Urls.Add("http://127.0.0.1:" + args[0]);
app.Run(async context =>
{
	HttpRequest request = context.Request;
	Console.WriteLine(request.Method + " " + request.Host + request.Path + request.QueryString);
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
