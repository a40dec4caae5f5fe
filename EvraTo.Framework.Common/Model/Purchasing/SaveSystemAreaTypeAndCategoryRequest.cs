using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Purchasing
{
    [DataContract]
    public class SaveSystemAreaTypeAndCategoryRequest
    {
        [DataMember]
        public List<PTOMPPMVesselComponentMain> SystemAreaTypeAndCategoryDetailsList { get; set; }
        [DataMember]
        public string SystemAreaUpdateType { get; set; }
    }
}
