/*
 * Turns a batch invoice issue detail into lists of error lines and reason lines for display. Both
 * text fields are split on newline characters, and empty entries are dropped. If the detail is
 * null or its Errors text is null or empty, nothing is set.
 */
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Data
{
    public class IssueInvoiceFailedDataViewModel : BaseViewModel
    {
        public string InvoiceId { get; set; }
        public DateTime InvoiceDate { get; set; }
        public List<string> ErrorsList { get; set; }
        public List<string> ReasonsList { get; set; }

        public IssueInvoiceFailedDataViewModel(BatchSalesInvoiceIssueDetailViewModel invoiceIssueDetail, INavigationContext context)
        {
            if(invoiceIssueDetail != null && !string.IsNullOrEmpty(invoiceIssueDetail.Errors))
            {
                InvoiceId = invoiceIssueDetail.InvoiceId;
                // Errors text of "a\n\nb" gives the two entries "a" and "b". A carriage return
                // before a newline stays at the end of its entry.
                ErrorsList = new List<string>(invoiceIssueDetail.Errors.Split(new char[]{'\n'}, System.StringSplitOptions.RemoveEmptyEntries));
                InvoiceDate = invoiceIssueDetail.InvoiceDate;
                // ReasonsList is only created when there is non-blank description text. Otherwise
                // it stays null even when errors are present.
                if (!string.IsNullOrWhiteSpace(invoiceIssueDetail.ErrorDescription))
                {
                    ReasonsList = new List<string>(invoiceIssueDetail.ErrorDescription.Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
                }
            }
        }

        public override void Cleanup()
        {
            // ErrorsList is null when the constructor skipped a missing or error-free detail.
            if(ErrorsList != null)
            {
                ErrorsList.Clear();
                ErrorsList = null;
            }

            base.Cleanup();
        }
    }
}
