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

        /// <summary>
        /// How often a licence was returned (CheckIn), for callers that need to see it.
        /// </summary>
        public static int CheckIns { get; private set; }

        public static void CheckIn(string productKey)
        {
            CheckIns++;
        }
    }

    public static class UpdateManager
    {
        /// <summary>
        /// How often an update check was asked for, for callers that need to see it.
        /// </summary>
        public static int Checks { get; private set; }

        public static void CheckForUpdate(Control owner, string productKey, string version, string title, string text, ref string answer, ref bool isCurrent)
        {
            Checks++;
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
