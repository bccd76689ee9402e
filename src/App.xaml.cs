/*
 * Starts the app with one window whose navigation stack begins at MainPage.
 */
using Microsoft.Maui.Controls;

namespace FendeTia;

public partial class App : Application
{
	public App()
	{
		InitializeComponent();
	}

	protected override Window CreateWindow(IActivationState activationState)
	{
		return new Window(new NavigationPage(new MainPage()));
	}
}
