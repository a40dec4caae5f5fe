/*
 * Declares two enumerations used by the SEEMP view models, one for the quarters of a year and one
 * for the result codes of a missing-data check, with each member carrying a display name and a key
 * string.
 */
using EvraTo.DataServices.Shared.DataAttributes;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.Data
{
    public class Enumeration
    {
        /// <summary>
        /// The integer values run 0 to 3 but each KeyValue runs "1" to "4", so Quarter3 is 2 with
        /// the key "3".
        /// </summary>
        public enum QuarterList
        {
            [EnumValueDataAttribute(Name = "Quarter 1", KeyValue = "1")]
            Quarter1 = 0,
            [EnumValueDataAttribute(Name = "Quarter 2", KeyValue = "2")]
            Quarter2 = 1,
            [EnumValueDataAttribute(Name = "Quarter 3", KeyValue = "3")]
            Quarter3 = 2,
            [EnumValueDataAttribute(Name = "Quarter 4", KeyValue = "4")]
            Quarter4 = 3
        }

        /// <summary>
        /// The numbering starts at 1, so the default value 0 matches no member.
        /// </summary>
        public enum SeempMissingStatusCode
        {
            [EnumValueDataAttribute(Name = "Successful", KeyValue = "1")]
            Successful = 1,
            [EnumValueDataAttribute(Name = "Unsuccessful", KeyValue = "2")]
            Unsuccessful = 2,
            [EnumValueDataAttribute(Name = "No data found", KeyValue = "3")]
            NoDataFound = 3
        }
    }
}
