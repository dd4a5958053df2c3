// Stand-in for the maker's translation library (IT2023Translate), written from the add-in's calls.
namespace IT2023Translate
{
    public enum Language
    {
        de,
        en
    }

    public static class Translator
    {
        public static string InventorLanguage { get; private set; } = string.Empty;

        public static void Initialize(string languageCode, string applicationName)
        {
            InventorLanguage = languageCode ?? string.Empty;
        }

        public static string Translate(string text)
        {
            return text;
        }

        public static string Translate(string text, int id)
        {
            return text;
        }

        public static string Translate(string text, int id, params object[] args)
        {
            if (text == null || args == null)
            {
                return text;
            }
            for (int i = 0; i < args.Length; i++)
            {
                string value = args[i]?.ToString() ?? string.Empty;
                text = text.Replace("{" + i + "}", value).Replace("%" + (i + 1), value);
            }
            return text;
        }
    }
}
