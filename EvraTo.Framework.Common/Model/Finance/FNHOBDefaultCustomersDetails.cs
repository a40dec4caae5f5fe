/*
 * Describes one FNHOB default customer entry: the customer's company identifiers and name, the
 * supplier and accounting companies, and a monthly schedule day.
 */
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class FNHOBDefaultCustomersDetails
    {
        [DataMember]
        public string CustomerCompanyId { get; set; }
        [DataMember]
        public string CustomerCoyId { get; set; }
        /// <summary>
        /// ScheduleDayOfMonth is nullable and has no range enforced here, so values outside 1 to 31
        /// pass through serialization.
        /// </summary>
        [DataMember]
        public int? ScheduleDayOfMonth { get; set; }
        [DataMember]
        public string SupplierCoyId { get; set; }
        /// <summary>
        /// IsForDelete falls back to false when it is left out of the payload.
        /// </summary>
        [DataMember]
        public bool IsForDelete { get; set; }
        [DataMember]
        public string CustomerCompanyName { get; set; }
        [DataMember]
        public string CompanyId { get; set; }
        [DataMember]
        public string CompanyName { get; set; }
        [DataMember]
        public string AccountingCompanyId { get; set; }
    }
}
