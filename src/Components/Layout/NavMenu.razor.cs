/*
 * Builds the side navigation menu in code from MudBlazor components: a header card, then a column
 * of action links. Each link's click is routed to the injected product, dialog and snackbar
 * services or to the shared DataContext and AppPreferences. One flag, IsQuickEditModeActive,
 * decides which links are hidden. It changes only when a ChangeQuickEditMode message arrives
 * through the default WeakReferenceMessenger, and the menu then re-renders. Rendering uses fixed
 * sequence numbers, and the helper methods wrap each text and link in its own region so their
 * inner numbering can restart at zero.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using FendeTia.Data;
using FendeTia.Messages;
using FendeTia.Services.Contracts;
using Application = Microsoft.Maui.Controls.Application;

namespace FendeTia.Components.Layout
{
    public class NavMenu : ComponentBase
    {
        [Inject] private ISnackbar SnackbarService { get; set; } = null!;
        [Inject] private IDialogService DialogService { get; set; } = null!;
        [Inject] private IProductService ProductService { get; set; } = null!;

        /// <summary>
        /// Set only by the ChangeQuickEditMode handler. True hides the clear, submit, export and
        /// quick-edit links and shows Inventory Count; false does the reverse.
        /// </summary>
        private bool IsQuickEditModeActive { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers are fixed literals that rise in source order (0–14, then 20–30), so
            // the renderer's diff can match each frame to the same frame on the next render.
            builder.OpenComponent<MudNavMenu>(0);
            builder.AddComponentParameter(1, "Rounded", true);
            builder.AddComponentParameter(2, "ChildContent", (RenderFragment)(menu =>
            {
                menu.OpenComponent<MudCard>(3);
                menu.AddComponentParameter(4, "Square", true);
                menu.AddComponentParameter(5, "Elevation", 0);
                menu.AddComponentParameter(6, "ChildContent", (RenderFragment)(card =>
                {
                    card.OpenComponent<MudCardMedia>(7);
                    card.AddComponentParameter(8, "Image", "images/splash.png");
                    card.AddComponentParameter(9, "Height", 180);
                    card.AddComponentParameter(10, "Class", "object-fill mud-dark");
                    card.CloseComponent();

                    card.OpenComponent<MudCardContent>(11);
                    card.AddComponentParameter(12, "ChildContent", (RenderFragment)(content =>
                    {
                        AddText(content, 13, Typo.h6, "px-4", "CaldeLia Count");
                        AddText(content, 14, Typo.body2, "px-4 mud-text-secondary", "Action Menu");
                    }));
                    card.CloseComponent();
                }));
                menu.CloseComponent();

                // No hidden argument is passed, so the parameter is left out and this link shows
                // in both modes, as do Help and Exit.
                AddNavLink(menu, 20,
                    EventCallback.Factory.Create<MouseEventArgs>(this, QrCodeScanner),
                    "<g><rect fill=\"none\" height=\"24\" width=\"24\"/></g><g><g><path d=\"M3,11h8V3H3V11z M5,5h4v4H5V5z\"/><path d=\"M3,21h8v-8H3V21z M5,15h4v4H5V15z\"/><path d=\"M13,3v8h8V3H13z M19,9h-4V5h4V9z\"/><rect height=\"2\" width=\"2\" x=\"19\" y=\"19\"/><rect height=\"2\" width=\"2\" x=\"13\" y=\"13\"/><rect height=\"2\" width=\"2\" x=\"15\" y=\"15\"/><rect height=\"2\" width=\"2\" x=\"13\" y=\"17\"/><rect height=\"2\" width=\"2\" x=\"15\" y=\"19\"/><rect height=\"2\" width=\"2\" x=\"17\" y=\"17\"/><rect height=\"2\" width=\"2\" x=\"17\" y=\"13\"/><rect height=\"2\" width=\"2\" x=\"19\" y=\"15\"/></g></g>",
                    "Scan QR Code");

                // This link and the next three pass the flag directly, so they disappear while
                // quick-edit mode is on.
                AddNavLink(menu, 21,
                    EventCallback.Factory.Create<MouseEventArgs>(this, ClearScanList),
                    "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M5 13h14v-2H5v2zm-2 4h14v-2H3v2zM7 7v2h14V7H7z\"/>",
                    "Clear Scan List",
                    IsQuickEditModeActive);

                AddNavLink(menu, 22,
                    EventCallback.Factory.Create<MouseEventArgs>(this, SubmitToPosDb),
                    "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M17,17h2v4c0,1.1-0.9,2-2,2H7c-1.1,0-2-0.9-2-2V3c0-1.1,0.9-1.99,2-1.99L17,1c1.1,0,2,0.9,2,2v4h-2V6H7v12h10V17z M22,12 l-4-4v3h-5v2h5v3L22,12z\"/>",
                    "Submit to POS DB",
                    IsQuickEditModeActive);

                AddNavLink(menu, 23,
                    EventCallback.Factory.Create<MouseEventArgs>(this, ExportManuallyScanList),
                    "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M9 3L5 6.99h3V14h2V6.99h3L9 3zm7 14.01V10h-2v7.01h-3L15 21l4-3.99h-3z\"/>",
                    "Manually Export",
                    IsQuickEditModeActive);

                AddNavLink(menu, 24,
                    EventCallback.Factory.Create<MouseEventArgs>(this, QuickEditMode),
                    "<rect fill=\"none\" height=\"24\" width=\"24\"/><path d=\"M3,10h11v2H3V10z M3,8h11V6H3V8z M3,16h7v-2H3V16z M18.01,12.87l0.71-0.71c0.39-0.39,1.02-0.39,1.41,0l0.71,0.71 c0.39,0.39,0.39,1.02,0,1.41l-0.71,0.71L18.01,12.87z M17.3,13.58l-5.3,5.3V21h2.12l5.3-5.3L17.3,13.58z\"/>",
                    "Quick Edit Product",
                    IsQuickEditModeActive);

                // Passes the negated flag, so this is the only action link that appears while
                // quick-edit mode is on, giving the way back.
                AddNavLink(menu, 25,
                    EventCallback.Factory.Create<MouseEventArgs>(this, BackToInventoryCount),
                    "<path d=\"M0 0h24v24H0V0z\" fill=\"none\"/><path d=\"M20 2H4c-1 0-2 .9-2 2v3.01c0 .72.43 1.34 1 1.69V20c0 1.1 1.1 2 2 2h14c.9 0 2-.9 2-2V8.7c.57-.35 1-.97 1-1.69V4c0-1.1-1-2-2-2zm-5 12H9v-2h6v2zm5-7H4V4l16-.02V7z\"/>",
                    "Inventory Count",
                    !IsQuickEditModeActive);

                menu.OpenComponent<MudDivider>(26);
                menu.AddComponentParameter(27, "Class", "my-2");
                menu.AddComponentParameter(28, "DividerType", DividerType.Middle);
                menu.CloseComponent();

                AddNavLink(menu, 29,
                    EventCallback.Factory.Create<MouseEventArgs>(this, Help),
                    "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm1 17h-2v-2h2v2zm2.07-7.75l-.9.92C13.45 12.9 13 13.5 13 15h-2v-.5c0-1.1.45-2.1 1.17-2.83l1.24-1.26c.37-.36.59-.86.59-1.41 0-1.1-.9-2-2-2s-2 .9-2 2H8c0-2.21 1.79-4 4-4s4 1.79 4 4c0 .88-.36 1.68-.93 2.25z\"/>",
                    "Help");

                AddNavLink(menu, 30,
                    EventCallback.Factory.Create<MouseEventArgs>(this, ExitApp),
                    "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M10.09 15.59L11.5 17l5-5-5-5-1.41 1.41L12.67 11H3v2h9.67l-2.58 2.59zM19 3H5c-1.11 0-2 .9-2 2v4h2V5h14v14H5v-4H3v4c0 1.1.89 2 2 2h14c1.1 0 2-.9 2-2V5c0-1.1-.9-2-2-2z\"/>",
                    "Exit");
            }));
            builder.CloseComponent();
        }

        /// <summary>
        /// Opens a region at the caller's sequence number, so the inner numbers 0–3 are local to
        /// that region. For example, the header calls it at 13 and 14, and both calls reuse 0–3
        /// without clashing.
        /// </summary>
        private static void AddText(RenderTreeBuilder builder, int sequence, Typo typo, string cssClass, string text)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudText>(0);
            builder.AddComponentParameter(1, "Typo", typo);
            builder.AddComponentParameter(2, "Class", cssClass);
            builder.AddComponentParameter(3, "ChildContent", (RenderFragment)(b => b.AddContent(0, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        /// <summary>
        /// Uses the same region scheme as AddText. The caller's sequence (20–25, 29, 30) places the
        /// link, and inside it OnClick, Icon, hidden and ChildContent take 1–4.
        /// </summary>
        private static void AddNavLink(RenderTreeBuilder builder, int sequence, EventCallback<MouseEventArgs> onClick,
            string icon, string text, bool? hidden = null)
        {
            builder.OpenRegion(sequence);
            builder.OpenComponent<MudNavLink>(0);
            builder.AddComponentParameter(1, "OnClick", onClick);
            builder.AddComponentParameter(2, "Icon", icon);
            // With null the hidden parameter is omitted entirely rather than set to false.
            // Skipping sequence 3 is allowed because numbers need only increase.
            if (hidden.HasValue)
            {
                builder.AddComponentParameter(3, "hidden", hidden.Value);
            }
            builder.AddComponentParameter(4, "ChildContent", (RenderFragment)(b => b.AddContent(0, text)));
            builder.CloseComponent();
            builder.CloseRegion();
        }

        protected override Task OnInitializedAsync()
        {
            // The messenger holds this component weakly, so the registration alone does not keep
            // it alive.
            WeakReferenceMessenger.Default.Register<ChangeQuickEditMode>(this, (r, m) =>
            {
                IsQuickEditModeActive = m.Value;
                // The handler may run outside the renderer's context, so the re-render is queued
                // through InvokeAsync instead of calling StateHasChanged directly.
                InvokeAsync(StateHasChanged);
            });

            return base.OnInitializedAsync();
        }

        private async Task QrCodeScanner()
        {
            await ProductService.ScanQRCodeAsync();
        }

        private async Task ExportManuallyScanList()
        {
            // The export returns the path of the written file, which the success message reports.
            var path = await ProductService.ExportCountListAsync();
            if (DataContext.CountDetails.Count == 0)
            {
                SnackbarService.Add("Scan list saved to " + path, Severity.Success);
            }
        }

        private async Task ClearScanList()
        {
            //https://mudblazor.com/components/dialog#result
            var options = new DialogParameters<ConfirmationDialog>
            {
                { x => x.ConfirmationText, "Type DELETEALL to clear the scan list." },
                { x => x.WordToConfirm, "DELETEALL" }
            };
            // Awaiting Result waits until the dialog closes, whether it is confirmed or cancelled.
            var dialogResult = await DialogService.Show<ConfirmationDialog>("Confirmation", options).Result;

            var modalResult = dialogResult.Data;
            // Only a boxed true matches. A cancelled dialog, a null Data or a false value leaves
            // the file and the list untouched.
            if (modalResult is bool and true)
            {
                // Clears the file on disk, the in-memory list and the batch tag in both
                // DataContext and preferences, so nothing reloads the old scans or tag.
                File.Delete(DataContext.ScanFilePath);
                DataContext.CountDetails.Clear();
                DataContext.BatchTag = string.Empty;
                AppPreferences.Tag = string.Empty;
                // Runs last so the recomputed totals see the already emptied list.
                ProductService.RefreshTotalItems();
            }
        }

        private async Task SubmitToPosDb()
        {
            var options = new DialogParameters<SubmitToPosDbDialog>
            {
                { x => x.ConfirmationText, "Submitted list must be loaded to POS within 48 hours" }
            };
            // The dialog is awaited, but its result is not read here.
            await DialogService.ShowAsync<SubmitToPosDbDialog>("Type a note, memo, tag or identifier", options);
        }

        private void QuickEditMode()
        {
            // An empty QuickEditUrl opens a guide page in a custom tab instead of switching modes.
            if (AppPreferences.QuickEditUrl.Length > 0)
            {
                ProductService.QuickEditProductMode(true);
            }
            else
            {
                ProductService.LoadUrlOnCustomTabAsync(
                    "https://support.example/knowledge-base/accessing-pos-in-web-browser/");
            }
        }

        private void BackToInventoryCount()
        {
            // The links do not flip here; IsQuickEditModeActive changes only when a
            // ChangeQuickEditMode message is received.
            ProductService.QuickEditProductMode(false);
        }

        private void Help()
        {
            var helpUrl = "https://support.example/knowledge-base/using-android-count-app/";
            // If no SKU list file exists yet, the help link opens the page about uploading one
            // instead of the general usage page.
            if (!File.Exists(DataContext.SkuListFilePath))
            {
                helpUrl = "https://support.example/knowledge-base/uploading-sku-list-inventory-count-scanner/";
            }

            ProductService.LoadUrlOnCustomTabAsync(helpUrl);
        }

        private void ExitApp()
        {
            // Quits through the MAUI application object rather than navigating anywhere.
            Application.Current!.Quit();
        }
    }
}
