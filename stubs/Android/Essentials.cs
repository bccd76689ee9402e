// Stand-in for Essentials' Android implementation, in Essentials' own namespaces: the app context,
// permissions (granted, as after the user allowed them), preferences (kept in preferences.json at the
// storage root, so a run can be configured by hand), the main thread, and the browser (a custom tab
// on the phone: here the address is written to the console).
using System.Text.Json.Nodes;
using Android.OS;

namespace Microsoft.Maui.ApplicationModel
{
	public static class Platform
	{
		public static Android.Content.Context AppContext => Android.App.Application.Context;
	}

	public enum PermissionStatus { Unknown, Denied, Disabled, Granted, Restricted, Limited }

	public static class Permissions
	{
		public abstract class BasePermission
		{
		}

		public sealed class StorageWrite : BasePermission { }
		public sealed class StorageRead : BasePermission { }
		public sealed class Vibrate : BasePermission { }
		public sealed class Camera : BasePermission { }
		public sealed class Photos : BasePermission { }
		public sealed class Media : BasePermission { }

		public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
			Task.FromResult(PermissionStatus.Granted);
	}

	public static class MainThread
	{
		/// <summary>Runs at once on the main thread, else posts to the main looper.</summary>
		public static void BeginInvokeOnMainThread(Action action)
		{
			if (Looper.MainLooper is not { } looper || looper.IsCurrentThread) action();
			else looper.Post(action);
		}

		/// <summary>Runs <paramref name="work"/> on the main thread; the task ends as it does.</summary>
		public static Task InvokeOnMainThreadAsync(Func<Task> work)
		{
			var done = new TaskCompletionSource();
			BeginInvokeOnMainThread(async () =>
			{
				try { await work(); done.SetResult(); }
				catch (Exception e) { done.SetException(e); }
			});
			return done.Task;
		}
	}

	public static class Browser
	{
		public static Task<bool> OpenAsync(string uri)
		{
			Console.WriteLine($"[browser] {uri}");
			return Task.FromResult(true);
		}
	}
}

namespace Microsoft.Maui.Storage
{
	public static class Preferences
	{
		static readonly object gate = new();

		static string FilePath => Path.Combine(Android.OS.Environment.StorageRoot, "preferences.json");

		public static string Get(string key, string defaultValue) => Read()[key]?.GetValue<string>() ?? defaultValue;
		public static bool Get(string key, bool defaultValue) => Read()[key]?.GetValue<bool>() ?? defaultValue;
		public static void Set(string key, string? value) => Write(key, value);
		public static void Set(string key, bool value) => Write(key, value);

		static JsonObject Read()
		{
			lock (gate)
				return File.Exists(FilePath) ? JsonNode.Parse(File.ReadAllText(FilePath))!.AsObject() : [];
		}

		static void Write(string key, JsonNode? value)
		{
			lock (gate)
			{
				var all = Read();
				all[key] = value;
				Directory.CreateDirectory(Path.GetDirectoryName(FilePath)!);
				File.WriteAllText(FilePath, all.ToJsonString(new() { WriteIndented = true }));
			}
		}
	}
}
