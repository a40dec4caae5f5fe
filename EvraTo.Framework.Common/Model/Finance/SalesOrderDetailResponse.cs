/*
 * Sales order header row: company, order number and notes, currency, created and order dates, the
 * Slo-prefixed delivery location, id and name, and status and stage ids, codes and descriptions.
 * Both dates are nullable, and every other member is a string.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Finance
{
    [DataContract]
    public class SalesOrderDetailResponse
    {
        [DataMember]
        public string AccountingCompanyId { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public DateTime? CreatedDate { get; set; }
        [DataMember]
        public string CurId { get; set; }
        [DataMember]
        public DateTime? OrderDate { get; set; }
        [DataMember]
        public string OrderNumber { get; set; }
        [DataMember]
        public string SloDeliveryLocation { get; set; }
        [DataMember]
        public string SloId { get; set; }
        [DataMember]
        public string SloName { get; set; }
        [DataMember]
        public string OrderNotes { get; set; }
        [DataMember]
        public string StatusDescription { get; set; }
        /// <summary>
        /// A string here, unlike the integer StatusCode members of other classes in this namespace.
        /// </summary>
        [DataMember]
        public string StatusCode { get; set; }
        [DataMember]
        public string StageId { get; set; }
        [DataMember]
        public string StageDescription { get; set; }
    }
}
