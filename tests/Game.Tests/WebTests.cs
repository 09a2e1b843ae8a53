using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The server stand-in, run on 127.0.0.1 at a free port that http_proxy and https_proxy point the
/// game's requests at. Its https certificate, for the game's host, is trusted for the test run.
/// </summary>
public sealed class ServerStandIn : IDisposable
{
	static int port;
	readonly Process server;
	readonly StringBuilder printed = new StringBuilder();
	readonly X509Certificate2 certificate;
	readonly X509Store trusted = new X509Store(StoreName.Root, StoreLocation.CurrentUser);
	readonly string certificateFile = Path.GetTempFileName();

	[ModuleInitializer]
	internal static void PointTheProxyHere()
	{
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		Environment.SetEnvironmentVariable("https_proxy", "http://127.0.0.1:" + port);
	}

	public ServerStandIn()
	{
		string config = Path.GetFileName(Path.GetDirectoryName(AppContext.BaseDirectory.TrimEnd('/')));
		string dll = Path.Combine(AppContext.BaseDirectory, "../../../../../stubs/Server/bin", config, "net10.0/Server.dll");
		CertificateRequest request = new CertificateRequest("CN=www.dorverix.com", RSA.Create(2048), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
		SubjectAlternativeNameBuilder names = new SubjectAlternativeNameBuilder();
		names.AddDnsName("www.dorverix.com");
		request.CertificateExtensions.Add(names.Build());
		certificate = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
		File.WriteAllBytes(certificateFile, certificate.Export(X509ContentType.Pkcs12));
		trusted.Open(OpenFlags.ReadWrite);
		trusted.Add(certificate);
		server = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" " + port + " \"" + certificateFile + "\"") { RedirectStandardOutput = true });
		server.OutputDataReceived += (sender, e) => { lock (printed) printed.AppendLine(e.Data); };
		server.BeginOutputReadLine();
		WaitFor("Now listening");
	}

	/// <summary>Runs frames, so the game's coroutines go on, until the server has printed the text.</summary>
	public string WaitFor(string text)
	{
		for (int i = 0; i < 500; i++)
		{
			lock (printed)
			{
				if (printed.ToString().Contains(text))
				{
					return printed.ToString();
				}
			}
			Engine.Frame(1.0f / 60.0f);
			Thread.Sleep(20);
		}
		throw new TimeoutException("the server stand-in printed no " + text + ":\n" + printed);
	}

	public void Dispose()
	{
		server.Kill();
		server.WaitForExit();
		trusted.Remove(certificate);
		trusted.Close();
		File.Delete(certificateFile);
	}
}

public class WebTests : GameTest, IClassFixture<ServerStandIn>
{
	readonly ServerStandIn server;

	public WebTests(ServerStandIn server)
	{
		this.server = server;
		StartScene();
	}

	[Fact]
	public void PingsSendThePilotIdOnLoadAndTheProgressOnSave()
	{
		WriteUtilData(2, 0, 0, 0, 30, 0, (byte)'P', (byte)'I', (byte)'L', (byte)'O', (byte)'T', (byte)'1', (byte)'2', (byte)'3', (byte)'4', (byte)'5');
		StartScene();
		FileIO_script.SaveNewHomeGame(0, "Ann");
		FileIO_script.LoadHomeGame(0);
		server.WaitFor("PilotIDCheck.php?PilotID=PILOT12345&mode=GameStart");

		FileIO_script.SetTimeserStats_Finished(2);
		FileIO_script.SaveGame(true);
		server.WaitFor("PilotIDCheck.php?PilotID=PILOT12345&mode=GameEnd&LoggedTime=0&Timezer=G3s\n");
	}

	[Fact]
	public void ProgressIsPostedWithTheIdsTheServerGave()
	{
		GB.webGame = true;
		FileIO_script.SaveNewHomeGame(0, "Ann");
		FileIO_script.LoadHomeGame(0);
		string ids = "SchoolID=" + InternetIO_script.GetSchoolID() + "\n  ClassID=" + InternetIO_script.GetClassID() + "\n  GameID=" + InternetIO_script.GetStudentID();
		FileIO_script.SetWhichCheckpointReached(3);
		server.WaitFor("POST https://www.dorverix.com/UploadGameData.php\n  Checkpoint=3\n  " + ids + "\n");

		InternetIO_script.s_InternetIO_script.ReceiveTheGame("game 1");
		FileIO_script.IncrementFactPair_Attempts(6, 7);
		server.WaitFor("FactPair=1\n  Timeser=6\n  Timesee=7\n  Attempts=1\n  SchoolID=1\n  ClassID=1\n  GameID=1\n");
	}

	[Fact]
	public void ScreenShotIsUploadedAsAPngOfTheScreen()
	{
		InternetIO_script.UploadScreenShot();
		server.WaitFor("POST https://www.dorverix.com/UploadScreenshots.php\n  fileUpload: ScreenShot.png, ");
		server.WaitFor(" bytes, PNG 1024x768\n");
		Assert.True(SpinWait.SpinUntil(() => { Engine.Frame(FrameTime); return output.ToString().Contains("Finished Uploading Screenshot"); }, 5000));
	}
}
