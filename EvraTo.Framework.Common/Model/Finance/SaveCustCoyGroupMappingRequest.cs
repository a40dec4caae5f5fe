/*
 * Sends a list of customer and company group mappings with one IsDelete flag that applies to the
 * whole list, not to each entry.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SaveCustCoyGroupMappingRequest
    {
        [DataMember]
        public List<CustCoyGroupMapping> CustomerList { get; set; }
        [DataMember]
        public bool IsDelete { get; set; }
    }
}
