/*
 * Collects an accounting company and a sort order for the entity outstanding delivery information
 * report, validates them, queues the report on a shared report service, then waits for a queue
 * notification to learn the outcome. Initialise builds the company lookup, fills OrderByList from
 * the OutstandingDeliveryInfoReportOrderBy enumeration and registers the rules that Print checks.
 * The lookup's callback copies the chosen company id into AccountingCompanyId. PrintAsync fetches
 * the report definition, sets its company and order-by parameters and stores the returned request
 * id. ReportCreated is subscribed in the constructor and removed in Cleanup, and it reacts only to
 * the response carrying that id.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using System;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.DtoClasses.ReportLightTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityPOReports
{
    public class EntityOutstandingDeliveryInformationReportViewModel : BaseNavigationViewModel
    {
        #region Menmbers

        /// <summary>
        /// Id of the latest queued request. ReportCreated compares against it, and the finally
        /// block of PrintAsync reads it to choose the final alert.
        /// </summary>
        private string _reportRequestId;
        private AccountingCompanyLookupControlViewModel _accountingCompanyLookup;
        /// <summary>
        /// Sort choices for the report. Each Lookup holds an enumeration value's key as Identifier
        /// and its description as display text.
        /// </summary>
        private System.Collections.Generic.List<Lookup> _orderByList;
        /// <summary>
        /// Holds an Identifier from OrderByList, which is the string sent as the report's order-by
        /// parameter. At runtime it starts null, so the user must pick an entry before printing.
        /// </summary>
        private string _selectedOrderBy;
        private string _accountingCompanyId;
        /// <summary>
        /// Output format flags. PrintAsync gives IsExcel priority, then IsPDF, and falls back to
        /// Word whenever both are false.
        /// </summary>
        private bool _isPDF;
        private bool _isExcel;
        private bool _isWord;

        #endregion

        #region Properties

        public AccountingCompanyLookupControlViewModel AccountingCompanyLookup
        {
            get { return _accountingCompanyLookup; }
            set { this.Set(() => AccountingCompanyLookup, ref _accountingCompanyLookup, value); }
        }

        public System.Collections.Generic.List<Lookup> OrderByList
        {
            get { return _orderByList; }
            set { this.Set(() => OrderByList, ref _orderByList, value); }
        }

        public string SelectedOrderBy
        {
            get { return _selectedOrderBy; }
            set { this.Set(() => SelectedOrderBy, ref _selectedOrderBy, value); }
        }

        public string AccountingCompanyId
        {
            get { return _accountingCompanyId; }
            set { this.Set(() => AccountingCompanyId, ref _accountingCompanyId, value); }
        }

        public bool IsPDF
        {
            get { return _isPDF; }
            set { this.Set(() => IsPDF, ref _isPDF, value); }
        }

        public bool IsExcel
        {
            get { return _isExcel; }
            set { this.Set(() => IsExcel, ref _isExcel, value); }
        }

        public bool IsWord
        {
            get { return _isWord; }
            set { this.Set(() => IsWord, ref _isWord, value); }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// In design mode the view model gets a design navigation context, a sample company and a
        /// prefilled order-by list for the designer. Runtime setup happens in Initialise.
        /// </summary>
        public EntityOutstandingDeliveryInformationReportViewModel()
                : base("Entity Outstanding Delivery Information Report", "Entity Outstanding Delivery Information Report", null)
        {
            if (IsInDesignMode)
            {
                AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null);
                AccountingCompanyLookup.SelectedItem = new Module.ViewModelBase.AccountingCompanyPreviewViewModel { Entity = new EvraTo.DataServices.Shared.Contracts.Accounts.AccountingCompanyPreview() { AccountingCompanyId = "ANK0" } };
                OrderByList = new System.Collections.Generic.List<Lookup>();
                // Builds the same list as Initialise, but here the first entry is preselected so
                // the designer shows a value.
                foreach (OutstandingDeliveryInfoReportOrderBy value in Enum.GetValues(typeof(OutstandingDeliveryInfoReportOrderBy)))
                {
                    if (value != OutstandingDeliveryInfoReportOrderBy.ExpextedDeliveryDate)
                    {
                        string description = value.GetDescription<OutstandingDeliveryInfoReportOrderBy>();
                        string reportValue = value.GetKeyValue<OutstandingDeliveryInfoReportOrderBy>();
                        OrderByList.Add(new Lookup { Identifier = reportValue, Description = description });
                    }
                }
                SelectedOrderBy = OrderByList.FirstOrDefault().Identifier;
            }
            // The handler is subscribed on every construction. Cleanup removes it; without that,
            // the notification service would keep this instance alive and keep calling
            // ReportCreated.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        #endregion

        #region Command

        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                // Created on first access. Cleanup nulls the field, so a later read builds a new
                // command.
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }

        #endregion

        #region Base Implementation

        protected override void Initialise()
        {
            // Excel is the default format, so the Excel variant of the report definition is
            // requested unless the user changes the choice.
            IsExcel = true;
            AccountingCompanyLookup = new AccountingCompanyLookupControlViewModel(NavigationContext, AccountingCompany_SelectionChanged);
            OrderByList = new System.Collections.Generic.List<Lookup>();
            // Every value of the enumeration except ExpextedDeliveryDate becomes a choice, in the
            // order Enum.GetValues returns them (sorted by underlying value). For an enumeration
            // with four values the list holds three entries.
            foreach (OutstandingDeliveryInfoReportOrderBy value in Enum.GetValues(typeof(OutstandingDeliveryInfoReportOrderBy)))
            {
                if (value != OutstandingDeliveryInfoReportOrderBy.ExpextedDeliveryDate)
                {
                    string description = value.GetDescription<OutstandingDeliveryInfoReportOrderBy>();
                    string reportValue = value.GetKeyValue<OutstandingDeliveryInfoReportOrderBy>();
                    OrderByList.Add(new Lookup { Identifier = reportValue, Description = description });
                }
            }
            CreateValidationRules();
        }

        public override bool CanClose()
        {
            // Closing is refused while a busy marker is outstanding, which covers the queuing in
            // PrintAsync.
            return !IsBusy;
        }

        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Notifications arrive for every queued request, and only the one whose ResponseId
            // equals the latest print's id is handled. A late response to an earlier print carries
            // the old id, so it no longer matches once a new print has stored its own id.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                RemoveIsBusy();
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "The outstanding delivery information report has been downloaded successfully.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "The outstanding delivery information report has failed.");
                }
            }
        }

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
            AddPropertyValidation(() => SelectedOrderBy, () =>
            {
                // Only null fails this rule. SelectedOrderBy stays null until the user picks an
                // entry, because Initialise does not preselect one.
                if (SelectedOrderBy == null)
                {
                    return "Select order by.";
                }
                return null;
            });
        }

        private void AccountingCompany_SelectionChanged(AccountingCompanyPreviewViewModel selectedItem)
        {
            // Deselecting stores an empty string rather than null, which still fails the
            // IsNullOrWhiteSpace rule, so printing stays blocked until a company is chosen again.
            AccountingCompanyId = selectedItem != null ? selectedItem.Entity.AccountingCompanyId : string.Empty;
        }

        private void Print()
        {
            if (this.Validate())
            {
                // Nothing starts when any rule fails. The task is not awaited, so Print returns at
                // once and PrintAsync reports its own outcome through alerts.
                var printTask = PrintAsync();
            }
        }

        private async Task PrintAsync()
        {
            AddIsBusy();
            // The previous print's token is released before a new one is created. The id is
            // cleared so the finally block cannot report success from an earlier request.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            try
            {
                // The definition is looked up by a file-name key chosen by format. Excel uses its
                // own report, while PDF and Word share the other one.
                var reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel ? ReportMaster.PurchasingEntityOutstandingDeliveryInformationExcelReport.GetKeyValue<ReportMaster>() : ReportMaster.PurchasingEntityOutstandingDeliveryInformationReport.GetKeyValue<ReportMaster>(), token);
                // Busy is released as soon as the definition arrives and taken again just before
                // queuing. As a result it is not held while the parameters are filled or while the
                // no-details alert shows.
                RemoveIsBusy();
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.Excel : (IsPDF ? ReportExportTypes.PDF : ReportExportTypes.Word);
                    // Parameters are matched by substring, so any name containing a marker
                    // receives that value as a one-element list. The company id comes from the
                    // lookup's current selection, and the order-by value is the selected
                    // Identifier.
                    foreach (ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@accountingCompanyId"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { AccountingCompanyLookup.SelectedItem.Entity.AccountingCompanyId };
                        }
                        if (reportParameter.ParameterName.Contains("@orderBy"))
                        {
                            reportParameter.ValueToSet = new System.Collections.Generic.List<object>() { SelectedOrderBy };
                        }
                    }
                    AddIsBusy();
                    // This call only queues the report. Its completion later arrives as a
                    // notification carrying this id.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // With no definition the id stays null, so the finally block shows the generic
                    // failure alert after this one.
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The final alert depends only on _reportRequestId; the field is cleared at the
                // start of each print.
                RemoveIsBusy();
                // A cancellation swallowed by the catch above also leaves the id empty and ends in
                // the failure alert.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Failure, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                }
            }
        }

        public override void Cleanup()
        {
            // Unsubscribing comes first, so no notification reaches this instance while its list
            // and lookup are being torn down.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            if (OrderByList != null)
            {
                OrderByList.Clear();
                // Setting the property rather than the field raises change notification, so bound
                // views drop the list too.
                OrderByList = null;
            }
            if (AccountingCompanyLookup != null)
            {
                AccountingCompanyLookup.Cleanup();
                AccountingCompanyLookup = null;
            }
            _printCommand = null;
            base.Cleanup();
        }

        #endregion
    }
}
