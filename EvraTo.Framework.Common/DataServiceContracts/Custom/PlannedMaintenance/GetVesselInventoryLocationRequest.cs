/*
 * Request carrying a list of VivIds, which is null until a caller or the serializer sets it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetVesselInventoryLocationRequest
    {
        [DataMember]
        public List<string> VivIds { get; set; }
    }
}
