/*
 * Carries one project's details and its per-project document counts as a data contract. Every
 * property is a [DataMember], so all of them serialize. The two nullable dates are sent as nil
 * when unset, and the int and bool members default to 0 and false.
 */
using System;
using System.Runtime.Serialization;

namespace EvraTo.Framework.Common.Model.Accounts
{
    /// <summary>
    /// No Order is set on any member, so DataContractSerializer writes elements in alphabetical
    /// order of name, not in declaration order: CoyId comes before CreatedByName, which comes
    /// before CustomerName.
    /// </summary>
    [DataContract]
    public class EntityProjectDetailsResponse
    {
        [DataMember]
        public DateTime? StartDate { get; set; }
        [DataMember]
        public DateTime? EndDate { get; set; }
        [DataMember]
        public string ProjectId { get; set; }
        [DataMember]
        public string CoyId { get; set; }
        [DataMember]
        public string ProjectDesc { get; set; }
        [DataMember]
        public string ProjectCode { get; set; }
        [DataMember]
        public string StatusId { get; set; }
        [DataMember]
        public string StatusDesc { get; set; }
        [DataMember]
        public string ProjectContractId { get; set; }
        [DataMember]
        public string CustomerName { get; set; }
        [DataMember]
        public string ProjectManager { get; set; }
        [DataMember]
        public string ProjectType { get; set; }
        [DataMember]
        public string ProjectStage { get; set; }
        [DataMember]
        public string CreatedByName { get; set; }
        /// <summary>
        /// The counts are plain ints, so a missing element deserializes as 0, and a reader cannot
        /// tell an absent count from a real zero.
        /// </summary>
        [DataMember]
        public int MappedEntityCount { get; set; }
        [DataMember]
        public int SalesQuoteCount { get; set; }
        [DataMember]
        public int SalesOrderCount { get; set; }
        [DataMember]
        public int POCount { get; set; }
        [DataMember]
        public int InvoiceCount { get; set; }
        [DataMember]
        public bool IsActive { get; set; }
        [DataMember]
        public int PurchInvoiceComparatorCount { get; set; }
        [DataMember]
        public int PurchInvoiceheaderCount { get; set; }
        [DataMember]
        public int NonPoInvoiceCount { get; set; }
    }
}
