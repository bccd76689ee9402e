/*
 * Drives the main layout through bUnit as a user would: typing codes into the header field,
 * clicking cards, menu entries and dialogs. It then checks the footer totals, the markup, the
 * scan-list file, preferences and browser launches. Each test writes its own SKU list first where
 * codes must resolve. Because entry handling continues after the key event returns, every check
 * that follows an action waits for the footer or markup first.
 */
using Bunit;
using CommunityToolkit.Mvvm.Messaging;
using FendeTia.Components.Layout;
using FendeTia.Data;
using FendeTia.Services;
using FendeTia.Services.Contracts;
using FendeTia.Services.Messages;
using Microsoft.AspNetCore.Components.Web;
using IElement = AngleSharp.Dom.IElement;

namespace FendeTia.Tests;

public class CountingTests : AppTest
{
	/// <summary>
	/// Puts the code into the header input and presses Enter, which is what submits an entry.
	/// </summary>
	static void Type(IRenderedComponent<MainLayout> screen, string code)
	{
		var field = screen.Find("header.rounded-b-lg input");
		field.Input(code);
		field.KeyDown(new KeyboardEventArgs { Key = "Enter" });
	}

	[Fact]
	public void TypedCodeGoesOnTopAndIntoTheFile()
	{
		WriteSkuList(Widget, Gadget);
		var screen = RenderMainScreen();

		Type(screen, "012345678905");
		screen.WaitForAssertion(() => Assert.Equal("Total: 1 Scans, 1 Items", Footer(screen)));
		Type(screen, "4006381333931");
		screen.WaitForAssertion(() => Assert.Equal("Total: 2 Scans, 7 Items", Footer(screen)));
		// Input that is only whitespace is cleared from the field without adding a scan, so the
		// totals stay at 2 scans and 7 items.
		Type(screen, "   ");
		screen.WaitForAssertion(() => Assert.Equal("", screen.Find("header.rounded-b-lg input").GetAttribute("value") ?? ""));

		Assert.Equal("Total: 2 Scans, 7 Items", Footer(screen));
		// The newest entry is shown first, so the second code typed heads the card list.
		Assert.StartsWith("4006381333931", screen.FindAll("main .mud-card")[0].TextContent.Trim());
		// Only the text before each line's last tab is compared. The final column is cut off,
		// leaving code, quantity, description, an empty column and price. The file also lists the
		// newest entry first.
		Assert.Equal(["4006381333931\t6\tRed Gadget\t\t12.50", "012345678905\t1\tBlue Widget\t\t4.99"],
			File.ReadAllLines(ScanList).Select(l => l[..l.LastIndexOf('\t')]));
	}

	[Fact]
	public void TagCodeSetsTheBatchTagAndUnknownOrUnreadableCodesAreRefused()
	{
		WriteSkuList(Widget, "1009\tLoose Row\t1.00\tcase");
		var alerts = new List<string>();
		// The list itself is registered as the recipient, so the handler casts r back to append
		// each alert message.
		WeakReferenceMessenger.Default.Register<DisplayAlertMudBlazor>(alerts, (r, m) => ((List<string>)r).Add(m.Message));
		var screen = RenderMainScreen();

		Type(screen, "TAG:AISLE7");
		Type(screen, "777");
		// The alert tone holds the main thread for a second, bUnit's whole default wait.
		screen.WaitForAssertion(() => Assert.Contains("777 is not in the SKU list.", screen.Markup), TimeSpan.FromSeconds(5));
		// A pack quantity that is no number makes the add fail; the failure is told, not dropped.
		Type(screen, "1009");
		// The second alert comes from 1009, whose pack quantity column holds 'case' rather than a
		// number.
		screen.WaitForAssertion(() => Assert.Equal(2, alerts.Count));
		Type(screen, "1001");
		screen.WaitForAssertion(() => Assert.Equal("Total: 1 Scans, 1 Items", Footer(screen)));

		Assert.Equal("777 is not in the SKU list.", alerts[0]);
		Assert.Contains("'case'", alerts[1]);
		// The tag set by the TAG: code is stored on the next accepted entry, 1001, and kept in
		// preferences.
		Assert.Equal("TAG:AISLE7", DataContext.CountDetails[0].SubBatchTag);
		Assert.Equal("TAG:AISLE7", AppPreferences.Tag);
	}

