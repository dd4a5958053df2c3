// Stands in for the hidden strings f003, f004, k032, k034, k068: each is a token of its own, not the real text.
namespace ITiPropertyBrowser2025
{
    public partial class frmIPropBrowser
    {
        private const string f003 = "‹f003›";
        private const string f004 = "‹f004›";
        private const string k032 = "‹k032›";
        private const string k034 = "‹k034›";
        private const string k068 = "‹k068›";
    }
}
