/*
 * Filters fleet details by department, fleet type and office id lists. fetchActiveOnly is false
 * unless set.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Common
{
    [DataContract]
    public class VesFleetDetailRequestV2
    {
        /// <summary>
        /// Names are lowerCamelCase and serialize exactly as written. A null list and an empty list
        /// reach the receiver differently.
        /// </summary>
        [DataMember]
        public List<string> deptId { get; set; }
        [DataMember]
        public bool fetchActiveOnly { get; set; }
        [DataMember]
        public List<string> fleetType { get; set; }
        [DataMember]
        public List<string> officeId { get; set; }
    }
}
