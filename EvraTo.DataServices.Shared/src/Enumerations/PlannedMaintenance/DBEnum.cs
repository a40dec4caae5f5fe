using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.DataServices.Shared.Enumerations.PlannedMaintenance
{
    /// <summary>
    /// Enumerations whose string values are stored as text in the database rows they describe.
    /// </summary>
    public static class DBEnum
    {
        /// <summary>
        /// The category of a counter reading row: its Name is the text the row's Category holds.
        /// </summary>
        public enum SchedulingInterval_Category
        {
            [EnumValueData(Name = "Most Recent", KeyValue = "Most Recent")]
            MostRecent,
            [EnumValueData(Name = "Previous", KeyValue = "Previous")]
            Previous,
            [EnumValueData(Name = "Present", KeyValue = "Present")]
            Present,
        }
    }
}
