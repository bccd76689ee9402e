/*
 * Messenger payload carrying a single bool to subscribers of count-details list changes.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
namespace FendeTia.Messages;

public class NotifyChangedCountDetailsList(bool value) : ValueChangedMessage<bool>(value);
