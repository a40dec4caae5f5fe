/*
 * A request for paged oil grade types, filtered by a list of specification enum values and by
 * search text. The camel-case property names are also the wire names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Vessel;

namespace EvraTo.Contracts.Custom.Common
{
    [DataContract]
    public class GetOilGradeTypePagedServiceRequest
    {
        [DataMember]
        public List<OillGradeTypeSpecification> oilGradeSpecificValues { get; set; }
        [DataMember]
        public string searchText { get; set; }
    }
}
