/*
 * Checks that a fresh main screen shows the empty list, zero totals and the scan prompt.
 */
using Bunit;

namespace FendeTia.Tests;

public class StartTests : AppTest
{
	[Fact]
	public void MainScreenOpensEmptyWithTotals()
	{
		var screen = RenderMainScreen();

		Assert.Contains("No Items Yet", screen.Markup);
		Assert.Equal("Total: 0 Scans, 0 Items", Footer(screen));
		Assert.Contains("Scan QR Code", screen.Markup);
	}
}
