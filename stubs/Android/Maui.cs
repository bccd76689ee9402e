// Stand-in for MAUI's Android-only types, MauiApplication and MauiAppCompatActivity. They do here
// what MAUI does on Android: the application builds the MauiApp and gets its handler, the activity
// creates the window and gives it, its page and the page's content their handlers. The platform
// objects behind the handlers are these stand-ins; nothing is drawn.
using Android.OS;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Platform;

namespace Microsoft.Maui;

public abstract class MauiApplication : Android.App.Application, IPlatformApplication
{
	protected MauiApplication(IntPtr handle, Android.Runtime.JniHandleOwnership ownership)
		: base(handle, ownership)
	{
	}

	public static MauiApplication Current { get; private set; } = null!;

	public IServiceProvider Services { get; private set; } = null!;

	public IApplication Application { get; private set; } = null!;

	protected abstract MauiApp CreateMauiApp();

	public override void OnCreate()
	{
		Current = this;
		IPlatformApplication.Current = this;
		Services = CreateMauiApp().Services;
		Application = Services.GetRequiredService<IApplication>();
		var handler = new AndroidApplicationHandler(this);
		handler.SetMauiContext(new MauiContext(Services));
		Application.Handler = handler;
		base.OnCreate();
	}

	/// <summary>Android finishes the task on Terminate; here the main thread ends, and with it the
	/// program.</summary>
	sealed class AndroidApplicationHandler(MauiApplication platformApplication) : ApplicationHandler(null,
		new CommandMapper<IApplication, ApplicationHandler>(CommandMapper) { ["Terminate"] = (_, _, _) => Looper.MainLooper?.Quit() })
	{
		protected override object CreatePlatformElement() => platformApplication;
	}
}

public class MauiAppCompatActivity : Android.App.Activity
{
	protected override void OnCreate(Bundle? savedInstanceState)
	{
		base.OnCreate(savedInstanceState);
		var context = new MauiContext(MauiApplication.Current.Services);
		var window = MauiApplication.Current.Application.CreateWindow(new ActivationState(context));
		var windowHandler = new AndroidWindowHandler(this);
		windowHandler.SetMauiContext(context);
		window.Handler = windowHandler;

		// A page's platform view is a plain view group here; its content gets the handler that the
		// app registered for it (the BlazorWebView's), before the page itself.
		PageHandler.PlatformViewFactory ??= _ => new object();
		var page = window.Content is NavigationPage navigation ? navigation.CurrentPage : window.Content;
		if (page is IContentView { PresentedContent: { } content })
			content.ToHandler(context);
		page?.ToHandler(context);

		window.Created();
		window.Activated();
	}

	sealed class AndroidWindowHandler(MauiAppCompatActivity activity) : WindowHandler
	{
		protected override object CreatePlatformElement() => activity;
	}
}
