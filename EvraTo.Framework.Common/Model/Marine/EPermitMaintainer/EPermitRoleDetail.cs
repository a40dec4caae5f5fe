/*
 * Data contract for one role entry: RoleName with EsrRoleId, EsrId and EspId, and an IsDeleted
 * flag that reads false when omitted.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.EPermitMaintainer
{
    [DataContract]
    public class EPermitRoleDetail
    {
        [DataMember]
        public string EsrRoleId { get; set; }
        [DataMember]
        public string RoleName { get; set; }
        [DataMember]
        public string EspId { get; set; }
        [DataMember]
        public string EsrId { get; set; }
        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
