/*
 * Sends a temporary invoice header and its detail lines for saving. It also carries row guids of
 * lines to delete, a multi-part edit flag, a schedule request, recharge recovery documents and an
 * invoice id for a document copy.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model.DocumentAPI;

namespace EvraTo.Contracts.Custom.Accounts
{
    [DataContract]
    public class SalesInvoiceSaveRequest
    {
        [DataMember]
        public List<InvoiceDetailTemporaryMain> InvoiceTemporaryDetail { get; set; }
        [DataMember]
        public InvoiceHeaderTemporaryMain InvoiceTemporaryHeader { get; set; }
        /// <summary>
        /// Lines to delete are sent as row guid strings, kept apart from the InvoiceTemporaryDetail
        /// list.
        /// </summary>
        [DataMember]
        public List<string> InvoiceDetailLinesRowGuidToDelete { get; set; }
        [DataMember]
        public bool IsMultiPartInvoiceEdited { get; set; }
        [DataMember]
        public CreateScheduleRequest InvoiceScheduleDetail { get; set; }
        [DataMember]
        public List<RechargeRecoveryDocumentResponse> RechargeRecoveryDocuments { get; set; }
        [DataMember]
        public string InvoiceIdDocumentCopy { get; set; }
    }
}
