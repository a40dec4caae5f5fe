/*
 * Counts describing crew data quality in one mobilisation cell. After a total, each check (primary
 * NOK, its primary contact, a primary mobile or phone, a photo) has a count of crew who have it
 * and a count of crew who do not.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    [DataContract]
    public class CrewMODataQualitySummary
    {
        [DataMember]
        public int TotalCrewInMobilisationCell { get; set; }
        [DataMember]
        public int NoOfCrewForWhomPrimaryNOKExists { get; set; }
        [DataMember]
        public int NoOfCrewForWhomPrimaryNOKDoNotExists { get; set; }
        [DataMember]
        public int NoOfCrewForWhomPrimaryNOKPrimaryContactExists { get; set; }
        [DataMember]
        public int NoOfCrewForWhomPrimaryNOKPrimaryContactDoNotExists { get; set; }
        [DataMember]
        public int NoOfCrewForWhomPrimaryMobileOrPhoneContactExists { get; set; }
        [DataMember]
        public int NoOfCrewForWhomPrimaryMobileOrPhoneContactDoNotExists { get; set; }
        [DataMember]
        public int NoOfCrewForWhomPhotoExists { get; set; }
        [DataMember]
        public int NoOfCrewForWhomPhotoDoNotExists { get; set; }
    }
}
