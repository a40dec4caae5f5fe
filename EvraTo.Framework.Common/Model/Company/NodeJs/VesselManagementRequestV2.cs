/*
 * Requests vessel management data for a CoyId, filtered by lists of auxiliary codes and vessel
 * ids.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company.NodeJs
{
    [DataContract]
    public class VesselManagementRequestV2
    {
        [DataMember]
        public List<string> AuxCodes { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public List<string> VesIds { get; set; }
    }
}
