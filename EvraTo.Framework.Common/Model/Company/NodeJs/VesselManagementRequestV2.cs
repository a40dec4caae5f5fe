using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Company.NodeJs
{
    [DataContract]
    public class VesselManagementRequestV2
    {
        [DataMember]
        public string AuxCodes { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string VesIds { get; set; }
    }
}
