// Stand-in for System.Data.Entity.Design's PluralizationService (.NET Framework; Mono ships no
// System.Data.Entity.Design.dll). GenericRepository derives entity-set names from type names with
// CreateService(CultureInfo) and Pluralize(string); this keeps the English rules those names follow
// (Activity -> Activities, Currency -> Currencies, Box -> Boxes, CurrencyLocalized -> CurrencyLocalizeds).
using System.Globalization;

namespace System.Data.Entity.Design.PluralizationServices
{
    public abstract class PluralizationService
    {
        public static PluralizationService CreateService(CultureInfo culture)
        {
            if (culture == null) throw new ArgumentNullException("culture");
            if (culture.TwoLetterISOLanguageName != "en")
                throw new NotImplementedException("Only English pluralization is supported.");
            return new EnglishPluralizationService();
        }

        public abstract string Pluralize(string word);
    }

    internal sealed class EnglishPluralizationService : PluralizationService
    {
        public override string Pluralize(string word)
        {
            if (string.IsNullOrEmpty(word)) return word;
            string lower = word.ToLowerInvariant();
            if (lower.Length > 1 && lower.EndsWith("y") && "aeiou".IndexOf(lower[lower.Length - 2]) < 0)
                return word.Substring(0, word.Length - 1) + "ies";
            if (lower.EndsWith("s") || lower.EndsWith("x") || lower.EndsWith("z") || lower.EndsWith("ch") || lower.EndsWith("sh"))
                return word + "es";
            return word + "s";
        }
    }
}
