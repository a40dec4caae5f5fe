/*
 * Queues an entity stored-orders report for the selected company and tracks it until the queue
 * reports back. The constructor subscribes ReportCreated to the notification service's queue
 * responses, and Cleanup removes that subscription. Print validates the company and starts
 * PrintAsync, which fetches the Excel or non-Excel report definition, fills the company parameter
 * and queues the request. When an id comes back, the busy mark stays held, and ReportCreated
 * releases it once a response with the same id arrives. CanClose refuses while the screen is busy,
 * so it stays open until that response arrives or the request fails.
 */
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Accounts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOReports
{
    public class EntityStoredOrdersReportViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Cleared at the start of each print and set from the queue call; ReportCreated acts only
        /// on responses whose id equals it.
        /// </summary>
        private string _reportRequestId;
        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        private string _accountingCompanyId;

        /// <summary>
        /// Initialise sets IsExcel to true, and IsExcel is checked first when choosing both the
        /// definition and the format.
        /// </summary>
        private bool _isPDF = false;
        private bool _isExcel = false;
        private bool _isWord = false;
        #endregion

        #region Properties   
        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup { get => _accountingCompanyLookup; set => Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        public string AccountingCompanyId { get => _accountingCompanyId; set => Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        public bool IsPDF { get => _isPDF; set => Set(() => IsPDF, ref _isPDF, value); }
        public bool IsExcel { get => _isExcel; set => Set(() => IsExcel, ref _isExcel, value); }
        public bool IsWord { get => _isWord; set => Set(() => IsWord, ref _isWord, value); }

        #endregion

        #region Constructor

        public EntityStoredOrdersReportViewModel() : base("Entity Stored Orders Report", "Entity Stored Orders Report")
        {
            if (IsInDesignMode)
            {
                AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null);
                AccountingCompanyLookup.SelectedItem = new AccountingCompanyPreviewViewModel()
                {
                    Entity = new AccountingCompanyPreview()
                    {
                        AccountingCompanyId = "ANK0"
                    }
                };
            }

            // Subscribed here for the whole life of the instance; Cleanup is the only place the
            // handler is removed.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }
        #endregion

        #region Commands     
        private RelayCommand _printCommand;
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));
        #endregion

        #region Methods

        protected override void Initialise()
        {
            IsExcel = true;
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);

            CreateValidationRules();
        }

        public override bool CanClose()
        {
            return !IsBusy;
        }

        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            AccountingCompanyId = selectedItem != null ? selectedItem.Entity.AccountingCompanyId : string.Empty;
        }

        /// <summary>
        /// Responses carrying any other id are ignored, so a response to another screen's request
        /// changes nothing here.
        /// </summary>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                // This balances the AddIsBusy made before the queue call, which the finally block
                // in PrintAsync releases only when no request was queued.
                RemoveIsBusy();

                if (reportResponse.IsSuccess)
                {                   
                    VMService.DialogService.AlertOnUI(MessageType.Message, "The Entity stored order report been downloaded successfully");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The Entity stored order report has failed");
                }
            }
        }

        /// <summary>
        /// Only the company is validated: a blank id returns the message, and anything else returns
        /// null.
        /// </summary>
        private void CreateValidationRules()
        {
            AddPropertyValidation(() => AccountingCompanyId, () =>
            {
                if (string.IsNullOrWhiteSpace(AccountingCompanyId))
                {
                    return "Select company.";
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
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();
            // Records whether this call still owns a busy mark, so the finally block releases only
            // the mark that is not left for ReportCreated.
            var holdsBusy = true;
            _reportRequestId = null;

            ReportLight reportRequest;

            try
            {
                // The Excel definition is used when IsExcel is set; otherwise the definition
                // shared by PDF and Word.
                reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel ? EnumsHelper.GetKeyValue(ReportMaster.PurchasingEntityStoredOrdersExcelReport) : EnumsHelper.GetKeyValue(ReportMaster.PurchasingEntityStoredOrdersReport), token);

                // The fetch's busy mark is released before the parameters are filled, and a second
                // mark is taken just before queuing.
                RemoveIsBusy();
                holdsBusy = false;

                if (reportRequest != null)
                {
                    // The order is Excel, then PDF, then Word, so with the Initialise default the
                    // format is EXCELOPENXML.
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.EXCELOPENXML : IsPDF? ReportExportTypes.PDF:ReportExportTypes.WORDOPENXML;

                    foreach (ReportParameter parameter in reportRequest.ReportParameters)
                    {
                        if (parameter.ParameterName.Contains("@accountingCompanyId"))
                        {
                            // The value comes from the lookup's current selected item, not from
                            // the AccountingCompanyId property.
                            parameter.ValueToSet = new List<object>() { AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId };
                        }
                    }

                    AddIsBusy();
                    holdsBusy = true;
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                    // A non-blank id sets holdsBusy to false, which leaves the mark held for
                    // ReportCreated; a blank id keeps it true so the finally block releases it.
                    // For example, after a cancel during the fetch, holdsBusy is still true, so
                    // the mark is released and the error alert shows.
                    holdsBusy = string.IsNullOrWhiteSpace(_reportRequestId);
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
                //The operation was cancelled.
            }
            finally
            {
                if (holdsBusy)
                {
                    RemoveIsBusy();
                }

                // This runs after the "No details found" and cancel paths too, so they also show
                // the error; the request id is cleared at the start of each print.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Message, "Report print request has been queued for processing.");                    
                }
            }
        }
            #endregion

            /// <summary>
            /// Unsubscribes ReportCreated from the instance the locator returns, then cleans up the
            /// lookup and the base.
            /// </summary>
            public override void Cleanup()
        {
            _printCommand = null;

            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;

            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Cleanup();
                AccountingCompanyLookup = null;
            }

            base.Cleanup();
        }
    }
}
