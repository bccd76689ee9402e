// The host's part of Android, and no more: Android creates the [Application] class and runs its
// OnCreate, then creates the MainLauncher activity and runs its OnCreate, all on the main thread.
// The stand-in of the POS file service runs beside the app, as the server it stands for would.
using Looper = Android.OS.Looper;
using System.Runtime.InteropServices;
using Android.Runtime;

var posService = PosFileService.Start(
	Environment.GetEnvironmentVariable("POS_SERVICE_PORT") ?? "5081",
	Path.GetFullPath(Environment.GetEnvironmentVariable("POS_SERVICE_FOLDER") ?? "pos-service-files"));
Console.WriteLine($"[pos service] {posService}");

// Ctrl+C or a kill ends the main thread, and with it the program, as Android ends the process.
using var interrupt = PosixSignalRegistration.Create(PosixSignal.SIGINT, _ => Looper.MainLooper?.Quit());
using var terminate = PosixSignalRegistration.Create(PosixSignal.SIGTERM, _ => Looper.MainLooper?.Quit());

Looper.Loop(() =>
{
	new FendeTia.MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer).OnCreate();
	new DalviNia.MainActivity().PerformCreate(null);
});
