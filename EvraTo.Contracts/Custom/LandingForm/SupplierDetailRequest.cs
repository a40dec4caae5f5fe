/*
 * Asks for supplier details by a list of SupplierIds; nothing here checks whether the list is
 * null, empty or holds duplicates.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.LandingForm
{
    [DataContract]
    public class SupplierDetailRequest
    {
        [DataMember]
        public List<string> SupplierIds { get; set; }
    }
}
