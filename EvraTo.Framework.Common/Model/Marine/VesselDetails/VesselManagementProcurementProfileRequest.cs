/*
 * Request carrying two string identifiers, CoyId and VesselId, either of which may be null.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.VesselDetails
{
    [DataContract]
    public class VesselManagementProcurementProfileRequest
    {
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesselId { get; set; }
    }
}
