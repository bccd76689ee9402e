/*
 * A confirmation dialog that shows a caller-supplied text, collects a note in a text field and, on
 * Submit, awaits the product service's cloud save of the trimmed note before closing with an Ok
 * result. The note is kept in the Note property, which the text field writes back on every
 * keystroke. Cancel closes the dialog without calling the service. The markup is built by hand in
 * BuildRenderTree.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using System.Threading.Tasks;
using FendeTia.Services.Contracts;
using Color = MudBlazor.Color;

namespace FendeTia.Components.Layout
{
  /// <summary>
  /// Dialog that takes a note, memo, tag or identifier and submits the scan list to the POS service
  /// under a file name built from it.
  /// </summary>
  public class SubmitToPosDbDialog : ComponentBase
  {
    /// <summary>
    /// Supplied by the enclosing MudBlazor dialog host; both Cancel and Submit close the dialog
    /// through it.
    /// </summary>
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = default!;
    [Inject] private IProductService ProductService { get; set; } = default!;
    [Parameter] public string ConfirmationText { get; set; } = string.Empty;
    /// <summary>
    /// Seeds the text field and is overwritten by its ValueChanged callback, so it always holds the
    /// last typed text.
    /// </summary>
    [Parameter] public string Note { get; set; } = string.Empty;

    private void Cancel()
    {
      MudDialog.Cancel();
    }

    /// <summary>
    /// Surrounding spaces are trimmed before saving, so "  aisle 3 " is sent as "aisle 3". The
    /// tests show the result as the file STORE1_aisle 3.txt.
    /// </summary>
    private async Task Submit()
    {
      // The service tells the user the outcome itself, so the dialog only closes afterwards.
      await ProductService.SaveFileToCloudServerAsync(Note.Trim());
      // Reached only after the save has finished, so the caller sees the Ok result after the
      // outcome is known.
      MudDialog.Close(DialogResult.Ok(true));
    }

    /// <summary>
    /// The sequence numbers 0 to 23 identify fixed positions in the tree for Blazor's diffing. Each
    /// must stay unique and constant across renders, including inside the nested fragments.
    /// </summary>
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
        // Immediate, so the note is current when Submit is clicked straight after typing.
        contentBuilder.AddComponentParameter(9, "Immediate", true);
        contentBuilder.AddComponentParameter(10, "Value", Note);
        // Writing Note directly gives two-way binding without a parent. The callback is created
        // with this as receiver, so the component re-renders after each change.
        contentBuilder.AddComponentParameter(11, "ValueChanged", EventCallback.Factory.Create<string>(this, value => Note = value));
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
        // Submit returns a Task, and the EventCallback awaits it. The dialog therefore stays open
        // until the save completes.
        actionsBuilder.AddComponentParameter(21, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Submit));
        actionsBuilder.AddAttribute(22, "ChildContent", (RenderFragment)(buttonBuilder =>
        {
          buttonBuilder.AddContent(23, "Submit");
        }));
        actionsBuilder.CloseComponent();
      }));
      builder.CloseComponent();
    }
  }
}
