/*
 * Checks camera scanning end to end: codes written to a pipe stand in on standard input for what
 * the lens reads. The second header button pushes the QrCodeScanner page. A code read there adds
 * the entry and pops back to the single main page. The footer button opens the scanner again.
 */
using System.IO.Pipes;
using Bunit;
using FendeTia.Data;

namespace FendeTia.Tests;

public class ScanTests : AppTest
{
	[Fact]
	public void CameraScanAddsTheCodeAndGoesBack()
	{
		WriteSkuList(Widget, Gadget);
		// What the lens sees arrives on standard input.
		using var lens = new AnonymousPipeServerStream(PipeDirection.Out);
		using var seen = new StreamWriter(lens) { AutoFlush = true };
		// The reading end is opened from the writer's client handle, so each WriteLine reaches the
		// app's standard input.
		Console.SetIn(new StreamReader(new AnonymousPipeClientStream(PipeDirection.In, lens.ClientSafePipeHandle)));
		var screen = RenderMainScreen();
		var navigation = Application.Current!.Windows[0].Page!.Navigation;

		screen.FindAll("header.rounded-b-lg button")[1].Click();
		screen.WaitForAssertion(() => Assert.IsType<Pages.QrCodeScanner>(navigation.NavigationStack[^1]));
		seen.WriteLine("012345678905");
		screen.WaitForAssertion(() => Assert.Equal("Total: 1 Scans, 1 Items", Footer(screen)));
		// After a read, the scanner page is removed and only the main page is left.
		screen.WaitForAssertion(() => Assert.Single(navigation.NavigationStack));

		screen.Find("footer button").Click();
		seen.WriteLine("4006381333931");
		screen.WaitForAssertion(() => Assert.Equal("Total: 2 Scans, 7 Items", Footer(screen)));
		// The newest scan is the first entry.
		Assert.Equal("Red Gadget", DataContext.CountDetails[0].Description);
	}
}