	[Fact]
	public async Task AChangeToldFromAnotherThreadReachesTheFooter()
	{
		WriteSkuList(Widget, Gadget);
		var screen = RenderMainScreen();
		Type(screen, "1002");
		screen.WaitForAssertion(() => Assert.Equal("Total: 1 Scans, 6 Items", Footer(screen)));

		// The list is changed and the refresh requested off the render thread. The footer update
		// proves the change notice is carried back to the UI.
		await Task.Run(() =>
		{
			DataContext.CountDetails.Clear();
			ServiceHelper.GetService<IProductService>()!.RefreshTotalItems();
		});

		screen.WaitForAssertion(() => Assert.Equal("Total: 0 Scans, 0 Items", Footer(screen)));
	}

	[Fact]
	public void SavedListComesBackOnRestart()
	{
		WriteSkuList(Widget, Gadget);
		var screen = RenderMainScreen();
		Type(screen, "1002");
		// The Enter handler goes on after the key returns; the restart begins once the entry shows.
		screen.WaitForAssertion(() => Assert.Equal("Total: 1 Scans, 6 Items", Footer(screen)));
		// Emptying the in-memory list means the restarted screen can only show the entry by
		// reading the saved file.
		DataContext.CountDetails.Clear();

		var restarted = RenderMainScreen();

		// The spinner goes before the list is read back, so the footer is waited for as well.
		restarted.WaitForAssertion(() => Assert.Equal("Total: 1 Scans, 6 Items", Footer(restarted)));
		Assert.Contains("Red Gadget", restarted.Markup);
	}

	[Fact]
	public void SelectedEntryQuantityAndRemoval()
	{
		WriteSkuList(Widget, Gadget);
		var screen = RenderMainScreen();
		Type(screen, "1001");
		Type(screen, "1002");
		screen.WaitForAssertion(() => Assert.Equal("Total: 2 Scans, 7 Items", Footer(screen)));

		// Cards are newest first, so index 1 is the earlier 1001 entry. The totals then go 7, 7
		// after minus, 8 after plus, 6 + 5 = 11 after typing 5, and 6 after removal.
		screen.FindAll("main .mud-card")[1].Click(); // Blue Widget, quantity 1
		IElement Button(int card, int index) => screen.FindAll("main .mud-card")[card].QuerySelectorAll(".mud-card-actions button")[index];
		Button(1, 0).Click(); // minus stops at 1
		Button(1, 1).Click(); // plus
		screen.WaitForAssertion(() => Assert.Equal("Total: 2 Scans, 8 Items", Footer(screen)));
		screen.FindAll("main .mud-card")[1].QuerySelector("input")!.Change("5");
		screen.WaitForAssertion(() => Assert.Equal("Total: 2 Scans, 11 Items", Footer(screen)));
		Assert.Contains("1001\t5\t", File.ReadAllText(ScanList));

		Button(1, 2).Click(); // remove
		screen.WaitForAssertion(() => Assert.Equal("Total: 1 Scans, 6 Items", Footer(screen)));
		Assert.DoesNotContain("Blue Widget", File.ReadAllText(ScanList));
	}

