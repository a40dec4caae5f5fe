/*
 * Copies one batch issue detail into flat properties for a post-issue summary. Several fields are
 * renamed on the way, a multi-line error description becomes a list with an error flag, and a
 * Yes/No text shows whether a sales invoice document id is present.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    /// <summary>
    /// Summary of one issued invoice shown after issuing. All properties stay unset when no
    /// detail is given.
    /// </summary>
    public class IssueInvoiceSuccessfullDataViewModel: BaseViewModel
    {
        public string InvoiceId { get; set; }
        public string InvoiceNo { get; set; }
        public DateTime InvoiceDate { get; set; }
        public bool APEnabled { get; set; }
        public string Recipient { get; set; }
        public bool MailSent { get; set; }
        public string DocumentId { get; set; }
        public string VoucherNo { get; set; }
        public string CustomerId { get; set; }

        //Errors
        public List<string> ErrorsList { get; set; }
        /// <summary>
        /// IsError becomes true only when the error description has non-whitespace text. Otherwise
        /// it stays false and ErrorsList stays null, so readers of the list must allow for null.
        /// </summary>
        public bool IsError { get; set; }
        public string DocumentEttId { get; set; }
        public string IsDocumentAvailable { get; set; }



        public IssueInvoiceSuccessfullDataViewModel(BatchSalesInvoiceIssueDetailViewModel invoiceIssueDetail, INavigationContext context)
        {
            if (invoiceIssueDetail != null)
            {  
                // The source names differ: InvoiceNumber feeds InvoiceNo, IsAPInvoiceGenerated
                // feeds APEnabled, Customer feeds Recipient and SalesInvoiceDocumentId feeds
                // DocumentId.
                InvoiceId = invoiceIssueDetail.InvoiceId;
                InvoiceNo = invoiceIssueDetail.InvoiceNumber;
                InvoiceDate = invoiceIssueDetail.InvoiceDate;
                APEnabled = invoiceIssueDetail.IsAPInvoiceGenerated;
                Recipient = invoiceIssueDetail.Customer;
                MailSent = invoiceIssueDetail.IsMailSent;
                DocumentId = invoiceIssueDetail.SalesInvoiceDocumentId;
                VoucherNo = invoiceIssueDetail.VoucherNo;
                CustomerId = invoiceIssueDetail.CustomerId;
                DocumentEttId = invoiceIssueDetail.DocumentEttId;

                // For example, "Bad VAT", a blank line and "No mail" give two entries. The split
                // is on the newline character alone, so text with carriage-return line endings
                // keeps the carriage return at the end of each entry.
                if (!String.IsNullOrWhiteSpace(invoiceIssueDetail.ErrorDescription))
                {
                    // One list entry per line of the error description; blank lines are dropped.
                    ErrorsList = new List<string>(invoiceIssueDetail.ErrorDescription.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries));
                    IsError = true;
                }
                // Text flag for display, derived from whether a sales invoice document id exists.
                IsDocumentAvailable = !string.IsNullOrEmpty(invoiceIssueDetail.SalesInvoiceDocumentId) ? "Yes" : "No";
            }
        }
    }
}
