/*
 * The delivery state of the order identified by PsoId: expected and received dates, current and
 * previous status, and the supplier delivery details.
 */
using System;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Contracts.Purchasing;

namespace EvraTo.Framework.Common.Model.Accounts
{
    [DataContract]
    public class EntityOrderDeliveryDetails
    {
        [DataMember]
        public DateTime? ExpectedDate { get; set; }
        [DataMember]
        public DateTime? ReceivedDate { get; set; }
        [DataMember]
        public string PsoId { get; set; }
        [DataMember]
        public string OrderPreviousStatus { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        [DataMember]
        public string PreviouStatusDescription { get; set; }
        /// <summary>
        /// Its type comes from the shared purchasing contracts, and it is serialized nested inside
        /// this object.
        /// </summary>
        [DataMember]
        public EntitySupplierDeliveryDetails CompanyInfo { get; set; }
    }
}
