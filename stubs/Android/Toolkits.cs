// Stand-ins for two packages that are not served: CommunityToolkit.Maui (the builder call and the
// page registration the app makes) and BarcodeScanning.Native.Maui. The camera is a device: while a
// CameraView is enabled, each line on standard input is what its lens reads, raised as a barcode.
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;

namespace CommunityToolkit.Maui
{
	public static class AppBuilderExtensions
	{
		public static MauiAppBuilder UseMauiCommunityToolkit(this MauiAppBuilder builder) => builder;
	}

	public static class ServiceCollectionExtensions
	{
		/// <summary>Registers the page and its view model as singletons, and the page under the route.</summary>
		public static IServiceCollection AddSingletonWithShellRoute<TView, TViewModel>(this IServiceCollection services, string route)
			where TView : NavigableElement where TViewModel : class
		{
			services.AddSingleton<TView>();
			services.AddSingleton<TViewModel>();
			Routing.RegisterRoute(route, typeof(TView));
			return services;
		}
	}
}

namespace BarcodeScanning
{
	public static class AppBuilderExtensions
	{
		public static MauiAppBuilder UseBarcodeScanning(this MauiAppBuilder builder) => builder;
	}

	public static class Methods
	{
		public static Task<bool> AskForRequiredPermissionAsync() => Task.FromResult(true);
	}

	public enum CaptureQuality { Lowest, Low, Medium, High, Highest }

	[Flags]
	public enum BarcodeFormats
	{
		None = 0, Code128 = 1, Code39 = 2, Code93 = 4, CodaBar = 8, DataMatrix = 16, Ean13 = 32, Ean8 = 64, Itf = 128,
		QRCode = 256, Upca = 512, Upce = 1024, Pdf417 = 2048, Aztec = 4096, All = 0xFFFF
	}

	public sealed class BarcodeResult
	{
		public string RawValue { get; init; } = string.Empty;
	}

	public sealed class OnDetectionFinishedEventArg : EventArgs
	{
		public HashSet<BarcodeResult> BarcodeResults { get; init; } = [];
	}

	public class CameraView : View
	{
		static readonly List<CameraView> enabled = [];
		static Thread? lens;

		public bool VibrationOnDetected { get; set; }
		public bool CaptureNextFrame { get; set; }
		public CaptureQuality CaptureQuality { get; set; }
		public bool TapToFocusEnabled { get; set; }
		public BarcodeFormats BarcodeSymbologies { get; set; }
		public bool TorchOn { get; set; }

		public event EventHandler<OnDetectionFinishedEventArg>? OnDetectionFinished;

		public bool CameraEnabled
		{
			get { lock (enabled) return enabled.Contains(this); }
			set
			{
				lock (enabled)
				{
					enabled.Remove(this);
					if (!value) return;
					enabled.Add(this);
					if (lens is { IsAlive: true }) return;
					lens = new Thread(ReadLens) { IsBackground = true, Name = "camera" };
					lens.Start();
				}
			}
		}

		static void ReadLens()
		{
			while (Console.In.ReadLine() is { } line)
			{
				CameraView[] seeing;
				lock (enabled) seeing = [.. enabled];
				foreach (var camera in seeing)
					camera.OnDetectionFinished?.Invoke(camera, new() { BarcodeResults = [new() { RawValue = line }] });
			}
		}
	}
}
