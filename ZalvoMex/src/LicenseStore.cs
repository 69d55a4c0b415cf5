/// <summary>
/// Where LicenseManager keeps the stored licence; it holds no check of its own.
/// </summary>
public class LicenseStore {
}
