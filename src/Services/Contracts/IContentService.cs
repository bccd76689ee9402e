/*
 * UI feedback operations: sounds, alerts, loading progress and a loading indicator.
 */
namespace FendeTia.Services.Contracts;

public interface IContentService
{
    void PlaySound(string sound);
    void DisplayAlert(string title, string message, string okTextButton);
    void UpdatePercentLoadingValue(int value);
    void IsLoading(bool value);
}
