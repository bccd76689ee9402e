/*
 * Messenger payloads that carry a new loading-overlay flag, quick-edit mode flag or quick-edit URL
 * to subscribers.
 */
using CommunityToolkit.Mvvm.Messaging.Messages;
namespace FendeTia.Messages;


public class ChangeLoadingOverlay(bool value) : ValueChangedMessage<bool>(value);
public class ChangeQuickEditMode(bool value) : ValueChangedMessage<bool>(value);
public class ChangeQuickEditModeUrl(string value) : ValueChangedMessage<string>(value);
