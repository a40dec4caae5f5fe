/*
 * Requests a purchase-order summary report for a company and a date range through the JS report
 * service. Initialise creates the company lookup, whose selection callback fills
 * AccountingCompanyId, and registers the date rules. Print validates and starts PrintAsync without
 * awaiting it. PrintAsync sends the request and shows a success or failure alert depending on the
 * boolean reply. CanClose refuses to close while the busy mark is held.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Data;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOReports
{
    public class EntityPOSummeryReportViewModel : BaseNavigationViewModel
    {
        #region Fields

        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private DateTime? _fromDate;
        private DateTime? _toDate;
        private string _accountingCompanyId;

        #endregion

        #region Properties

        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup { get => _accountingCompanyLookup; set => Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        public DateTime? FromDate { get => _fromDate; set => Set(() => FromDate, ref _fromDate, value); }
        public DateTime? ToDate { get => _toDate; set => Set(() => ToDate, ref _toDate, value); }
        public string AccountingCompanyId { get => _accountingCompanyId; set => Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
       
        #endregion

        #region Constructor

        /// <summary>
        /// Passes both titles to the base. In design mode the lookup gets a design navigation
        /// context and a sample selection so the view has data to render.
        /// </summary>
        public EntityPOSummeryReportViewModel() : base("PO Summary", "Po Summary")
        {
            if (IsInDesignMode)
            {
                AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null);
                AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel()
                {
                    Entity= new EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview()
                    {
                        AccountingCompanyId= "ANK0"
                    }
                };
            }
        }

        #endregion

        #region Commands

        private RelayCommand _printCommand;
        /// <summary>
        /// Get the command used to Print the report
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));

        #endregion
        #region Methods

        protected override void Initialise()
        {
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);

            CreateValidationRules();
        }

        /// <summary>
        /// The busy mark is held for the whole request, so the screen cannot close until PrintAsync
        /// finishes.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // A null selection gives an empty id; no validation rule checks the company in this
            // screen.
            AccountingCompanyId = selectedItem != null ? selectedItem.Entity.AccountingCompanyId : string.Empty;
        }

        private void CreateValidationRules()
        {
            // Each rule returns null when the value is valid and a message otherwise.
            AddPropertyValidation(() => FromDate, () =>
            {
                if (!FromDate.HasValue && !FromDate.HasValue)
                {
                    return "From date should not be empty.";
                }

                return null;
            });

            // Only the day parts are compared, so a ToDate at 09:00 and a FromDate at 10:00 on the
            // same day still pass.
            AddPropertyValidation(() => ToDate, () =>
            {
                if (!ToDate.HasValue && !ToDate.HasValue)
                {
                    return "To date should not be empty.";
                }
                else if (FromDate.HasValue && ToDate.HasValue && ToDate.Value.Date < FromDate.Value.Date)
                {
                    return "To Date should be greater than or equal to From Date.";
                }
                return null;
            });
        }

        private void Print()
        {
            if (Validate())
            {
                _ = PrintAsync();
            }
        }

        private async Task PrintAsync()
        {
            AddIsBusy();

            bool response = false;

            // FromDate.Value and ToDate.Value depend on the date rules having passed in Print.
            // Times are dropped with Date, and a null company id is sent as an empty string.
            JsReportRequest reportRequest = new JsReportRequest(JsReportEnums.ReportShortId.StoredOrders, JsReportEnums.Recipe.chrome_pdf, null, new { AccountingCompanyId = AccountingCompanyId != null ? AccountingCompanyId : string.Empty,StartDate=FromDate.Value.Date,EndDate=ToDate.Value.Date });

            try
            {
                // Uses whatever cancellation token is current rather than creating a new one.
                response = await VMService.DataService.JSReportManagementAPI.GetReportData(reportRequest, null, GetCurrentCancellationToken());
            }
            catch (OperationCanceledException)
            {
                //Operation was cancelled.
            }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled request leaves response false, so cancellation also shows the failure
            // alert.
            if (response)
            {

                VMService.DialogService.AlertOnUI(MessageType.Message, "A request for generating report has been initiated.");
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Failed to generate report.");
            }

        }

        #endregion
        /// <summary>
        /// Drops the command, then cleans up and releases the lookup through its field before the
        /// base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            _printCommand = null;

            if (_accountingCompanyLookup != null)
            {
                _accountingCompanyLookup.Cleanup();
                _accountingCompanyLookup = null;
            }

            base.Cleanup();
        }
    }

   
}
