/*
 * Footer code-behind whose QR scanner action only forwards to the parent's CameraClick callback.
 */
using Microsoft.AspNetCore.Components;

namespace FendeTia.Components.Other;

public partial class Footer
{
    [Parameter]
    public string BottomMessage { get; set; } = default!;

    [Parameter]
    public EventCallback CameraClick { get; set; } = default!;

    private async Task QrCodeScanner()
    {
        await CameraClick.InvokeAsync();
    }
}
