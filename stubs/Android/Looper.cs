// Stand-in for Android's main Looper and for MAUI's Android dispatcher on it: one main thread that
// runs posted work in order. Essentials' MainThread, MAUI's dispatcher and the Blazor renderer's
// dispatcher all post here, as on the phone.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace Android.OS;

public sealed class Looper
{
	readonly SynchronizationContext context;

	Looper(SynchronizationContext context) => this.context = context;

	public static Looper? MainLooper { get; private set; }

	public bool IsCurrentThread => SynchronizationContext.Current == context;

	/// <summary>Makes the given context the main thread, and MAUI's dispatcher post to it.</summary>
	public static void PrepareMainLooper(SynchronizationContext context)
	{
		MainLooper = new Looper(context);
		DispatcherProvider.SetCurrent(new LooperDispatcher(MainLooper));
	}

	/// <summary>Runs the main thread on the calling thread, starting with <paramref name="start"/>,
	/// until <see cref="Quit"/>.</summary>
	public static void Loop(Action start)
	{
		var queue = new QueueContext();
		SynchronizationContext.SetSynchronizationContext(queue);
		PrepareMainLooper(queue);
		queue.Post(_ => start(), null);
		foreach (var work in queue.Work.GetConsumingEnumerable())
		{
			try { work(); }
			catch (Exception e) { Console.Error.WriteLine(e); }
		}
	}

	public void Post(Action action) => context.Post(_ => action(), null);

	public void Quit() => (context as QueueContext)?.Work.CompleteAdding();

	sealed class QueueContext : SynchronizationContext
	{
		public readonly BlockingCollection<Action> Work = [];

		public override void Post(SendOrPostCallback d, object? state)
		{
			if (!Work.IsAddingCompleted) Work.Add(() => d(state));
		}
	}
}

/// <summary>MAUI's dispatcher for the main looper: the one thread that has it gets it.</summary>
sealed class LooperDispatcher(Looper looper) : IDispatcher, IDispatcherProvider
{
	public bool IsDispatchRequired => !looper.IsCurrentThread;

	public bool Dispatch(Action action)
	{
		looper.Post(action);
		return true;
	}

	public bool DispatchDelayed(TimeSpan delay, Action action)
	{
		Task.Delay(delay).ContinueWith(_ => looper.Post(action));
		return true;
	}

	// Nothing in the app runs a dispatcher timer.
	public IDispatcherTimer CreateTimer() => throw new NotSupportedException();

	public IDispatcher? GetForCurrentThread() => looper.IsCurrentThread ? this : null;
}
