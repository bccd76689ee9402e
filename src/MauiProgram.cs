/*
 * Builds the MAUI app by registering App, the toolkit, barcode scanning and a font, then the
 * Blazor web view and MudBlazor services, with filled bottom-center snackbars that suppress
 * duplicates.
 */
using Microsoft.Extensions.DependencyInjection;
using MudBlazor;
using MudBlazor.Services;
using BarcodeScanning;
using CommunityToolkit.Maui;
using FendeTia.Pages;
using FendeTia.Services;
using FendeTia.Services.Contracts;

namespace FendeTia;

public static class MauiProgram
{
	public static MauiApp CreateMauiApp()
	{
		var builder = MauiApp.CreateBuilder(useDefaults: true);
		builder
			.UseMauiApp<App>()
			.UseMauiCommunityToolkit()
			.UseBarcodeScanning()
			.ConfigureFonts(fonts =>
			{
				fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular");
			});

		builder.Services.AddMauiBlazorWebView();
		builder.Services.AddMudServices(config =>
		{
			config.SnackbarConfiguration.PreventDuplicates = true;
			config.SnackbarConfiguration.PositionClass = 
				Defaults.Classes.Position.BottomCenter;
			
			config.SnackbarConfiguration.SnackbarVariant = 
				Variant.Filled;
		});
		
		// Singletons mean one ContentService and one ProductService instance are shared for the
		// whole app lifetime.
		builder.Services.AddSingleton<IContentService,ContentService>();
		builder.Services.AddSingleton<IProductService,ProductService>();
		
		// Registers QrCodeScanner as a singleton page reachable under the shell route name
		// "QrCodeScanner".
		builder.Services.AddSingletonWithShellRoute<QrCodeScanner, QrCodeScanner>("QrCodeScanner");

		return builder.Build();
	}
}
