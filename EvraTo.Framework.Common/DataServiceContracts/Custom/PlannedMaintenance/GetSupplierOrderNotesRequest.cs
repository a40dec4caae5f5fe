/*
 * Request for the notes of one supplier order, given by SupplierOrderId alone.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class GetSupplierOrderNotesRequest
    {
        [DataMember]
        public string SupplierOrderId { get; set; }
    }
}
