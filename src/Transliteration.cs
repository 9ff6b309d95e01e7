/*
 * Spells text in Latin letters one character at a time: each character is lowercased and looked up
 * in the Generic table, and a letter found there is replaced by its Latin spelling, capitalised if
 * the input was a capital. A null text throws at text.Length.
 */
using System.Collections.Generic;
using System.Text;

namespace Client
{
    /// <summary>
    /// Spells texts for the front (the UI fonts) in Latin letters.
    /// </summary>
    public static class Transliteration
    {
        static readonly Dictionary<char, string> Generic = new Dictionary<char, string>
        {
            {'а', "a"}, {'б', "b"}, {'в', "v"}, {'г', "g"}, {'д', "d"}, {'е', "e"}, {'ё', "e"},
            {'ж', "zh"}, {'з', "z"}, {'и', "i"}, {'й', "y"}, {'к', "k"}, {'л', "l"}, {'м', "m"},
            {'н', "n"}, {'о', "o"}, {'п', "p"}, {'р', "r"}, {'с', "s"}, {'т', "t"}, {'у', "u"},
            {'ф', "f"}, {'х', "kh"}, {'ц', "ts"}, {'ч', "ch"}, {'ш', "sh"}, {'щ', "shch"},
            {'ъ', ""}, {'ы', "y"}, {'ь', ""}, {'э', "e"}, {'ю', "yu"}, {'я', "ya"}
        };

        /// <summary>
        /// Other characters are kept; a capital letter gives a capitalised Latin spelling.
        /// </summary>
        public static string Front(string text, TransliterationType type)
        {
            var result = new StringBuilder(text.Length);
            foreach (var c in text)
            {
                var lower = char.ToLowerInvariant(c);
                // Characters with no entry, such as digits, spaces and Latin letters, are copied
                // unchanged.
                if (!Generic.TryGetValue(lower, out var latin))
                {
                    result.Append(c);
                }
                else if (c != lower && latin.Length > 0)
                {
                    // A capital 'Ж' lowers to 'ж' and gives "zh", which becomes 'Z' plus "h", so
                    // "Zh"; a capital 'Щ' gives "Shch".
                    result.Append(char.ToUpperInvariant(latin[0])).Append(latin, 1, latin.Length - 1);
                }
                else
                {
                    // Lowercase letters land here, and so do 'ъ' and 'ь' in either case: their
                    // spelling is empty, so they vanish from the result.
                    result.Append(latin);
                }
            }
            return result.ToString();
        }
    }
}
