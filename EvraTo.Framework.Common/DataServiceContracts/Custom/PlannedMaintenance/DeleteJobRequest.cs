/*
 * Request naming one job by JobId and VesselId; both strings read null if left unset.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class DeleteJobRequest
    {
        [DataMember]
        public string JobId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
