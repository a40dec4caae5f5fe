/*
 * Request contract identifying a vessel and a crew member, by CrwId and CrwIdTp, for pending duty
 * officer items.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class COWPendingToInformDutyOfficerRequest
    {
        [DataMember]
        public string CrwId { get; set; }
        [DataMember]
        public string CrwIdTp { get; set; }
        [DataMember]
        public string VesId { get; set; }
    }
}
