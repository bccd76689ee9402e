/*
 * Shows an indeterminate progress spinner above a line of text that reads the integer Value
 * followed by " %". The percentage is not computed here: the parent sets Value, and a new value
 * appears on the next render, so 42 renders as "42 %".
 */
using MudBlazor;
using FendeTia.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Color = MudBlazor.Color;

namespace FendeTia.Components.Layout
{
  public class GetFromWooServer : ComponentBase
  {
    [CascadingParameter] private IMudDialogInstance MudDialog { get; set; } = default!;
    [Parameter] public int Value { get; set; } = default!;
    [Inject] private IProductService ProductService { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
      builder.OpenComponent<MudContainer>(0);
      builder.AddAttribute(1, "ChildContent", (RenderFragment)(containerBuilder =>
      {
        containerBuilder.OpenComponent<MudProgressCircular>(2);
        containerBuilder.AddComponentParameter(3, "Color", Color.Secondary);
        // Indeterminate keeps the spinner animating whatever Value holds, so the circle does not
        // reflect the percentage; only the text below it does.
        containerBuilder.AddComponentParameter(4, "Indeterminate", true);
        containerBuilder.CloseComponent();
        containerBuilder.AddMarkupContent(5, "\r\n    <br>\r\n    ");
        containerBuilder.OpenComponent<MudText>(6);
        containerBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(textBuilder =>
        {
          textBuilder.AddContent(8, Value);
          textBuilder.AddContent(9, " %");
        }));
        containerBuilder.CloseComponent();
      }));
      builder.CloseComponent();
    }
  }
}
