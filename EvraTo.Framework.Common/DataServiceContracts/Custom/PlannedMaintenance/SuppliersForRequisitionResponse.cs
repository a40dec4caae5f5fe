/*
 * Response contract that describes one supplier by identifier, name and currency, with a rating.
 */
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.DataServiceContracts.Custom.PlannedMaintenance
{
    [DataContract]
    public class SuppliersForRequisitionResponse
    {
        [DataMember]
        public string SupplierCurrency { get; set; }
        [DataMember]
        public string SupplierId { get; set; }
        [DataMember]
        public string SupplierName { get; set; }
        /// <summary>
        /// Nullable enum, so a supplier with no rating arrives as null rather than the enum's zero
        /// value.
        /// </summary>
        [DataMember]
        public SupplierRating? SupplierRating { get; set; }
    }
}
