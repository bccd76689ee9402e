// Stand-in for Mono.Android as this app uses it: only the types and members that the app calls.
// Android's storage is real folders under the root that the environment variable ANDROID_STORAGE
// names (default: android-storage under the working directory); the tone generator and the media
// scanner, which are devices and system services, write what they do to the console.
namespace Android.Runtime
{
	public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
}

namespace Java.Lang
{
	public class Object
	{
	}
}

namespace Java.IO
{
	public class File(string path) : Java.Lang.Object
	{
		public string AbsolutePath { get; } = Path.GetFullPath(path);
	}
}

namespace Android.OS
{
	public sealed class Bundle : Java.Lang.Object
	{
	}

	public static class Environment
	{
		public const string DirectoryDownloads = "Download";

		/// <summary>The folder that ANDROID_STORAGE names stands for the device's shared storage.</summary>
		internal static string StorageRoot =>
			System.Environment.GetEnvironmentVariable("ANDROID_STORAGE") is { Length: > 0 } root
				? root
				: Path.Combine(System.Environment.CurrentDirectory, "android-storage");

		public static Java.IO.File GetExternalStoragePublicDirectory(string type) =>
			new(Directory.CreateDirectory(Path.Combine(StorageRoot, type)).FullName);
	}

	public static class SystemClock
	{
		public static void Sleep(long ms) => Thread.Sleep(TimeSpan.FromMilliseconds(ms));
	}
}

namespace Android.Content
{
	public class Context : Java.Lang.Object
	{
		/// <summary>Android/data/PACKAGE/files on the shared storage, as Android lays it out.</summary>
		public Java.IO.File GetExternalFilesDir(string? type) =>
			new(Directory.CreateDirectory(Path.Combine(Android.OS.Environment.StorageRoot, "Android", "data",
				"com.caldelia.count", "files", type ?? "")).FullName);
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges
	{
		Orientation = 0x80, ScreenLayout = 0x100, UiMode = 0x200, ScreenSize = 0x400, SmallestScreenSize = 0x800,
		Density = 0x1000
	}
}

namespace Android.App
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ApplicationAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string? Theme { get; set; }
		public bool MainLauncher { get; set; }
		public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
	}

	public class Application : Android.Content.Context
	{
		public static Android.Content.Context Context { get; private set; } = new();

		protected Application(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) => Context = this;

		public virtual void OnCreate()
		{
		}
	}

	public class Activity : Android.Content.Context
	{
		protected virtual void OnCreate(Android.OS.Bundle? savedInstanceState)
		{
		}

		/// <summary>What Android's Instrumentation calls to create the activity.</summary>
		public void PerformCreate(Android.OS.Bundle? savedInstanceState) => OnCreate(savedInstanceState);
	}
}

namespace Android.Net
{
	public sealed class Uri(string path) : Java.Lang.Object
	{
		public override string ToString() => path;
	}
}

namespace Android.Media
{
	public enum Stream { Notification = 5 }

	public enum Tone { PropBeep = 27, PropBeep2 = 28, CdmaAlertCallGuard = 93 }

	/// <summary>The speaker is a device: the tone played is written to the console.</summary>
	public sealed class ToneGenerator(Stream streamType, int volume) : Java.Lang.Object
	{
		public bool StartTone(Tone toneType)
		{
			Console.WriteLine($"[tone] {toneType} on {streamType} at volume {volume}");
			return true;
		}

		public void Release()
		{
		}
	}

	/// <summary>The media scanner service: it reports the file scanned and calls its client back.</summary>
	public sealed class MediaScannerConnection(Android.Content.Context context, MediaScannerConnection.IMediaScannerConnectionClient client)
		: Java.Lang.Object
	{
		public interface IOnScanCompletedListener
		{
			void OnScanCompleted(string path, Android.Net.Uri uri);
		}

		public interface IMediaScannerConnectionClient : IOnScanCompletedListener
		{
			void OnMediaScannerConnected();
		}

		public void Connect() => client.OnMediaScannerConnected();

		public void ScanFile(string path, string? mimeType)
		{
			Console.WriteLine($"[media scanner] {path}");
			client.OnScanCompleted(path, new Android.Net.Uri("file://" + path));
		}

		public void Disconnect()
		{
		}
	}
}

namespace Android.Webkit
{
	/// <summary>The platform view of the BlazorWebView; the page itself is shown by any browser.</summary>
	public class WebView : Java.Lang.Object
	{
		public string? Url { get; set; }
	}

	/// <summary>Keeps the cookie settings that the app makes.</summary>
	public sealed class CookieManager : Java.Lang.Object
	{
		readonly HashSet<WebView> thirdPartyAllowed = [];
		bool accept = true;

		public static CookieManager Instance { get; } = new();
		public static bool AllowFileSchemeCookies() => false;

		public bool AcceptCookie() => accept;
		public void SetAcceptCookie(bool value) => accept = value;
		public bool AcceptThirdPartyCookies(WebView? webview) => webview != null && thirdPartyAllowed.Contains(webview);

		public void SetAcceptThirdPartyCookies(WebView? webview, bool value)
		{
			if (webview == null) return;
			if (value) thirdPartyAllowed.Add(webview);
			else thirdPartyAllowed.Remove(webview);
		}

		public void Flush()
		{
		}
	}
}

namespace Android.Widget
{
	/// <summary>ContentService imports the namespace; nothing in it is called.</summary>
	public class Toast : Java.Lang.Object
	{
	}
}

namespace _Microsoft.Android.Resource.Designer
{
	/// <summary>The base of the generated Resource class; the app names no resource id.</summary>
	public class ResourceConstant
	{
	}
}
