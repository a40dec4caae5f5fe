/*
 * Holds a name, a type string and an optional sort order that is null when unset.
 */
namespace EvraTo.Framework.Dashboard.TechnicalManager.Model
{
    public class PerformanceSummary
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public decimal? SortOrder { get; set; }
    }
}
