/*
 * Request carrying a list of GcmIds with one period description and an IsDelete flag; the list
 * stays null unless the sender supplies it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class PeriodDescriptionHOBInvoiceGroupRequest
    {
        [DataMember]
        public List<string> GcmIds { get; set; }
        [DataMember]
        public bool IsDelete { get; set; }
        [DataMember]
        public string PeriodDescription { get; set; }
    }
}
