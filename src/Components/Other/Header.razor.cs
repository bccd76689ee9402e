/*
 * Renders the scan bar: a text field, an add button and a scanner button. Pressing Enter in the
 * field or clicking the add button runs AddToListAsync. It passes the typed code to AddCodeAsync
 * if the code has any non-blank text. Then, whether or not adding failed, it clears the field,
 * refocuses it and refreshes the item totals. The scanner button calls ScanQRCodeAsync and reports
 * any exception in a native alert. DataContext.SelectedCountIndex is shared state that this
 * component sets around each add.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using FendeTia.Data;
using FendeTia.Services.Contracts;
using FendeTia.Services.Messages;
using Application = Microsoft.Maui.Controls.Application;
using Color = MudBlazor.Color;
using Size = MudBlazor.Size;

namespace FendeTia.Components.Other
{
  public class Header : ComponentBase
  {
    /// <summary>
    /// Captured on render; AddToListAsync uses it to blur and refocus the field, so that method
    /// relies on the component having rendered at least once.
    /// </summary>
    private MudTextField<string>? txtSearchBox;
    private bool _drawerOpen = true;

    [Inject] private IProductService ProductService { get; set; } = default!;

    private string Search { get; set; } = string.Empty;

    /// <summary>
    /// Receives every key-down from the field; only "Enter" triggers an add, and all other keys are
    /// ignored.
    /// </summary>
    private async void OnKeyPressed(KeyboardEventArgs e)
    {
      if (e.Key == "Enter")
      {
        await AddToListAsync();
      }
    }

    private async Task QrCodeScanner()
    {
      try
      {
        await ProductService.ScanQRCodeAsync();
      }
      catch (Exception e)
      {
        // Scanner failures are shown as a native alert on the first window. Errors from adding a
        // code show in the app's own alert, from AddToListAsync.
        await Application.Current.Windows[0].Page.DisplayAlert("Error ", e.Message, "ok");
      }
    }

    private async Task AddToListAsync()
    {
      try
      {
        // Takes focus off the field while the code is processed; the finally block puts it back.
        await txtSearchBox!.BlurAsync();

        // TrimEnd strips only trailing whitespace, so "   " is skipped. " 123" passes the check
        // and is sent with its leading space, since Search itself is passed, not the trimmed copy.
        if (Search.TrimEnd().Length > 0)
        {
          // The index is -1 while AddCodeAsync runs and becomes 0 only if that call returns
          // normally; if it throws, the index stays -1.
          DataContext.SelectedCountIndex = -1;
          await ProductService.AddCodeAsync(Search);
          DataContext.SelectedCountIndex = 0;
        }
      }
      catch (Exception e)
      {
        // Shown as AddCodeAsync shows an unknown code; the field is still cleared below, ready
        // for the next scan.
        WeakReferenceMessenger.Default.Send<DisplayAlertMudBlazor>(new("Error ", e.Message, "OK"));
      }
      finally
      {
        // Runs on success and failure alike, so a rejected code does not stay in the field and the
        // next one can be entered at once.
        Search = string.Empty;
        await txtSearchBox!.FocusAsync();
        // Totals are refreshed even when nothing was added, such as for blank input.
        ProductService.RefreshTotalItems();
        // OnKeyPressed is async void, so the rerender that follows the Enter key event runs before
        // this method finishes. This call is what shows the cleared field and the new totals.
        StateHasChanged();
      }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenComponent<MudGrid>(0);
      builder.AddComponentParameter(1, "Spacing", 3);
      builder.AddAttribute(2, "ChildContent", (RenderFragment)(gridBuilder =>
      {
        gridBuilder.OpenComponent<MudItem>(3);
        gridBuilder.AddComponentParameter(4, "xs", 8);
        gridBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(itemBuilder =>
        {
          itemBuilder.OpenComponent<MudTextField<string>>(6);
          itemBuilder.AddComponentParameter(7, "Placeholder", "Scan or type code");
          itemBuilder.AddComponentParameter(8, "Variant", Variant.Outlined);
          itemBuilder.AddComponentParameter(9, "Margin", Margin.Dense);
          // Immediate true updates Search on each keystroke, so it already holds the whole code
          // when the Enter key-down arrives.
          itemBuilder.AddComponentParameter(10, "Immediate", true);
          itemBuilder.AddComponentParameter(11, "FullWidth", true);
          itemBuilder.AddComponentParameter(12, "OnKeyDown", EventCallback.Factory.Create<KeyboardEventArgs>(this, OnKeyPressed));
          itemBuilder.AddComponentParameter(13, "Value", Search);
          itemBuilder.AddComponentParameter(14, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Search = value));
          itemBuilder.AddComponentReferenceCapture(15, component => txtSearchBox = (MudTextField<string>)component);
          itemBuilder.CloseComponent();
        }));
        gridBuilder.CloseComponent();
        gridBuilder.AddMarkupContent(16, "\r\n  ");
        gridBuilder.OpenComponent<MudItem>(17);
        gridBuilder.AddComponentParameter(18, "xs", 2);
        gridBuilder.AddComponentParameter(19, "Class", "align-self-center");
        gridBuilder.AddAttribute(20, "ChildContent", (RenderFragment)(itemBuilder =>
        {
          itemBuilder.OpenComponent<MudIconButton>(21);
          itemBuilder.AddComponentParameter(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, AddToListAsync));
          itemBuilder.AddComponentParameter(23, "Variant", Variant.Filled);
          itemBuilder.AddComponentParameter(24, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M14 2H6c-1.1 0-1.99.9-1.99 2L4 20c0 1.1.89 2 1.99 2H18c1.1 0 2-.9 2-2V8l-6-6zm2 14h-3v3h-2v-3H8v-2h3v-3h2v3h3v2zm-3-7V3.5L18.5 9H13z\"/>");
          itemBuilder.AddComponentParameter(25, "Color", Color.Info);
          itemBuilder.AddComponentParameter(26, "Size", Size.Medium);
          itemBuilder.CloseComponent();
        }));
        gridBuilder.CloseComponent();
        gridBuilder.AddMarkupContent(27, "\r\n  ");
        gridBuilder.OpenComponent<MudItem>(28);
        gridBuilder.AddComponentParameter(29, "xs", 2);
        gridBuilder.AddComponentParameter(30, "Class", "align-self-center");
        gridBuilder.AddAttribute(31, "ChildContent", (RenderFragment)(itemBuilder =>
        {
          itemBuilder.OpenComponent<MudIconButton>(32);
          itemBuilder.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, QrCodeScanner));
          itemBuilder.AddComponentParameter(34, "Variant", Variant.Filled);
          itemBuilder.AddComponentParameter(35, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><circle cx=\"12\" cy=\"12\" r=\"3.2\"/><path d=\"M9 2L7.17 4H4c-1.1 0-2 .9-2 2v12c0 1.1.9 2 2 2h16c1.1 0 2-.9 2-2V6c0-1.1-.9-2-2-2h-3.17L15 2H9zm3 15c-2.76 0-5-2.24-5-5s2.24-5 5-5 5 2.24 5 5-2.24 5-5 5z\"/>");
          itemBuilder.AddComponentParameter(36, "Color", Color.Info);
          itemBuilder.AddComponentParameter(37, "Size", Size.Medium);
          itemBuilder.CloseComponent();
        }));
        gridBuilder.CloseComponent();
      }));
      builder.CloseComponent();
    }
  }
}
