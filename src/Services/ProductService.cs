using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using com.fenberix;
using FendeTia.Data;
using FendeTia.Data.Entities;
using FendeTia.Messages;
using FendeTia.Pages;
using FendeTia.Platforms.Services;
using FendeTia.Services.Contracts;

namespace FendeTia.Services;

/// <summary>
/// Keeps the count list and the lookup tables in DataContext, and the files behind them. Each file
/// holds one entry a line, its fields separated by tabs:
/// the SKU list "SKU, description, price, pack quantity, UPC..." (Amber rows carry four dimension
/// types before the pack quantity), snapQty.txt "code, quantity", and the scan list "code,
/// quantity, description, sub-batch tag, price, date".
/// </summary>
public class ProductService(IContentService contentService) : IProductService
{
    // Blocks of this size go to the POS service one SaveFile call each.
    private const int UploadBlockSize = 32 * 1024;

    public async Task LoadSkusAsync()
    {
        contentService.IsLoading(true);
        try
        {
            var skus = new Hashtable();
            var upcs = new Hashtable();
            var lines = File.Exists(DataContext.SkuListFilePath)
                ? await File.ReadAllLinesAsync(DataContext.SkuListFilePath)
                : [];
            // The UPCs follow the pack quantity, which Amber rows keep in column 7.
            var firstUpc = DataContext.IsAmber ? 8 : 4;
            for (var i = 0; i < lines.Length; i++)
            {
                var row = lines[i].Split('\t');
                if (row.Length < firstUpc || row[0].Length == 0)
                    continue;
                skus[row[0]] = row;
                foreach (var upc in row.Skip(firstUpc).Where(upc => upc.Length > 0))
                    upcs[upc] = row[0];
                if (i % 1000 == 0)
                    contentService.UpdatePercentLoadingValue(i * 100 / lines.Length);
            }

            var qtys = new Hashtable();
            if (File.Exists(DataContext.SnapQtyFilePath))
            {
                foreach (var row in (await File.ReadAllLinesAsync(DataContext.SnapQtyFilePath)).Select(l => l.Split('\t')))
                    if (row.Length > 1)
                        qtys[row[0]] = row[1];
            }

            DataContext.HtSkus = skus;
            DataContext.HtUpcs = upcs;
            DataContext.HtQtys = qtys;
            contentService.UpdatePercentLoadingValue(100);
        }
        finally
        {
            contentService.IsLoading(false);
        }
    }

    public void LoadCountList()
    {
        DataContext.CountDetails.Clear();
        if (!File.Exists(DataContext.ScanFilePath))
            return;
        foreach (var row in File.ReadLines(DataContext.ScanFilePath).Select(l => l.Split('\t')).Where(r => r.Length >= 6))
        {
            DataContext.CountDetails.Add(new CountDetail(row[0], int.Parse(row[1], CultureInfo.InvariantCulture), row[2], row[3], row[4],
                DateTime.Parse(row[5], CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)));
        }
    }

    public Task<bool> AddCodeAsync(string code)
    {
        code = code.TrimEnd();
        // A tag code only sets the sub-batch tag for the entries that follow; Home reads it back at start.
        if (code.StartsWith("TAG:"))
        {
            DataContext.BatchTag = code;
            AppPreferences.Tag = code;
            return Task.FromResult(false);
        }

        string description = string.Empty, price = string.Empty, partialUpc = string.Empty;
        decimal packageQty = 1;
        if (!SearchMethods.SearchSkuList(code, ref description, ref price, ref packageQty, ref partialUpc))
        {
            contentService.PlaySound("alert");
            contentService.DisplayAlert("Not Found", $"{code} is not in the SKU list.", "OK");
            return Task.FromResult(false);
        }

        // Newest first: Header selects index 0 once the code is in.
        DataContext.CountDetails.Insert(0, new CountDetail(code, Convert.ToInt32(packageQty), description, DataContext.BatchTag, price, DateTime.Now));
        SaveCountList(DataContext.ScanFilePath);
        contentService.PlaySound(packageQty > 1 ? "package_ok" : "ok");
        return Task.FromResult(true);
    }

