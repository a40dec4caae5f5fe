/*
 * Details of one memo tied to a sales order: date, sender and recipient fields, title, type,
 * message and justification, with the SalesOrderNo and CoyId it belongs to.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.SalesOrder
{
    [DataContract]
    public class SalesOrderMemoDetailsResponse
    {
        /// <summary>
        /// The only nullable value type here; a memo with no date is sent as null.
        /// </summary>
        [DataMember]
        public DateTime? SMemoDate { get; set; }
        [DataMember]
        public string SMemoId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string SalesOrderNo { get; set; }
        [DataMember]
        public string SMemoFrom { get; set; }
        [DataMember]
        public string SMemoTo { get; set; }
        [DataMember]
        public string SMemoTitle { get; set; }
        /// <summary>
        /// A non-nullable bool, so when it is absent from the payload it deserializes as false
        /// rather than null.
        /// </summary>
        [DataMember]
        public bool IsReplyPending { get; set; }
        [DataMember]
        public string SMemoTypeId { get; set; }
        [DataMember]
        public string SMemoTypeName { get; set; }
        [DataMember]
        public string RoleIdentifier { get; set; }
        [DataMember]
        public string SMemoToUserId { get; set; }
        [DataMember]
        public string SMemoToCompanyId { get; set; }
        [DataMember]
        public string SMemoMessage { get; set; }
        [DataMember]
        public string SMemoJustification { get; set; }
    }
}
