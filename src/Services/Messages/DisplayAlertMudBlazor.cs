/*
 * A messenger payload asking a listener to show an alert with a title, message and button text.
 * Its carried value is always true.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace FendeTia.Services.Messages;

public class DisplayAlertMudBlazor : ValueChangedMessage<bool>
{
    public DisplayAlertMudBlazor(string title, string message, string yesButton = "OK") : base(true)
    {
        Title = title;
        Message = message;
        YesButton = yesButton;
    }

    public string Title { get; set; }
    public string Message { get; set; }
    public string? YesButton{ get;  set; }
}
