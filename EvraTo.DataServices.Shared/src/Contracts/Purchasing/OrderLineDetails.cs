/*
 * Serializable detail of one order line, linking it to equipment and vessel inventory ids, with
 * enquired and requested quantities and an account code.
 */
using System.Runtime.Serialization;

namespace EvraTo.DataServices.Shared.Contracts.Purchasing
{
    [DataContract]
    public class OrderLineDetails
    {
        [DataMember]
        public string OrderLineId { get; set; }

        [DataMember]
        public string EquipmentId { get; set; }

        [DataMember]
        public string VesselInventoryId { get; set; }

        [DataMember]
        public int EnquiredQuantity { get; set; }

        [DataMember]
        public int RequestedQuantity { get; set; }

        /// <summary>
        /// Both flags are nullable, so a line can leave certificate and dangerous-goods status
        /// unset, apart from false.
        /// </summary>
        [DataMember]
        public bool? IsCertificateRequired { get; set; }

        [DataMember]
        public bool? IsDangerousGoods { get; set; }

        [DataMember]
        public string AccountCode { get; set; }
    }
}
