/*
 * Submits a large saved scan list through the menu dialog. It checks that the POS service receives
 * it byte-for-byte under the name DatabaseName_note.txt. It also checks that a failing service is
 * reported in the markup and closes the dialog.
 */
using Bunit;
using FendeTia.Data;

namespace FendeTia.Tests;

public class SubmitTests : AppTest
{
	IRenderedComponent<FendeTia.Components.Layout.MainLayout> SubmitWithNote(string note)
	{
		// Several upload blocks' worth of entries, saved by an earlier run.
		Directory.CreateDirectory(FilesDir);
		// 600 rows with quantities cycling 1 to 7; row i = 0 reads 1000, 1, "Product number 0
		// ...". The rows are written before rendering, so the app loads them as its saved list.
		File.WriteAllLines(ScanList, Enumerable.Range(0, 600).Select(i =>
			$"{1000 + i}\t{i % 7 + 1}\tProduct number {i} with a longer description\t\t1.00\t2026-12-01T10:00:00.0000000+00:00"));
		// Becomes the file-name prefix, giving STORE1_aisle 3.txt for the note "aisle 3".
		AppPreferences.DatabaseName = "STORE1";
		var screen = RenderMainScreen();

		MenuEntry(screen, "Submit to POS DB").Click();
		Assert.Contains("Submitted list must be loaded to POS within 48 hours", screen.Markup);
		screen.Find(".mud-dialog input").Input(note);
		screen.FindAll(".mud-dialog button").Single(b => b.TextContent == "Submit").Click();
		return screen;
	}

	[Fact]
	public void SubmittedListArrivesWholeAtThePosService()
	{
		var folder = Path.Combine(Storage, "pos-service-files");
		// Received files land in this folder, which the test later reads back for comparison.
		PosFileService.Start("5391", folder);
		Preferences.Set("POSSERVICEURL", "http://127.0.0.1:5391/POSLSService.asmx");

		var screen = SubmitWithNote("aisle 3");

		// The upload of 600 rows can take several rounds, so the wait is raised to 30 seconds.
		screen.WaitForAssertion(() => Assert.Contains("Scan list submitted to POS as STORE1_aisle 3.txt.", screen.Markup), TimeSpan.FromSeconds(30));
		Assert.Equal(File.ReadAllBytes(ScanList), File.ReadAllBytes(Path.Combine(folder, "STORE1_aisle 3.txt")));
	}

	[Fact]
	public void UnreachableServiceIsToldNotThrown()
	{
		Preferences.Set("POSSERVICEURL", "http://127.0.0.1:9/POSLSService.asmx");

		var screen = SubmitWithNote("aisle 3");

		screen.WaitForAssertion(() =>
		{
			Assert.Contains("Submit failed", screen.Markup);
			Assert.Empty(screen.FindAll(".mud-dialog input"));
		}, TimeSpan.FromSeconds(30));
	}
}
