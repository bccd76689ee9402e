/*
 * Wraps the platform Preferences store in static properties that each read and write one key.
 * Every getter returns a default (empty string or false) while its key is unset.
 */
namespace FendeTia.Data;

public static class AppPreferences
{
    public static string? Tag
    {
        get => Preferences.Get(nameof(Tag), "");
        set => Preferences.Set(nameof(Tag), value);
    }

    public static bool EditProductMode
    {
        get => Preferences.Get(nameof(EditProductMode), false);
        set => Preferences.Set(nameof(EditProductMode), value);
    }

    public static string QuickEditUrl
    {
        // The stored key is "QuickEditURL", which differs in case from the property name used as
        // the key for Tag and EditProductMode.
        get => Preferences.Get("QuickEditURL", string.Empty);
        set => Preferences.Set("QuickEditURL", value);
    }

    public static string DatabaseName
    {
        get => Preferences.Get("DATABASENAME", string.Empty);
        set => Preferences.Set("DATABASENAME", value);
    }

    /// <summary>
    /// The POS file service's address; empty keeps the address the service client was generated with.
    /// </summary>
    public static string PosServiceUrl => Preferences.Get("POSSERVICEURL", string.Empty);
}
