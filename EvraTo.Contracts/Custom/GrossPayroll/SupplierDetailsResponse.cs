/*
 * Pairs a supplier company's id and name in a serializable data contract.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.GrossPayroll
{
    [DataContract]
    public class SupplierDetailsResponse
    {
        [DataMember]
        public string CmpId { get; set; }
        [DataMember]
        public string CmpName { get; set; }
    }
}
