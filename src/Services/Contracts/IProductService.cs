/*
 * Product and scan-list operations used by the UI: adding and removing scanned codes, loading and
 * exporting lists, QR scanning, cloud upload, quick-edit mode and opening URLs.
 */
namespace FendeTia.Services.Contracts;

public interface IProductService
{
    Task<bool> AddCodeAsync(string code);
    void UpdateQuantities();
    Task<string> ExportCountListAsync();
    void LoadCountList();
    Task LoadSkusAsync();
    void RefreshTotalItems();
    Task RemoveCode(int position);
    Task ScanQRCodeAsync();
    Task SaveFileToCloudServerAsync(string fileName);
    void QuickEditProductMode(bool quickEditProductMode);
    void LoadUrl(string url);
    Task<bool> LoadUrlOnCustomTabAsync(string url);
}
