/*
 * Requests maintenance attribute details for a list of lookup codes plus one extra string
 * parameter, Param1.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Marine.Common
{
    [DataContract]
    public class MaintenanceAttributeDetailRequest
    {
        [DataMember]
        public List<string> LookupCodes { get; set; }
        [DataMember]
        public string Param1 { get; set; }
    }
}
