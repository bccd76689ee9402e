using Android.Runtime;
using Looper = Android.OS.Looper;

namespace FendeTia.Tests;

public class ExitTests
{
	[Fact]
	public void ExitEndsTheMainThreadAndSoTheProgram()
	{
		Environment.SetEnvironmentVariable("ANDROID_STORAGE", Directory.CreateTempSubdirectory("caldelia").FullName);
		// The host runs the app on this thread until it ends; NavMenu's Exit quits the application.
		var main = new Thread(() => Looper.Loop(() =>
		{
			new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
			Application.Current!.Quit();
		}));
		main.Start();

		Assert.True(main.Join(TimeSpan.FromSeconds(30)));
	}
}
