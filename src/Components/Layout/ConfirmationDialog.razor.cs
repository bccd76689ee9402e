/*
 * Asks the user to type a given word before an action goes ahead, shown as a MudBlazor dialog. The
 * text field writes its value into ConfirmationBox, and Submit compares that with WordToConfirm,
 * ignoring case under the current culture. A match closes the dialog with an Ok result carrying
 * true. Otherwise a native MAUI alert on the first window repeats the word to type and the dialog
 * stays open. Cancel dismisses the dialog through the cascaded dialog instance.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System;
using Color = MudBlazor.Color;

namespace FendeTia.Components.Layout
{
  public class ConfirmationDialog : ComponentBase
  {
    /// <summary>
    /// Supplied by the MudBlazor dialog provider when this component is shown as a dialog; both
    /// Cancel and Submit close the dialog through it.
    /// </summary>
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = default!;
    [Parameter] public string ConfirmationText { get; set; } = string.Empty;
    [Parameter] public string ConfirmationBox { get; set; } = string.Empty;
    [Parameter] public string WordToConfirm { get; set; } = string.Empty;

    private void Cancel()
    {
      MudDialog.Cancel();
    }

    private void Submit()
    {
      // Example: with WordToConfirm "delete", typing "DELETE" closes with Ok(true), while "delete
      // " with a trailing space does not match and shows the alert.
      if (ConfirmationBox.Equals(WordToConfirm, StringComparison.CurrentCultureIgnoreCase))
      {
        MudDialog.Close(DialogResult.Ok(true));
      }
      else
      {
        Microsoft.Maui.Controls.Application.Current.Windows[0].Page.DisplayAlert("Error", "Please type " + WordToConfirm + " to confirm", "OK");
      }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenComponent<MudDialog>(0);
      builder.AddAttribute(1, "DialogContent", (RenderFragment)(contentBuilder =>
      {
        contentBuilder.OpenComponent<MudText>(2);
        contentBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(textBuilder =>
        {
          textBuilder.AddContent(4, ConfirmationText);
        }));
        contentBuilder.CloseComponent();
        contentBuilder.AddMarkupContent(5, "\r\n    <br>\r\n    ");
        contentBuilder.OpenComponent<MudTextField<string>>(6);
        contentBuilder.AddComponentParameter(7, "Variant", Variant.Outlined);
        contentBuilder.AddComponentParameter(8, "Margin", Margin.Dense);
        // With Immediate false, MudBlazor updates the bound value when the field's change is
        // committed rather than on every keystroke.
        contentBuilder.AddComponentParameter(9, "Immediate", false);
        contentBuilder.AddComponentParameter(10, "Value", ConfirmationBox);
        // Writes the typed text back into the ConfirmationBox parameter, which is the value Submit
        // compares.
        contentBuilder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, value => ConfirmationBox = value));
        contentBuilder.CloseComponent();
      }));
      builder.AddAttribute(12, "DialogActions", (RenderFragment)(actionsBuilder =>
      {
        actionsBuilder.OpenComponent<MudButton>(13);
        actionsBuilder.AddComponentParameter(14, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Cancel));
        actionsBuilder.AddAttribute(15, "ChildContent", (RenderFragment)(buttonBuilder =>
        {
          buttonBuilder.AddContent(16, "Cancel");
        }));
        actionsBuilder.CloseComponent();
        actionsBuilder.AddMarkupContent(17, "\r\n    ");
        actionsBuilder.OpenComponent<MudButton>(18);
        actionsBuilder.AddComponentParameter(19, "Color", Color.Success);
        actionsBuilder.AddComponentParameter(20, "Variant", Variant.Filled);
        actionsBuilder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Submit));
        actionsBuilder.AddAttribute(22, "ChildContent", (RenderFragment)(buttonBuilder =>
        {
          buttonBuilder.AddContent(23, "Confirm");
        }));
        actionsBuilder.CloseComponent();
      }));
      builder.CloseComponent();
    }
  }
}
