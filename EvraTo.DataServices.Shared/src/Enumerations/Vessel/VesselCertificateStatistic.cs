/*
 * Lists certificate statistic categories. The first four members carry a display name and key
 * through EnumValueData. Later members have explicit numeric values only.
 */
using EvraTo.DataServices.Shared.DataAttributes;
using EvraTo.DataServices.Shared.Interfaces;

namespace EvraTo.DataServices.Shared.Enumerations.Vessel;
public enum VesselCertificateStatistic
{
    [EnumValueData(Name="Total Active", KeyValue = null)]
    TotalActive,
    
    [EnumValueData(Name="Overdue", KeyValue = null)]
    Overdue,
    
    [EnumValueData(Name="Expiring in 30 Days", KeyValue = "29")]
    ExpiringIn30Days,
    
    [EnumValueData(Name="Within Survey Range", KeyValue = null)]
    WithinSurveyRange,
    /// <summary>
    /// The implicit members run 0 to 3, so explicit numbering resumes at 4. Inserting one more
    /// implicit member above would make WithinSurveyRange 4, aliasing this member.
    /// </summary>
    APPROACHINGSURVEYWITHINSURVEYRANGE = 4,
    EXPIRINGCERTIFICATE = 5,
    ExpiringInNextThirtyDays = 6,
    OVERDUECERTIFICATE = 7,
}
