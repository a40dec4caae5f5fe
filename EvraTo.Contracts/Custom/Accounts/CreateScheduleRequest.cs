/*
 * Request to create a schedule of child invoices from a parent invoice, giving the supplier
 * accounting company, schedule id, grouping and copy options, one entry per child invoice and
 * optional auxiliary parameters.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class CreateScheduleRequest
    {
        [DataMember]
        public string ParentInvoiceId { get; set; }
        [DataMember]
        public string SupplierAccountingCompanyId { get; set; }
        [DataMember]
        public bool IsGrouped { get; set; }
        [DataMember]
        public bool IsCopyCustomerReferenceNumber { get; set; }
        [DataMember]
        public string InvoiceScheduleId { get; set; }
        [DataMember]
        public ScheduleGroupType CopyType { get; set; }
        /// <summary>
        /// The list is not initialised here, so it is null unless the sender supplies one.
        /// </summary>
        [DataMember]
        public List<CreateScheduleChildInvoiceDetail> ChildInvoices { get; set; }
        [DataMember]
        public List<AuxiliaryParameter> AuxiliaryParameters { get; set; }
    }
}
