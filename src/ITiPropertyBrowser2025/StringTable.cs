// Stands in for the hidden string table: every id gives a token of its own, not the real text.
namespace ITiPropertyBrowser2025
{
    public static class StringTable
    {
        public static string GetString(int id)
        {
            return "‹" + id + "›";
        }
    }
}
