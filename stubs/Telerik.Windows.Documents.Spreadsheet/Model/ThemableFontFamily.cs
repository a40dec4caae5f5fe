// Stand-in for Telerik's spreadsheet document library: a font family.
using System.Windows.Media;

namespace Telerik.Windows.Documents.Spreadsheet.Model
{
    public class ThemableFontFamily
    {
        public ThemableFontFamily(FontFamily fontFamily)
            : this(fontFamily?.Source)
        {
        }

        public ThemableFontFamily(string familyName)
        {
            FamilyName = familyName;
        }

        /// <summary>The family's name, as given.</summary>
        public string FamilyName { get; }
    }
}
