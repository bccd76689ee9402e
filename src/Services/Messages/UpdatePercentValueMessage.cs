/*
 * A messenger payload that carries one integer value to its recipients.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;

namespace FendeTia.Services.Messages;

public class UpdatePercentValueMessage : ValueChangedMessage<int>
{
    public UpdatePercentValueMessage(int value) : base(value)
    {
    }
}
