/*
 * Carries a short view of one vessel management detail: its id, its office type id and that type's
 * description, all strings, with no logic.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Crew
{
    [DataContract]
    public class VesselManagementPreview
    {
        [DataMember]
        public string VesselManagementDetailId { get; set; }
        [DataMember]
        public string VesselManagementOfficeTypeId { get; set; }
        [DataMember]
        public string VesselManagementOfficeTypeDescription { get; set; }
    }
}
