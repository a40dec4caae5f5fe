/*
 * One schedule date record with an HbsId, customer CMP and company ids, and a supplier company id.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class HOBSchDateDetails
    {
        [DataMember]
        public string HbsCustomerCmpId { get; set; }
        [DataMember]
        public string HbsCustomerCoyId { get; set; }
        /// <summary>
        /// This is non-nullable, so an unset date arrives as DateTime.MinValue rather than null.
        /// </summary>
        [DataMember]
        public DateTime HbsDate { get; set; }
        [DataMember]
        public string HbsId { get; set; }
        [DataMember]
        public string HbsSupplierCoyId { get; set; }
    }
}
