// Stand-in for Microsoft.AspNetCore.Components.WebView.Maui (not served): MAUI's BlazorWebView, its
// root components, its registration and its handler. The handler hands the work to
// Microsoft.AspNetCore.Components.WebView's WebViewManager, built with the app's own services and
// MAUI's dispatcher, as MAUI does; the page is served to a browser (see WebSocketWebViewManager).
using System.Collections.ObjectModel;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.FileProviders;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Dispatching;
using Microsoft.Maui.Handlers;
using Microsoft.Maui.Hosting;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/dotnet/2021/maui", "Microsoft.AspNetCore.Components.WebView.Maui")]

namespace Microsoft.AspNetCore.Components.WebView.Maui
{
	public class BlazorWebView : View
	{
		public string? HostPage { get; set; }

		public ObservableCollection<RootComponent> RootComponents { get; } = [];
	}

	public class RootComponent
	{
		public string? Selector { get; set; }

		public Type? ComponentType { get; set; }
	}

	/// <summary>Starts the page once it has its host page and root components, as MAUI's handler does.</summary>
	public class BlazorWebViewHandler() : ViewHandler<BlazorWebView, Android.Webkit.WebView>(ViewMapper)
	{
		WebSocketWebViewManager? manager;

		protected override Android.Webkit.WebView CreatePlatformView() => new();

		protected override void ConnectHandler(Android.Webkit.WebView platformView)
		{
			base.ConnectHandler(platformView);
			var hostPage = Path.Combine(AppContext.BaseDirectory, VirtualView.HostPage!);
			var services = MauiContext!.Services;
			manager = new WebSocketWebViewManager(platformView, services,
				new MauiDispatcher(services.GetRequiredService<IDispatcher>()),
				new PhysicalFileProvider(Path.GetDirectoryName(hostPage)!), new JSComponentConfigurationStore(),
				Path.GetFileName(hostPage));
			foreach (var component in VirtualView.RootComponents)
				_ = manager.AddRootComponentAsync(component.ComponentType!, component.Selector!, ParameterView.Empty);
			manager.Navigate("/");
		}

		protected override void DisconnectHandler(Android.Webkit.WebView platformView)
		{
			manager?.DisposeAsync().AsTask().Wait();
			base.DisconnectHandler(platformView);
		}
	}

	/// <summary>The Blazor renderer's dispatcher is MAUI's: work runs on the main thread.</summary>
	sealed class MauiDispatcher(IDispatcher dispatcher) : Dispatcher
	{
		public override bool CheckAccess() => !dispatcher.IsDispatchRequired;

		public override Task<TResult> InvokeAsync<TResult>(Func<Task<TResult>> workItem)
		{
			if (CheckAccess()) return workItem();
			var result = new TaskCompletionSource<TResult>();
			dispatcher.Dispatch(async () =>
			{
				try { result.SetResult(await workItem()); }
				catch (Exception e) { result.SetException(e); }
			});
			return result.Task;
		}

		public override Task InvokeAsync(Func<Task> workItem) => InvokeAsync(async () => { await workItem(); return true; });

		public override Task InvokeAsync(Action workItem) => InvokeAsync(() => { workItem(); return true; });

		public override Task<TResult> InvokeAsync<TResult>(Func<TResult> workItem) => InvokeAsync(() => Task.FromResult(workItem()));
	}
}

namespace Microsoft.Extensions.DependencyInjection
{
	public static class BlazorWebViewServiceCollectionExtensions
	{
		public static IServiceCollection AddMauiBlazorWebView(this IServiceCollection services)
		{
			services.AddBlazorWebView();
			return services.ConfigureMauiHandlers(handlers =>
				handlers.AddHandler<Microsoft.AspNetCore.Components.WebView.Maui.BlazorWebView,
					Microsoft.AspNetCore.Components.WebView.Maui.BlazorWebViewHandler>());
		}
	}
}
