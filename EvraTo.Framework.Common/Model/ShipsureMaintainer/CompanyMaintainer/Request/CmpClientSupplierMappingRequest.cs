/*
 * Maps one supplier company id to a list of client ids; a null list and an empty list arrive as
 * distinct values.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer.Request
{
    [DataContract]
    public class CmpClientSupplierMappingRequest
    {
        [DataMember]
        public string SupplierCmpId { get; set; }
        [DataMember]
        public List<string> MappedClientList { get; set; }
    }
}
