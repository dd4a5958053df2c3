// Stand-in for the vendor's paid Windows Forms controls (licence registration); nothing is checked here.
namespace Syncfusion.Licensing
{
    public static class SyncfusionLicenseProvider
    {
        public static void RegisterLicense(string licenseKey)
        {
        }
    }
}
