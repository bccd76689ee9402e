/*
 * Hosts the Blazor web view and, once its native Android WebView exists, turns on cookie
 * acceptance, including file-scheme and third-party cookies for that view.
 */
using Android.Webkit;
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.Maui.Controls;

namespace FendeTia;

public partial class MainPage : ContentPage
{
	public MainPage()
	{
		this.InitializeComponent();
	}

	protected override void OnAppearing()
	{
		base.OnAppearing();
	}
	
	protected override void OnHandlerChanged()
	{
		base.OnHandlerChanged();
	
		// This runs in OnHandlerChanged because the platform view is only available after a
		// handler is attached.
		var webview = blazorWebView.Handler.PlatformView as Android.Webkit.WebView;
		CookieManager.Instance.Flush();
		CookieManager.AllowFileSchemeCookies();
		CookieManager.Instance.AcceptCookie();
		CookieManager.Instance.AcceptThirdPartyCookies(webview);
		CookieManager.Instance.SetAcceptCookie(true);
		CookieManager.Instance.SetAcceptThirdPartyCookies(webview,true);
	}
}
