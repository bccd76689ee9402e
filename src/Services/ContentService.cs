/*
 * Plays feedback tones on the device, and forwards alert, loading-progress and loading-overlay
 * requests as WeakReferenceMessenger messages for UI subscribers.
 */
using Android.Media;
using Android.OS;
using Android.Widget;
using CommunityToolkit.Mvvm.Messaging;
using FendeTia.Messages;
using FendeTia.Services.Contracts;
using FendeTia.Services.Messages;

namespace FendeTia.Services;

public class ContentService : IContentService
{
	public void PlaySound(string sound)
	{
		// https://developer.android.com/reference/android/media/ToneGenerator#startTone(int,%20int)
		var tone = new ToneGenerator(Android.Media.Stream.Notification, 100);

		switch (sound)
		{
			// ack tone for package counting, 
			case "ok" :
				tone.StartTone(Tone.PropBeep);
				// Sleep blocks the calling thread while the tone plays, because releasing the
				// generator earlier would cut the tone off.
				Android.OS.SystemClock.Sleep(300);
				break;
			
			// ack tone for package counting, 
			case "package_ok" :
				tone.StartTone(Tone.PropBeep2);
				Android.OS.SystemClock.Sleep(300);
				break;
			// Any other value, including null, plays the alert tone and waits one second instead
			// of 300 ms.
			default :
				// alert tone for package counting, 
				tone.StartTone(Tone.CdmaAlertCallGuard);
				Android.OS.SystemClock.Sleep(1000);
				break;
		}
		
		// release the resources held by the ToneGenerator
		tone.Release();
	}

	public void DisplayAlert(string title, string message, string okTextButton)
	{
		WeakReferenceMessenger.Default.Send<DisplayAlertMudBlazor>( new (title,message,"OK"));
	}

	public void UpdatePercentLoadingValue(int value)
	{
		WeakReferenceMessenger.Default.Send<UpdatePercentValueMessage>( new (value));
	}
	
	public void IsLoading(bool value)
	{
		WeakReferenceMessenger.Default.Send<ChangeLoadingOverlay>( new (value));
	}
}