	[Fact]
	public void ClearScanListNeedsTheWordDeleteAll()
	{
		WriteSkuList(Widget);
		var screen = RenderMainScreen();
		Type(screen, "TAG:AISLE7");
		Type(screen, "1001");
		screen.WaitForAssertion(() => Assert.Equal("Total: 1 Scans, 1 Items", Footer(screen)));

		MenuEntry(screen, "Clear Scan List").Click();
		// A lowercase word is refused. The dialog stays open with its hint, and the file is kept.
		screen.Find(".mud-dialog input").Change("delete");
		screen.FindAll(".mud-dialog button").Single(b => b.TextContent == "Confirm").Click();
		Assert.Contains("Type DELETEALL to clear the scan list.", screen.Markup);
		Assert.True(File.Exists(ScanList));

		screen.Find(".mud-dialog input").Change("DELETEALL");
		screen.FindAll(".mud-dialog button").Single(b => b.TextContent == "Confirm").Click();
		screen.WaitForAssertion(() => Assert.Equal("Total: 0 Scans, 0 Items", Footer(screen)));
		Assert.False(File.Exists(ScanList));
		// Clearing also resets the batch tag to empty.
		Assert.Equal("", AppPreferences.Tag);
		Assert.DoesNotContain("Type DELETEALL", screen.Markup);
	}

	[Fact]
	public void ManualExportWritesTheListToDownloadAndClearsIt()
	{
		WriteSkuList(Widget);
		var screen = RenderMainScreen();
		Type(screen, "1001");
		screen.WaitForAssertion(() => Assert.Equal("Total: 1 Scans, 1 Items", Footer(screen)));
		var saved = File.ReadAllText(ScanList);

		MenuEntry(screen, "Manually Export").Click();

		// The Download folder must hold exactly one file, and its content must equal the scan list
		// as saved before the export.
		var export = Assert.Single(Directory.GetFiles(Path.Combine(Storage, "Download")));
		Assert.Equal(saved, File.ReadAllText(export));
		screen.WaitForAssertion(() => Assert.Contains("Scan list saved to " + export, screen.Markup));
		Assert.Equal("Total: 0 Scans, 0 Items", Footer(screen));
	}

	/// <summary>
	/// Browser launches show up in the tests as console lines starting with "[browser]"; these are
	/// collected in order.
	/// </summary>
	static List<string> BrowserOpened(StringWriter console) =>
		console.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries).Where(l => l.StartsWith("[browser]")).ToList();

	[Fact]
	public void QuickEditShowsTheEditPageAndInventoryCountGoesBack()
	{
		var console = new StringWriter();
		// Console output is redirected so the browser lines can be read back.
		Console.SetOut(console);
		var screen = RenderMainScreen();

		// Without an address, a help page on reaching the POS in a browser opens instead.
		MenuEntry(screen, "Quick Edit Product").Click();
		Assert.Equal(["[browser] https://support.example/knowledge-base/accessing-pos-in-web-browser/"], BrowserOpened(console));
		Assert.Empty(screen.FindAll("iframe"));

		// With an edit address set, the page is shown in an iframe instead of launching the
		// browser, and the footer changes to the camera prompt.
		AppPreferences.QuickEditUrl = "http://127.0.0.1:9/products";
		MenuEntry(screen, "Quick Edit Product").Click();
		screen.WaitForAssertion(() => Assert.Equal("http://127.0.0.1:9/products", screen.Find("iframe").GetAttribute("src")));
		Assert.Contains("Online Edit Mode", screen.Markup);
		Assert.Equal("Tap to Scan Barcode by Camera", Footer(screen));

		MenuEntry(screen, "Inventory Count").Click();
		screen.WaitForAssertion(() => Assert.Contains("No Items Yet", screen.Markup));
		Assert.Contains("Offline Count Mode", screen.Markup);
		Assert.Empty(screen.FindAll("iframe"));
	}

	[Fact]
	public void HelpOpensTheUploadGuideUntilASkuListExists()
	{
		var console = new StringWriter();
		Console.SetOut(console);
		var screen = RenderMainScreen();

		// The first Help click happens before any SKU list exists, so it opens the upload guide.
		// The second, after writing one, opens the app guide.
		MenuEntry(screen, "Help").Click();
		WriteSkuList(Widget);
		MenuEntry(screen, "Help").Click();

		Assert.Equal([
			"[browser] https://support.example/knowledge-base/uploading-sku-list-inventory-count-scanner/",
			"[browser] https://support.example/knowledge-base/using-android-count-app/"], BrowserOpened(console));
	}
}
