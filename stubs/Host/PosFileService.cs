// Stand-in of the POS file service, a server that cannot be had here: SOAP 1.1 over HTTP on
// 127.0.0.1, with the operation that the app calls. SaveFile writes each block at its place
// (BlockNumber x BlockSize) in a file of that name under the folder the service is given.
using System.ServiceModel;
using SoapCore;

[ServiceContract(Namespace = "http://www.caldelia.com/")]
public interface IPosFileService
{
	[OperationContract(Action = "http://www.caldelia.com/SaveFile")]
	bool SaveFile(byte[] docbinaryarray, string FileName, int BlockNumber, int BlockSize);
}

public sealed class PosFileService(string folder) : IPosFileService
{
	public bool SaveFile(byte[] docbinaryarray, string FileName, int BlockNumber, int BlockSize)
	{
		var path = Path.Combine(Directory.CreateDirectory(folder).FullName, Path.GetFileName(FileName));
		using var file = new FileStream(path, BlockNumber == 0 ? FileMode.Create : FileMode.OpenOrCreate);
		file.Position = (long)BlockNumber * BlockSize;
		file.Write(docbinaryarray);
		return true;
	}

	/// <summary>Serves the service on 127.0.0.1 and answers its address.</summary>
	public static string Start(string port, string folder)
	{
		var builder = WebApplication.CreateSlimBuilder();
		builder.Logging.SetMinimumLevel(LogLevel.Warning);
		builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
		builder.Services.AddSoapCore();
		builder.Services.AddSingleton<IPosFileService>(new PosFileService(folder));
		var app = builder.Build();
		((IApplicationBuilder)app).UseSoapEndpoint<IPosFileService>("/POSLSService.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
		app.StartAsync().GetAwaiter().GetResult();
		return $"http://127.0.0.1:{port}/POSLSService.asmx (files in {folder})";
	}
}