    public void UpdateQuantities()
    {
        SaveCountList(DataContext.ScanFilePath);
        RefreshTotalItems();
    }

    public void RefreshTotalItems()
    {
        WeakReferenceMessenger.Default.Send(new NotifyChangedCountDetailsList(true));
    }

    public Task RemoveCode(int position)
    {
        DataContext.CountDetails.RemoveAt(position);
        DataContext.SelectedCountIndex = -1;
        UpdateQuantities();
        return Task.CompletedTask;
    }

    /// <summary>
    /// Writes the list to a new file in Download and then clears it, as Clear Scan List does.
    /// </summary>
    public Task<string> ExportCountListAsync()
    {
        var path = Path.Combine(FileSystemPlatformImplementation.DirectoryDownloads, $"ScanList_{DateTime.Now:yyyyMMdd_HHmmss}.txt");
        SaveCountList(path);
        // The media scanner makes the file show up when the device is browsed from a computer.
        _ = new MyMediaScannerConnectionClient(path);

        File.Delete(DataContext.ScanFilePath);
        DataContext.CountDetails.Clear();
        DataContext.BatchTag = string.Empty;
        AppPreferences.Tag = string.Empty;
        RefreshTotalItems();
        return Task.FromResult(path);
    }

    public async Task ScanQRCodeAsync()
    {
        var scanner = ServiceHelper.GetService<QrCodeScanner>();
        await Application.Current!.Windows[0].Page!.Navigation.PushAsync(scanner);
    }

    /// <summary>
    /// Sends the scan list to the POS file service in blocks, under a name that carries the
    /// database name. The outcome is told to the user, never thrown.
    /// </summary>
    public async Task SaveFileToCloudServerAsync(string fileName)
    {
        var remoteName = $"{AppPreferences.DatabaseName}_{fileName}.txt";
        try
        {
            var content = await File.ReadAllBytesAsync(DataContext.ScanFilePath);
            var client = new POSLicenseServiceSoapClient(POSLicenseServiceSoapClient.EndpointConfiguration.POSLicenseServiceSoap);
            try
            {
                for (var block = 0; block == 0 || block * UploadBlockSize < content.Length; block++)
                {
                    var bytes = content.Skip(block * UploadBlockSize).Take(UploadBlockSize).ToArray();
                    var response = await client.SaveFileAsync(bytes, remoteName, block, UploadBlockSize);
                    if (!response.SaveFileResult)
                        throw new InvalidOperationException($"The POS service refused block {block} of {remoteName}.");
                }
            }
            finally
            {
                client.Abort();
            }
            contentService.DisplayAlert("Submitted", $"Scan list submitted to POS as {remoteName}.", "OK");
        }
        catch (Exception ex)
        {
            contentService.DisplayAlert("Submit failed", ex.Message, "OK");
        }
    }

    public void QuickEditProductMode(bool quickEditProductMode)
    {
        WeakReferenceMessenger.Default.Send(new ChangeQuickEditModeUrl(AppPreferences.QuickEditUrl));
        WeakReferenceMessenger.Default.Send(new ChangeQuickEditMode(quickEditProductMode));
    }

    public void LoadUrl(string url)
    {
        WeakReferenceMessenger.Default.Send(new ChangeQuickEditModeUrl(url));
        WeakReferenceMessenger.Default.Send(new ChangeQuickEditMode(true));
    }

    public Task<bool> LoadUrlOnCustomTabAsync(string url) => Browser.OpenAsync(url);

    private static void SaveCountList(string path)
    {
        File.WriteAllLines(path, DataContext.CountDetails.Select(c => string.Join('\t', c.Code,
            c.Quantity.ToString(CultureInfo.InvariantCulture), c.Description, c.SubBatchTag, c.Price, c.Date.ToString("O"))));
    }
}
