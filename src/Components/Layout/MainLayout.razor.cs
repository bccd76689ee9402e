/*
 * Builds the app's shell: a dark theme, dialog and snackbar providers, an app bar with a drawer
 * toggle and a centred title, a responsive drawer holding NavMenu, and the routed page body. On
 * initialization it subscribes to two messages on the default WeakReferenceMessenger. Through
 * them, other code can raise a MudBlazor message box or change the title without holding a
 * reference to the layout. Dialogs opened through IDialogService from pages in this layout depend
 * on the providers rendered here.
 */
using CommunityToolkit.Mvvm.Messaging;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Threading.Tasks;
using FendeTia.Services.Messages;
using FendeTia.Messages;
using FendeTia.Data;
using Color = MudBlazor.Color;

namespace FendeTia.Components.Layout
{
  public class MainLayout : LayoutComponentBase
  {
    [Inject] private IDialogService DialogService { get; set; } = default!;

    /// <summary>
    /// Title shown in the app bar; it keeps its initial text until the first ChangeQuickEditMode
    /// message replaces it.
    /// </summary>
    private string QuickEditTitle { get; set; } = "CaldeLia Count";

    /// <summary>
    /// The drawer starts open. The app bar button flips this field, and the drawer updates it
    /// through OpenChanged, so both agree on the state.
    /// </summary>
    private bool _drawerOpen = true;
    public string Search { get; set; } = string.Empty;

    protected override Task OnInitializedAsync()
    {
      // The messenger holds this layout weakly as the recipient, so the subscription does not keep
      // the layout alive.
      WeakReferenceMessenger.Default.Register<DisplayAlertMudBlazor>(this, (r, m) =>
      {
        // The returned task is not awaited, so the handler returns at once while the box stays up
        // until the user presses the button labelled YesButton.
        DialogService.ShowMessageBox(m.Title, m.Message, m.YesButton);
      }
      );

      WeakReferenceMessenger.Default.Register<ChangeQuickEditMode>(this, (r, m) =>
      {
        // True shows "Online Edit Mode" and false shows "Offline Count Mode".
        QuickEditTitle = m.Value ? "Online Edit Mode" : "Offline Count Mode";
        // Changing the field alone would not rerender the layout. InvokeAsync runs StateHasChanged
        // on the component's dispatcher, which matters when the message is sent from outside it.
        InvokeAsync(StateHasChanged);
      }
      );

      return base.OnInitializedAsync();
    }

    private void DrawerToggle()
    {
      _drawerOpen = !_drawerOpen;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenComponent<MudThemeProvider>(0);
      builder.AddComponentParameter(1, "IsDarkMode", true);
      builder.CloseComponent();
      builder.AddMarkupContent(2, "\r\n");
      builder.OpenComponent<MudDialogProvider>(3);
      builder.AddComponentParameter(4, "MaxWidth", MaxWidth.ExtraSmall);
      // With BackdropClick false, clicking outside a dialog does not close it, so a dialog ends
      // only through its own buttons, such as Cancel or Confirm in ConfirmationDialog.
      builder.AddComponentParameter(5, "BackdropClick", false);
      builder.CloseComponent();
      builder.AddMarkupContent(6, "\r\n");
      builder.OpenComponent<MudSnackbarProvider>(7);
      builder.CloseComponent();
      builder.AddMarkupContent(8, "\r\n\r\n");
      builder.OpenComponent<MudLayout>(9);
      builder.AddAttribute(10, "ChildContent", (RenderFragment)(layoutBuilder =>
      {
        layoutBuilder.OpenComponent<MudAppBar>(11);
        layoutBuilder.AddComponentParameter(12, "Elevation", 0);
        layoutBuilder.AddComponentParameter(13, "Dense", true);
        layoutBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(appBarBuilder =>
        {
          appBarBuilder.OpenComponent<MudIconButton>(15);
          appBarBuilder.AddComponentParameter(16, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M3 18h18v-2H3v2zm0-5h18v-2H3v2zm0-7v2h18V6H3z\"/>");
          appBarBuilder.AddComponentParameter(17, "Color", Color.Inherit);
          appBarBuilder.AddComponentParameter(18, "Edge", Edge.Start);
          // Only flips the field; the event callback then rerenders this component, which passes
          // the new Open value to the drawer.
          appBarBuilder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, e => { DrawerToggle(); }));
          appBarBuilder.CloseComponent();
          appBarBuilder.AddMarkupContent(20, "\r\n\r\n    ");
          appBarBuilder.OpenComponent<MudGrid>(21);
          appBarBuilder.AddComponentParameter(22, "Justify", Justify.Center);
          appBarBuilder.AddAttribute(23, "ChildContent", (RenderFragment)(gridBuilder =>
          {
            gridBuilder.OpenComponent<MudItem>(24);
            gridBuilder.AddAttribute(25, "ChildContent", (RenderFragment)(itemBuilder =>
            {
              itemBuilder.OpenComponent<MudText>(26);
              itemBuilder.AddComponentParameter(27, "Align", Align.Center);
              itemBuilder.AddComponentParameter(28, "Class", "ms-n8");
              itemBuilder.AddAttribute(29, "ChildContent", (RenderFragment)(textBuilder =>
              {
                textBuilder.OpenElement(30, "b");
                textBuilder.AddAttribute(31, "b-log4rm0yyk");
                textBuilder.AddContent(32, QuickEditTitle);
                textBuilder.CloseElement();
              }));
              itemBuilder.CloseComponent();
            }));
            gridBuilder.CloseComponent();
          }));
          appBarBuilder.CloseComponent();
        }));
        layoutBuilder.CloseComponent();
        layoutBuilder.AddMarkupContent(33, "\r\n\r\n  ");
        layoutBuilder.OpenComponent<MudDrawer>(34);
        layoutBuilder.AddComponentParameter(35, "Variant", DrawerVariant.Responsive);
        layoutBuilder.AddComponentParameter(36, "Open", _drawerOpen);
        // Keeps _drawerOpen in step when the drawer changes its own state, so the next toggle
        // moves it the right way.
        layoutBuilder.AddComponentParameter(37, "OpenChanged", EventCallback.Factory.Create<bool>(this, newState => _drawerOpen = newState));
        layoutBuilder.AddAttribute(38, "ChildContent", (RenderFragment)(drawerBuilder =>
        {
          drawerBuilder.OpenComponent<NavMenu>(39);
          drawerBuilder.CloseComponent();
        }));
        layoutBuilder.CloseComponent();
        layoutBuilder.AddMarkupContent(40, "\r\n\r\n\r\n  ");
        layoutBuilder.OpenComponent<MudMainContent>(41);
        layoutBuilder.AddAttribute(42, "ChildContent", (RenderFragment)(contentBuilder =>
        {
          // Body is the routed page content that Blazor supplies to the layout.
          contentBuilder.AddContent(43, Body);
        }));
        layoutBuilder.CloseComponent();
      }));
      builder.CloseComponent();
    }
  }
}
