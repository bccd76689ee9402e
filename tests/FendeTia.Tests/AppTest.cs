using Android.Runtime;
using Bunit;
using FendeTia.Components.Layout;
using FendeTia.Components.Pages;
using FendeTia.Data;
using Microsoft.AspNetCore.Components;
using MudBlazor.Services;
using IElement = AngleSharp.Dom.IElement;
using Looper = Android.OS.Looper;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FendeTia.Tests;

/// <summary>
/// Starts the app as the host does, MainApplication and then the MainLauncher activity, with bUnit's
/// renderer as the main thread, and renders components with the app's own services.
/// Each test gets its own storage root.
/// </summary>
public abstract class AppTest : BunitContext, IAsyncLifetime
{
	protected readonly string Storage = Directory.CreateTempSubdirectory("caldelia").FullName;

	protected AppTest()
	{
		Environment.SetEnvironmentVariable("ANDROID_STORAGE", Storage);
		Environment.SetEnvironmentVariable("WEBVIEW_PORT", "0");
		JSInterop.Mode = JSRuntimeMode.Loose;
		// MudBlazor's services need the page's navigation and JS runtime, which here are bUnit's; the
		// app's own services come from the app.
		Services.AddMudServices();
		Services.AddFallbackServiceProvider(new AppServices());
		DataContext.CountDetails.Clear();
		DataContext.SelectedCountIndex = -1;
		// The batch tag outlives a screen, as in one process it would; each test starts a new process's way.
		typeof(DataContext).GetProperty(nameof(DataContext.BatchTag))!.SetValue(null, string.Empty);
		Renderer.Dispatcher.InvokeAsync(() =>
		{
			Looper.PrepareMainLooper(SynchronizationContext.Current!);
			new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
			new DalviNia.MainActivity().PerformCreate(null);
		}).GetAwaiter().GetResult();
	}

	protected const string Widget = "1001\tBlue Widget\t4.99\t1\t012345678905";
	protected const string Gadget = "1002\tRed Gadget\t12.50\t6\t4006381333931";

	protected string FilesDir => Path.Combine(Storage, "Android", "data", "com.caldelia.count", "files");

	protected string ScanList => Path.Combine(FilesDir, "ScanList.txt");

	protected void WriteSkuList(params string[] rows)
	{
		Directory.CreateDirectory(FilesDir);
		File.WriteAllLines(Path.Combine(FilesDir, "SkuList.txt"), rows);
	}

	/// <summary>The main screen as the page shows it: Home in MainLayout, loaded.</summary>
	protected IRenderedComponent<MainLayout> RenderMainScreen()
	{
		var screen = Render<MainLayout>(p => p.Add(l => l.Body, (RenderFragment)(b =>
		{
			b.OpenComponent<Home>(0);
			b.CloseComponent();
		})));
		screen.WaitForAssertion(() => Assert.Empty(screen.FindAll("main .mud-progress-circular")));
		return screen;
	}

	protected static string Footer(IRenderedComponent<MainLayout> screen) => screen.Find("footer").TextContent.Trim();

	protected static IElement MenuEntry(IRenderedComponent<MainLayout> screen, string text) =>
		screen.FindAll(".mud-nav-link").Single(e => e.TextContent.Trim() == text);

	// MudBlazor's services only dispose asynchronously.
	Task IAsyncLifetime.InitializeAsync() => Task.CompletedTask;
	Task IAsyncLifetime.DisposeAsync() => DisposeAsync().AsTask();

	sealed class AppServices : IServiceProvider
	{
		public object? GetService(Type serviceType) => IPlatformApplication.Current?.Services.GetService(serviceType);
	}
}
