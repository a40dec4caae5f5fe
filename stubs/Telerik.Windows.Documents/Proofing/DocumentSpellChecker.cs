// Stand-in for Telerik's flow-document library: a spell checker over word dictionaries per culture.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Telerik.Windows.Documents.Proofing
{
    public class DocumentSpellChecker : ISpellChecker
    {
        private readonly Dictionary<string, List<IWordDictionary>> _dictionaries = new Dictionary<string, List<IWordDictionary>>(StringComparer.OrdinalIgnoreCase);

        public bool AutomaticallyLoadDefaultDictionaries { get; set; } = true;

        /// <summary>The culture whose dictionaries check words; the current UI culture by default.</summary>
        public CultureInfo SpellCheckingCulture { get; set; } = CultureInfo.CurrentUICulture;

        public void AddDictionary(IWordDictionary dictionary, CultureInfo culture)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException(nameof(dictionary));
            }

            var key = (culture ?? CultureInfo.InvariantCulture).Name;
            if (!_dictionaries.TryGetValue(key, out var list))
            {
                list = new List<IWordDictionary>();
                _dictionaries.Add(key, list);
            }

            list.Add(dictionary);
        }

        /// <summary>A word is correct when any dictionary of the checking culture has it, or when that culture has none.</summary>
        public bool CheckWordIsCorrect(string word)
        {
            if (string.IsNullOrWhiteSpace(word))
            {
                return true;
            }

            var key = (SpellCheckingCulture ?? CultureInfo.InvariantCulture).Name;
            return !_dictionaries.TryGetValue(key, out var list) || list.Any(d => d.ContainsWord(word));
        }
    }
}
