/*
 * Summary dialog for issued sales invoices: it holds the invoice numbers that went through and,
 * for failures, each invoice number mapped to its error messages, with counts derived from both.
 * Refresh reads a SalesInvoiceSearchDetailViewModel and picks a branch on StatusDescriptionInAR:
 * "Fail" gives the submitted-for-approval wording and shows validation errors, and any other value
 * gives the approved wording and shows the successful invoices. Both branches prefix Title,
 * complete the two section titles and set the display flags. Design mode fills both collections
 * with sample data for the designer.
 */
using System.Collections.Generic;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels
{
    public class VesselIssueInvoiceSummaryDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        private Dictionary<string, List<string>> _statusChangeResponse;
        private List<string> _successfullyGeneratedInvoiceNumbers;
        private Dictionary<string, List<string>> _failedInvoiceErrors;
        bool _canShowSuccessfullInvoices;
        private bool _isInvoicesCountReadonly;
        private string _failedTitle;
        private string _successfullTitle;
        #endregion


        #region Properties
        public List<string> SuccessfullyGeneratedInvoiceNumbers
        {
            get { return _successfullyGeneratedInvoiceNumbers; }
            private set
            {
                Set(() => SuccessfullyGeneratedInvoiceNumbers, ref _successfullyGeneratedInvoiceNumbers, value);
            }
        }
        public Dictionary<string, List<string>> FailedInvoiceErrors
        {
            get { return _failedInvoiceErrors; }
            private set
            {
                Set(() => FailedInvoiceErrors, ref _failedInvoiceErrors, value);
            }
        }

        /// <summary>
        /// Count is 0 while the list is null, as it is at runtime until something assigns it.
        /// </summary>
        public int SuccessfulIssuedInvoicesCount
        {
            get { return _successfullyGeneratedInvoiceNumbers != null ? _successfullyGeneratedInvoiceNumbers.Count : 0; }
        }

        public int FailedValidationIssuedInvoicesCount
        {
            get { return _failedInvoiceErrors != null ? _failedInvoiceErrors.Count : 0; }
        }

        /// <summary>
        /// For example, 3 successful and 2 failed invoices give 5; these derived counts have no
        /// setter, so changes must be announced by hand.
        /// </summary>
        public int TotalInvoicesRequested
        {
            get { return SuccessfulIssuedInvoicesCount + FailedValidationIssuedInvoicesCount; }
        }

        public bool CanShowSuccessfullInvoicesDetails
        {
            get { return _canShowSuccessfullInvoices; }
            private set
            {
                Set(() => CanShowSuccessfullInvoicesDetails, ref _canShowSuccessfullInvoices, value);
            }
        }
        public bool IsInvoicesCountReadonly
        {
            get { return _isInvoicesCountReadonly; }
            private set
            {
                Set(() => IsInvoicesCountReadonly, ref _isInvoicesCountReadonly, value);
            }
        }
         
        public string FailedTitle
        {
            get { return _failedTitle; }
            private set
            {
                Set(() => FailedTitle, ref _failedTitle, value);
            }
        }

        public string SuccessfullTitle
        {
            get { return _successfullTitle; }
            private set
            {
                Set(() => SuccessfullTitle, ref _successfullTitle, value);
            }
        }
        #endregion

        /// <summary>
        /// Sample data is created only in design mode; at runtime both collections start null.
        /// </summary>
        public VesselIssueInvoiceSummaryDialogViewModel()
         : base(" Summary", "Displays a list of successfull and failed sales invoices post issue", new ResourceIcon("SalesInvoicingGeometry"))
        {
            if (IsInDesignMode)
            {
                FailedInvoiceErrors = new Dictionary<string, List<string>>()
                {
                {"GLAS00000007",new List<string>{"Invoice more than 7 days old. It has to be 7 days or within 7 days from today to issue"} },{"BRAZ00000004",new List<string>{"Invoice bank is missing", "Invoice detail lines are missing"} }
                };
                SuccessfullyGeneratedInvoiceNumbers = new List<string>() { "GLAS00000008", "GLAS00000008" };
            }
            // Fields are set directly without notification; Refresh appends the suffix, for
            // example "Failed " plus "Submissions" gives "Failed Submissions".
            _failedTitle = "Failed ";
            _successfullTitle = "Successfully ";
        }

        #region Protected Methods
        protected override void Refresh(object parameter)
        {
            // The parameter must be a non-null SalesInvoiceSearchDetailViewModel, because param is
            // used without a check.
            var param = parameter as SalesInvoiceSearchDetailViewModel;
            // A fresh dictionary on every refresh means the approval branch reports 0 failures.
            FailedInvoiceErrors = new Dictionary<string, List<string>>();
            if (param.StatusDescriptionInAR == "Fail")
            {
                // The prefix is joined with no separator, so the existing title must begin with a
                // space to keep the words apart.
                Title = "Submitted For Approval" + Title;
                FailedTitle += "Submissions";
                SuccessfullTitle += "Submitted For Approval";
                FailedInvoiceErrors.Add("inv234",new List<string>() { "Supplier not found", "Invalid Parameter" });
                // The counts are computed properties, so the view learns of the new failure entry
                // only through these explicit notifications.
                RaisePropertyChanged(() => FailedValidationIssuedInvoicesCount);
                RaisePropertyChanged(() => TotalInvoicesRequested);
                RaisePropertyChanged(() => SuccessfulIssuedInvoicesCount);
                RaisePropertyChanged(() => FailedInvoiceErrors);
                ShowValidationErrors();
            }
            else
            {
                Title = "Approved" + Title;
                FailedTitle += "Approvals";
                SuccessfullTitle+= "Approved";
                ShowSuccessfullInvoices();
            }
            base.Refresh(parameter);
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// The approval outcome shows the success details and makes the counts read-only.
        /// </summary>
        private void ShowSuccessfullInvoices()
        {
            CanShowSuccessfullInvoicesDetails = true;
            IsInvoicesCountReadonly = true;
        }

        private bool CanShowSuccessfullInvoices()
        {
            return SuccessfulIssuedInvoicesCount > 0;
        }

        /// <summary>
        /// The failure outcome hides the success details and leaves the counts editable.
        /// </summary>
        private void ShowValidationErrors()
        {
            CanShowSuccessfullInvoicesDetails = false;
            IsInvoicesCountReadonly = false;
        }
        #endregion
    }
}
