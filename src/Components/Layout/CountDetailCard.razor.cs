/*
 * Renders one count entry as a MudBlazor card, built by hand with RenderTreeBuilder instead of
 * markup. The card always shows the entry's code, description and quantity. When IsSelected is
 * true it also shows the price and a row of controls: minus, a numeric field, plus and delete. A
 * click on the card goes to the parent through OnClickCallback. The minus, plus and delete
 * handlers ignore the CountDetail parameter and act on DataContext at
 * DataContext.SelectedCountIndex, so they rely on the shown card being the selected entry. The
 * numeric field writes into the CountDetail parameter object itself.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using MudBlazor;
using FendeTia.Data;
using FendeTia.Data.Entities;
using FendeTia.Services.Contracts;
using Color = MudBlazor.Color;
using Size = MudBlazor.Size;

namespace FendeTia.Components.Layout;

public class CountDetailCard : ComponentBase
{
    /// <summary>
    /// CSS classes shared by the four grid cells of the action row: each cell is a full-width flex
    /// box that centres its content, with vertical padding.
    /// </summary>
    private const string ActionItemClass = "d-flex align-center justify-center mud-width-full py-3";

    /// <summary>
    /// Placeholder value built from empty strings, zero and the current UTC time, so a render that
    /// runs before the parent supplies an entry does not dereference null.
    /// </summary>
    [Parameter]
    public CountDetail CountDetail { get; set; } = new(string.Empty, 0, string.Empty, string.Empty, string.Empty, DateTime.UtcNow);

    [Parameter]
    public bool IsSelected { get; set; }

    /// <summary>
    /// Raised for a click on the card; the parent decides what the click means.
    /// </summary>
    [Parameter]
    public EventCallback OnClickCallback { get; set; }

    /// <summary>
    /// Used only by Remove.
    /// </summary>
    [Inject]
    private IProductService ProductService { get; set; } = default!;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // This style block is emitted once per card instance. It makes the outlined input's border
        // transparent and centres the input text, for the classes set on the numeric field below.
        builder.AddMarkupContent(0, "<style>\r\n    .none-border > .mud-input-control-input-container > .mud-input.mud-input-outlined > .mud-input-outlined-border {\r\n        border-color: transparent;\r\n    }\r\n\r\n    .align-center-input input {\r\n        text-align: center;\r\n    }\r\n</style>\r\n\r\n");
        // Each sequence number is a constant tied to its call site, so Blazor's diff can match
        // frames between renders. Keep them fixed and unique; never compute them or reuse them.
        builder.OpenComponent<MudCard>(1);
        // Wraps the parent's callback as a mouse-event callback with this component as receiver.
        // The card's own click is forwarded, and this card re-renders after it.
        builder.AddComponentParameter(2, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClickCallback));
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MudCardHeader>(4);
            card.AddAttribute(5, "CardHeaderContent", (RenderFragment)(header =>
            {
                header.OpenComponent<MudText>(6);
                header.AddComponentParameter(7, "Typo", Typo.h4);
                header.AddAttribute(8, "ChildContent", (RenderFragment)(text => text.AddContent(9, CountDetail.Code)));
                header.CloseComponent();
                header.AddMarkupContent(10, "\r\n            ");
                header.OpenComponent<MudText>(11);
                header.AddComponentParameter(12, "Typo", Typo.body2);
                header.AddAttribute(13, "ChildContent", (RenderFragment)(text => text.AddContent(14, CountDetail.Description)));
                header.CloseComponent();
                header.AddMarkupContent(15, "\r\n            ");
                header.OpenComponent<MudText>(16);
                // The price line stays in the tree but carries a hidden attribute while the card
                // is not selected.
                header.AddComponentParameter(17, "hidden", !IsSelected);
                header.AddComponentParameter(18, "Typo", Typo.body2);
                header.AddAttribute(19, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(20, "Price: ");
                    text.AddContent(21, CountDetail.Price);
                }));
                header.CloseComponent();
            }));
            card.AddAttribute(22, "CardHeaderActions", (RenderFragment)(actions =>
            {
                actions.OpenComponent<MudContainer>(23);
                actions.AddComponentParameter(24, "Style", "padding: 15px");
                actions.AddAttribute(25, "ChildContent", (RenderFragment)(container =>
                {
                    container.OpenComponent<MudAvatar>(26);
                    container.AddComponentParameter(27, "Color", Color.Dark);
                    container.AddComponentParameter(28, "Size", Size.Large);
                    // The quantity avatar is shown whether or not the card is selected.
                    container.AddAttribute(29, "ChildContent", (RenderFragment)(avatar => avatar.AddContent(30, CountDetail.Quantity)));
                    container.CloseComponent();
                }));
                actions.CloseComponent();
            }));
            card.CloseComponent();
            card.AddMarkupContent(31, "\r\n    ");
            card.OpenComponent<MudCardActions>(32);
            // The whole action row is rendered every time and only hidden while the card is not
            // selected.
            card.AddComponentParameter(33, "hidden", !IsSelected);
            card.AddAttribute(34, "ChildContent", (RenderFragment)(cardActions =>
            {
                cardActions.OpenComponent<MudGrid>(35);
                cardActions.AddComponentParameter(36, "Spacing", 1);
                cardActions.AddComponentParameter(37, "Justify", Justify.Center);
                cardActions.AddAttribute(38, "ChildContent", (RenderFragment)(grid =>
                {
                    grid.OpenComponent<MudItem>(39);
                    grid.AddComponentParameter(40, "xs", 3);
                    grid.AddComponentParameter(41, "Class", ActionItemClass);
                    grid.AddAttribute(42, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudIconButton>(43);
                        item.AddComponentParameter(44, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm5 11H7v-2h10v2z\"/>");
                        item.AddComponentParameter(45, "Color", Color.Success);
                        item.AddComponentParameter(46, "Size", Size.Large);
                        // Because the callback has this as receiver, this card re-renders once
                        // MinusQuantity returns.
                        item.AddComponentParameter(47, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, MinusQuantity));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                    grid.AddMarkupContent(48, "\r\n            ");
                    grid.OpenComponent<MudItem>(49);
                    grid.AddComponentParameter(50, "xs", 3);
                    grid.AddComponentParameter(51, "Class", ActionItemClass);
                    grid.AddAttribute(52, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudNumericField<int>>(53);
                        item.AddComponentParameter(54, "Variant", Variant.Outlined);
                        item.AddComponentParameter(55, "HideSpinButtons", true);
                        item.AddComponentParameter(56, "InputMode", InputMode.numeric);
                        item.AddComponentParameter(57, "Class", "mud-dark none-border align-center-input rounded");
                        // Binding is done by hand: Value feeds the current quantity in, and
                        // ValueChanged assigns the typed number back onto the CountDetail
                        // parameter. Unlike MinusQuantity, this path applies no lower bound.
                        item.AddComponentParameter(58, "Value", CountDetail.Quantity);
                        item.AddComponentParameter(59, "ValueChanged", EventCallback.Factory.Create<int>(this, value => CountDetail.Quantity = value));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                    grid.AddMarkupContent(60, "\r\n            ");
                    grid.OpenComponent<MudItem>(61);
                    grid.AddComponentParameter(62, "xs", 3);
                    grid.AddComponentParameter(63, "Class", ActionItemClass);
                    grid.AddAttribute(64, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudIconButton>(65);
                        item.AddComponentParameter(66, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M12 2C6.48 2 2 6.48 2 12s4.48 10 10 10 10-4.48 10-10S17.52 2 12 2zm5 11h-4v4h-2v-4H7v-2h4V7h2v4h4v2z\"/>");
                        item.AddComponentParameter(67, "Color", Color.Success);
                        item.AddComponentParameter(68, "Size", Size.Large);
                        // As with the minus button, the callback makes this card re-render after
                        // PlusQuantity changes the selected entry.
                        item.AddComponentParameter(69, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, PlusQuantity));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                    grid.AddMarkupContent(70, "\r\n            ");
                    grid.OpenComponent<MudItem>(71);
                    grid.AddComponentParameter(72, "xs", 3);
                    grid.AddComponentParameter(73, "Class", ActionItemClass);
                    grid.AddAttribute(74, "ChildContent", (RenderFragment)(item =>
                    {
                        item.OpenComponent<MudIconButton>(75);
                        item.AddComponentParameter(76, "Icon", "<path d=\"M0 0h24v24H0z\" fill=\"none\"/><path d=\"M6 19c0 1.1.9 2 2 2h8c1.1 0 2-.9 2-2V7H6v12zM19 4h-3.5l-1-1h-5l-1 1H5v2h14V4z\"/>");
                        item.AddComponentParameter(77, "Color", Color.Error);
                        item.AddComponentParameter(78, "Size", Size.Large);
                        // Deletes whichever entry is selected in DataContext, not one chosen from
                        // this card's own data.
                        item.AddComponentParameter(79, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, Remove));
                        item.CloseComponent();
                    }));
                    grid.CloseComponent();
                }));
                cardActions.CloseComponent();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(80, "\r\n<br>");
    }

    /// <summary>
    /// Removal is passed to ProductService using only the selected index; what RemoveCode does with
    /// that index is up to the service.
    /// </summary>
    private void Remove()
    {
        ProductService.RemoveCode(DataContext.SelectedCountIndex);
    }

    /// <summary>
    /// Lowers the selected entry's quantity but never below 1. For example, 3 becomes 2, 2 becomes
    /// 1, and 1 stays 1. Taking an entry out of the list goes through Remove instead.
    /// </summary>
    private void MinusQuantity()
    {
        // Requires SelectedCountIndex to be a valid position in DataContext.CountDetails; an index
        // outside the list throws when the element is read.
        var product = DataContext.CountDetails[DataContext.SelectedCountIndex];
        if (product.Quantity > 1)
        {
            product.Quantity--;
        }
    }

    private void PlusQuantity()
    {
        // Raises the selected entry's quantity by one with no upper bound. It shares
        // MinusQuantity's precondition on SelectedCountIndex.
        DataContext.CountDetails[DataContext.SelectedCountIndex].Quantity += 1;
    }
}
