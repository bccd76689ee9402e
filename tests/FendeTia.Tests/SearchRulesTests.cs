using FendeTia.Data;
using FendeTia.Services;

namespace FendeTia.Tests;

/// <summary>The lookup that adding a code rests on, over a SKU list loaded as the app loads it.</summary>
public class SearchRulesTests
{
	[Theory]
	[InlineData("1001", "Blue Widget")]                   // the SKU itself
	[InlineData("012345678905 ", "Blue Widget")]          // UPC-A through the UPC table, trailing blank ignored
	[InlineData("4006381333931", "Red Gadget")]           // EAN-13
	[InlineData("04252614", "Soda Can")]                  // UPC-E, expanded to its UPC-A 042100005264
	[InlineData("212345001998", "Bananas")]               // random weight UPC-A: item 12345, the price after it
	[InlineData("2012345001992", "Bananas")]              // random weight EAN-13
	[InlineData("036000291452", "Leading Zero Stored Off")] // the list keeps the UPC without its zero
	[InlineData("072658000114", "Check Digit Stored Off")]  // ... without its check digit and zero
	[InlineData("072658000113", null)]                    // a wrong check digit is no UPC
	[InlineData("999999", null)]
	[InlineData("-12345678901", null)]                    // twelve characters with a sign are no UPC-A
	[InlineData("-123456789012", null)]                   // ... nor thirteen an EAN-13
	public async Task CodesAreFoundByTheirRules(string code, string? expected)
	{
		var files = Directory.CreateTempSubdirectory("caldelia").FullName;
		DataContext.SkuListFilePath = Path.Combine(files, "SkuList.txt");
		DataContext.SnapQtyFilePath = Path.Combine(files, "snapQty.txt");
		File.WriteAllLines(DataContext.SkuListFilePath, [
			"1001\tBlue Widget\t4.99\t1\t012345678905",
			"1002\tRed Gadget\t12.50\t6\t4006381333931",
			"1003\tSoda Can\t1.25\t1\t042100005264",
			"12345\tBananas\t0.69\t1",
			"1004\tLeading Zero Stored Off\t2.00\t1\t36000291452",
			"1005\tCheck Digit Stored Off\t3.00\t1\t7265800011"]);
		await new ProductService(new ContentService()).LoadSkusAsync();

		string description = "", price = "", partialUpc = "";
		decimal packageQty = 0;
		var found = SearchMethods.SearchSkuList(code, ref description, ref price, ref packageQty, ref partialUpc);

		Assert.Equal(expected != null, found);
		if (expected != null)
			Assert.Equal(expected, description);
	}

	[Fact]
	public void WithoutASkuListEveryCodeGetsThePlaceholder()
	{
		DataContext.HtSkus = new();
		string description = "", price = "", partialUpc = "";
		decimal packageQty = 0;

		Assert.True(SearchMethods.SearchSkuList("12345", ref description, ref price, ref packageQty, ref partialUpc));
		Assert.Equal("N/A, No Preloaded Sku List!", description);
		Assert.Equal(1, packageQty);
	}
}
