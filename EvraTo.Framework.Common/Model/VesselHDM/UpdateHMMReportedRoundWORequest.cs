/*
 * Serializable request carrying an HrwId, a remark and a refetch flag for updating that reported
 * entry.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.VesselHDM
{
    [DataContract]
    public class UpdateHMMReportedRoundWORequest
    {
        [DataMember]
        public string HrwId { get; set; }
        [DataMember]
        public bool RefetchAfterSave { get; set; }
        [DataMember]
        public string Remark { get; set; }
    }
}
