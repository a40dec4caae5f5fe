/*
 * Landing page status buckets numbered from 1, so the default value 0 matches no member; Name
 * holds the upper-case code and KeyValue the readable wording.
 */
using EvraTo.DataServices.Shared.DataAttributes;


namespace EvraTo.DataServices.Shared.Enumerations.Vessel
{
    public enum HazOccLandingPageStatus
    {
        [EnumValueData(Name = "DRAFT", KeyValue = "Draft")]
        DRT = 1,
        [EnumValueData(Name = "INREVIEW", KeyValue = "In Review")]
        INR = 2,
        [EnumValueData(Name = "WEEKCLOSED", KeyValue = "Closed in the last 7 days")]
        CLW = 3,
        [EnumValueData(Name = "MONTHCLOSED", KeyValue = "Closed in the last 30 days")]
        CLM = 4,
        [EnumValueData(Name = "YEARCLOSED", KeyValue = "Closed in the last 12 months")]
        CLY= 5,


    }
}
