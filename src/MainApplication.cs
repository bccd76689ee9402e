/*
 * Android application class; the runtime creates it through the JNI handle constructor, and app
 * building is delegated to MauiProgram.
 */
using Android.App;
using Android.Runtime;

namespace FendeTia;

[Application]
public class MainApplication : MauiApplication
{
	public MainApplication(IntPtr handle, JniHandleOwnership ownership)
		: base(handle, ownership)
	{
	}

	protected override MauiApp CreateMauiApp() => MauiProgram.CreateMauiApp();
}
