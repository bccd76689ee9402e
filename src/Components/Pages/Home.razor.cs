/*
 * Drives the main screen: it listens for messenger notifications that change the item list,
 * progress value, loading flag and quick-edit state, stores them in component properties and
 * schedules a re-render through the renderer's dispatcher. On first load it requests device
 * permissions, points the shared DataContext at its files and loads the SKU and count lists unless
 * edit-product mode is set. The scans live in the static DataContext.CountDetails list, where
 * SelectedCountIndex marks the chosen entry or is -1 for none. The render tree shows a spinner,
 * the scan cards newest first, or the quick-edit page in an iframe, with the totals in the footer.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MudBlazor;
using FendeTia.Components.Other;
using FendeTia.Data;
using FendeTia.Data.Entities;
using FendeTia.Messages;
using FendeTia.Platforms.Services;
using FendeTia.Services.Contracts;
using FendeTia.Services.Messages;

namespace FendeTia.Components.Pages;

[Route("/")]
public class Home : ComponentBase
{
    [Inject] private IProductService ProductService { get; set; }
    [Inject] private IDialogService DialogService { get; set; }
    private string BottomMessage { get; set; } = string.Empty;
    private int TotalItems { get; set; }
    private int TotalScans { get; set; }
    private int Value { get; set; }
    private bool IsLoading { get; set; }
    private bool IsQuickEditMode { get; set; } = false;
    private string UrlQuickEdit { get; set; } = string.Empty;
    protected override async Task OnInitializedAsync()
    {
        // The counts are still zero here, so the footer reads "Total: 0 Scans, 0 Items" until
        // RefreshItems runs.
        BottomMessage = $"Total: {TotalScans} Scans, {TotalItems} Items";
        // These handlers are registered before InitializeAsync runs, so any of these messages sent
        // during the loading below already reaches this page.
        WeakReferenceMessenger.Default.Register<NotifyChangedCountDetailsList>(this, async (r, m) =>
        {
            // The list may change on another thread, so the refresh and its re-render run on the
            // renderer's dispatcher.
            await InvokeAsync(RefreshItems);
        });

        // Messenger handlers run on the sender's thread, so each one only assigns its field and
        // queues StateHasChanged on the dispatcher rather than calling it directly.
        WeakReferenceMessenger.Default.Register<UpdatePercentValueMessage>(this, (r, m) =>
        {
            Value = m.Value;
            InvokeAsync(StateHasChanged);
        });
        WeakReferenceMessenger.Default.Register<ChangeLoadingOverlay>(this, (r, m) =>
        {
            IsLoading = m.Value;
            InvokeAsync(StateHasChanged);
        });
        WeakReferenceMessenger.Default.Register<ChangeQuickEditModeUrl>(this, (r, m) =>
        {
            UrlQuickEdit = m.Value;
            InvokeAsync(StateHasChanged);
        });
        WeakReferenceMessenger.Default.Register<ChangeQuickEditMode>(this, (r, m) =>
        {
            IsQuickEditMode = m.Value;
            // Leaving quick-edit mode rebuilds the totals text from the last counted values
            // instead of waiting for the next refresh.
            BottomMessage = IsQuickEditMode ? "Tap to Scan Barcode by Camera" : $"Total: {TotalScans} Scans, {TotalItems} Items";
            InvokeAsync(StateHasChanged);
        });
        await InitializeAsync();
    }
    private async Task RefreshItems()
    {
        // TotalItems adds up the quantities, while TotalScans counts the entries; for three scans
        // with quantities 2, 5 and 1 this gives 8 items and 3 scans.
        TotalItems = DataContext.CountDetails.Sum(a => a.Quantity);
        TotalScans = DataContext.CountDetails.Count;
        // UpdateSelection rewrites BottomMessage from the totals, so both counts must be set
        // before it runs.
        await UpdateSelection();
        StateHasChanged();
    }
    private void SelectCountDetail(CountDetail item)
    {
        var i = DataContext.CountDetails.IndexOf(item);
        // The previous card's flag is cleared before the new one is set, so at most one card shows
        // as selected; SelectedCountIndex holds a position in CountDetails itself, not in the
        // newest-first display order.
        var prevSelectedItemIndex = DataContext.SelectedCountIndex;
        if (prevSelectedItemIndex != -1)
            DataContext.CountDetails[prevSelectedItemIndex].IsEditing = false;

        DataContext.CountDetails[i].IsEditing = true;
        DataContext.SelectedCountIndex = i;
        StateHasChanged();
    }
    private async Task UpdateSelection()
    {
        try
        {
            // Quick-edit mode keeps its hint; the totals come back when the mode switches off.
            BottomMessage = IsQuickEditMode ? "Tap to Scan Barcode by Camera" : $"Total: {TotalScans} Scans, {TotalItems} Items";
            if (!DataContext.CountDetails.Any())
                return;

            // Every flag is cleared and only the remembered index is set again, which keeps the
            // flags in step with SelectedCountIndex after the list has changed.
            DataContext.CountDetails.ForEach(item => item.IsEditing = false);
            if (DataContext.SelectedCountIndex == -1)
            { return; }


            DataContext.CountDetails[DataContext.SelectedCountIndex].IsEditing = true;
        }
        catch (Exception ex)
        {
            // Errors are shown in a native alert on the first window's page instead of being
            // rethrown to the caller.
            await Application.Current!.Windows[0].Page.DisplayAlert("Error ", ex.Message, "ok");
        }
    }
    private async Task QrCodeScanner()
    {
        await ProductService.ScanQRCodeAsync();
    }
    private async Task InitializeAsync()
    {
        // The permissions are requested one after another and their results are not checked, so
        // loading continues even if the user denies some of them.
        await Permissions.RequestAsync<Permissions.StorageWrite>();
        await Permissions.RequestAsync<Permissions.StorageRead>();
        await Permissions.RequestAsync<Permissions.Vibrate>();
        await Permissions.RequestAsync<Permissions.Camera>();
        await Permissions.RequestAsync<Permissions.Photos>();
        await Permissions.RequestAsync<Permissions.Media>();
        await BarcodeScanning.Methods.AskForRequiredPermissionAsync();

        DefaultFilePaths();
        var tag = AppPreferences.Tag;
        // A stored tag becomes the batch tag only when it starts with "TAG:"; otherwise
        // DataContext.BatchTag keeps its current value.
        if (tag.StartsWith("TAG:"))
            DataContext.BatchTag = tag;

        // In edit-product mode the SKU list and the count list are not loaded, but the totals are
        // still refreshed.
        if (!AppPreferences.EditProductMode)
        {
            await ProductService.LoadSkusAsync();
            ProductService.LoadCountList();
        }
        
        ProductService.RefreshTotalItems();
    }

    private static void DefaultFilePaths()
    {
        // All three files sit in the platform's external files directory.
        DataContext.ScanFilePath = Path.Combine(FileSystemPlatformImplementation.ExternalFilesDir, "ScanList.txt");
        DataContext.SkuListFilePath = Path.Combine(FileSystemPlatformImplementation.ExternalFilesDir, "SkuList.txt");
        DataContext.SnapQtyFilePath = Path.Combine(FileSystemPlatformImplementation.ExternalFilesDir, "snapQty.txt");
        // For either of these two product names the scan list is written to invent.txt instead of
        // ScanList.txt.
        if (DataContext.ProductShortName is "AmberPOS" or "HarbortouchPOS")
        {
            DataContext.ScanFilePath = Path.Combine(FileSystemPlatformImplementation.ExternalFilesDir, "invent.txt");
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Each source position has its own fixed sequence number, so the renderer's diff can match
        // frames between renders, and the branches below use numbers that do not overlap.
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "site-wrapper");
        builder.OpenElement(2, "div");
        builder.AddAttribute(3, "class", "site");

        builder.OpenElement(4, "header");
        builder.AddAttribute(5, "class", "mud-dark rounded-b-lg");
        builder.OpenComponent<Header>(6);
        builder.CloseComponent();
        builder.CloseElement();

        builder.OpenElement(7, "main");
        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "sections");
        // The loading state takes precedence over both the list view and the quick-edit view.
        if (IsLoading)
        {
            builder.OpenComponent<MudProgressCircular>(10);
            builder.AddComponentParameter(11, nameof(MudProgressCircular.Color), MudBlazor.Color.Secondary);
            builder.AddComponentParameter(12, nameof(MudProgressCircular.Indeterminate), true);
            builder.CloseComponent();
        }
        else if (!IsQuickEditMode)
        {
            if (DataContext.CountDetails.Count == 0)
            {
                builder.AddMarkupContent(13, "<b>No Items Yet</b>");
            }
            else
            {
                // Cards are shown newest first by Date; the sort only affects display and leaves
                // the order of CountDetails unchanged.
                foreach (var item in DataContext.CountDetails.OrderByDescending(x => x.Date))
                {
                    builder.OpenComponent<CountDetailCard>(14);
                    // Each callback captures its own item, so tapping a card selects that card's
                    // entry.
                    builder.AddComponentParameter(15, "OnClickCallback", EventCallback.Factory.Create(this, () => SelectCountDetail(item)));
                    builder.AddComponentParameter(16, "CountDetail", item);
                    builder.AddComponentParameter(17, "IsSelected", item.IsEditing);
                    // Keying by the item instance lets the renderer keep each card's component
                    // when the sorted order shifts after a new scan.
                    builder.SetKey(item);
                    builder.CloseComponent();
                }
            }
        }
        else
        {
            builder.OpenComponent<MudPaper>(18);
            builder.AddComponentParameter(19, nameof(MudPaper.Style), "height: 72dvh; width: 100%;");
            builder.AddComponentParameter(20, nameof(MudPaper.Elevation), 3);
            builder.AddComponentParameter(21, nameof(MudPaper.ChildContent), (RenderFragment)(content =>
            {
                content.OpenElement(22, "iframe");
                content.AddAttribute(23, "frameborder", "0");
                // The iframe loads whatever URL the last ChangeQuickEditModeUrl message carried.
                content.AddAttribute(24, "src", UrlQuickEdit);
                content.AddAttribute(25, "class", "rounded");
                content.AddAttribute(26, "style", "width: 100%; height: 100%; border: none;");
                content.CloseElement();
            }));
            builder.CloseComponent();
        }
        builder.CloseElement();
        builder.CloseElement();

        builder.OpenElement(27, "footer");
        builder.AddAttribute(28, "class", "mud-dark rounded-t-lg");
        builder.OpenComponent<Footer>(29);
        builder.AddComponentParameter(30, "BottomMessage", BottomMessage);
        // The footer's camera button starts a scan through the product service.
        builder.AddComponentParameter(31, "CameraClick", EventCallback.Factory.Create(this, QrCodeScanner));
        builder.CloseComponent();
        builder.CloseElement();

        builder.CloseElement();
        builder.CloseElement();
    }
}
