/*
 * Wraps a single PucId string so it travels as its own nested object inside
 * CompanyProcurementDetail.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.DtoClasses.CompanyProcurementDetailTypes
{
    [DataContract]
    public class PurchSupplierCategoryMappings
    {
        [DataMember]
        public string PucId { get; set; }
    }
}
