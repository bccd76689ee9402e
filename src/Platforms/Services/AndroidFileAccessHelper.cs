/*
 * Supplies Android paths for the public Downloads folder and the app's external files folder, and
 * scans a single file into the media store through MediaScannerConnection.
 */
using Android.Media;
using Android.Net;
using FendeTia.Services.Contracts;

namespace FendeTia.Platforms.Services;

public static class FileSystemPlatformImplementation
{
    public static string DirectoryDownloads
        => Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads).AbsolutePath;
    
    /// <summary>
    /// Passing null to GetExternalFilesDir returns the root of the app-specific external files
    /// directory.
    /// </summary>
    public static string ExternalFilesDir 
        => Microsoft.Maui.ApplicationModel.Platform.AppContext
            .GetExternalFilesDir(null).AbsolutePath;
}


/// <summary>
/// The constructor connects, the connected callback starts the scan, and the completion callback
/// disconnects, so each instance handles one file.
/// </summary>
public class MyMediaScannerConnectionClient : Java.Lang.Object, MediaScannerConnection.IMediaScannerConnectionClient, MediaScannerConnection.IOnScanCompletedListener
{
    MediaScannerConnection msc;
    string pathFilename;

    public MyMediaScannerConnectionClient(string pathFilename)
    {
	    this.pathFilename = pathFilename;
	    // Create MediaScanner connection object and connect to service.
	    msc = new MediaScannerConnection(Android.App.Application.Context, this);
	    msc.Connect();
    }

    public void OnMediaScannerConnected()
    {
	    // A null MIME type lets the scanner infer the type from the file extension.
	    msc.ScanFile(pathFilename, null);
    }

    public void OnScanCompleted(string path, Android.Net.Uri uri)
    {
	    msc.Disconnect();
    }
}
