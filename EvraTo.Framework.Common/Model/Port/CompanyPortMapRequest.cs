/*
 * Request pairing a PortId with a list of company type strings; a null list and an empty list
 * serialize differently.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Port
{
    [DataContract]
    public class CompanyPortMapRequest
    {
        [DataMember]
        public List<string> CompTypeList { get; set; }
        [DataMember]
        public string PortId { get; set; }
    }
}
