/*
 * Declares the Android launcher activity that hosts the MAUI app; it adds nothing to its base
 * class.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
namespace DalviNia
{
    /// <summary>
    /// For the listed changes, such as rotation or UI mode, Android keeps the running activity
    /// instead of recreating it.
    /// </summary>
    [Activity(Theme = "@style/Maui.SplashTheme", MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.ScreenLayout | ConfigChanges.SmallestScreenSize | ConfigChanges.Density | ConfigChanges.Orientation | ConfigChanges.UiMode)]
    public class MainActivity : MauiAppCompatActivity
    {
    }
}
