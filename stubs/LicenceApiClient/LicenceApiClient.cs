// Stand-in for the licence and update client (LicenceApiClient); no licence or update server exists here.
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LicenceApiClient
{
    public static class CheckLicense
    {
        public static bool CheckOut(Control owner, string licenseId, bool showDialog)
        {
            return false;
        }

        public static void CheckIn(string productKey)
        {
        }
    }

    public static class UpdateManager
    {
        public static void CheckForUpdate(Control owner, string productKey, string version, string title, string text, ref string answer, ref bool isCurrent)
        {
            answer = null;
            isCurrent = false;
        }
    }

    public static class WebApiClient
    {
        public static void Initialize(string baseAddress)
        {
        }

        public static Task<string> Ping()
        {
            return Task.FromResult(string.Empty);
        }
    }
}
