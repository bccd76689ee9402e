/*
 * Code-behind for a card showing one count entry. Its remove, minus and plus actions work on the
 * entry at DataContext.SelectedCountIndex in the shared DataContext.CountDetails, not on the
 * CountDetail parameter. Any exception becomes an error snackbar instead of propagating.
 */
using Microsoft.AspNetCore.Components;
using MudBlazor;
using FendeTia.Data;
using FendeTia.Data.Entities;
using FendeTia.Services.Contracts;

namespace FendeTia.Components.Other;

public partial class CountDetailCard
{
    [Inject]
    private IProductService ProductService { get; set; } = default!;

    [Inject]
    private ISnackbar Snackbar { get; set; } = default!;

    [Parameter]
    public CountDetail CountDetail { get; set; } = new(string.Empty, 0, string.Empty, string.Empty, string.Empty, DateTime.UtcNow);

    [Parameter]
    public bool IsSelected { get; set; } = false;

    [Parameter]
    public EventCallback OnClickCallback { get; set; }

    private async Task Remove()
    {
        try
        {
            await ProductService.RemoveCode(DataContext.SelectedCountIndex);
        }
        catch (Exception ex)
        {
            Snackbar.Add(ex.Message, MudBlazor.Severity.Error);
        }
    }

    private void MinusQuantity()
    {
        try
        {
            // An out-of-range SelectedCountIndex throws here and lands in the snackbar.
            var detail = DataContext.CountDetails[DataContext.SelectedCountIndex];
            // Quantity stops at 1: a quantity of 2 becomes 1, and further clicks leave it at 1.
            if (detail.Quantity > 1)
                detail.Quantity--;
        }
        catch (Exception ex)
        {
            Snackbar.Add(ex.Message, MudBlazor.Severity.Error);
        }
    }

    private void PlusQuantity()
    {
        try
        {
            // Unlike MinusQuantity, there is no upper limit.
            DataContext.CountDetails[DataContext.SelectedCountIndex].Quantity++;
        }
        catch (Exception ex)
        {
            Snackbar.Add(ex.Message, MudBlazor.Severity.Error);
        }
    }
}
