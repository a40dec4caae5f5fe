/*
 * Crew action types 0 to 13. The first five (0 to 4) carry keys matching their names, with
 * TravelDocs displayed as Travel Docs. From 5 on there is no attribute.
 */
namespace EvraTo.DataServices.Shared.Enumerations.Crew
{
    public enum MobilisationOverviewCrewActions : int
    {
        [DataAttributes.EnumValueData(Name = "PEME", KeyValue = "PEME")]
        PEME = 0,

        [DataAttributes.EnumValueData(Name = "COC", KeyValue = "COC")]
        COC = 1,

        [DataAttributes.EnumValueData(Name = "CRA", KeyValue = "CRA")]
        CRA = 2,

        [DataAttributes.EnumValueData(Name = "Travel Docs", KeyValue = "TravelDocs")]
        TravelDocs = 3,

        [DataAttributes.EnumValueData(Name = "DCE", KeyValue = "DCE")]
        DCE = 4,
        CRACompletion = 5,
        CertificateExpiring = 6,
        CommenceOfContract = 7,
        DischargeCompletion = 8,
        /// <summary>
        /// Value 9 is skipped, so ParticipationExpired sits at 10 and the sequence after
        /// DischargeCompletion (8) is not contiguous.
        /// </summary>
        ParticipationExpired = 10,
        ParticipationExpiringSoon = 11,
        PendingEmploymentMedical = 12,
        TravelDocsNotUpdated = 13,
    }
}
