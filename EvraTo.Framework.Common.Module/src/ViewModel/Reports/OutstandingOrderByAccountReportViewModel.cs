/*
 * Queues a report request for the accounting company of one chosen vessel, then alerts when the
 * notification service reports the queued job's outcome. Initialise builds the vessel lookup,
 * whose selection callback writes VesselId, and registers the single vessel rule; Print checks
 * that rule before starting PrintAsync. PrintAsync fetches the PDF or Excel report definition by
 * file name, fills the accounting company parameter from the lookup's selected item, and keeps the
 * id returned by the queue call in _reportRequestId. ReportCreated, subscribed in the constructor,
 * compares each incoming response with that id, so only the latest request's outcome is shown.
 * Cleanup is needed to unsubscribe and release the lookup.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    /// <summary>
    /// Screen that queues the outstanding order by account report for one vessel, in PDF or Excel,
    /// and reports back when the queued job succeeds or fails.
    /// </summary>
    public class OutstandingOrderByAccountReportViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Set to null at the start of every PrintAsync and replaced by the new id, so a response
        /// for an earlier request stops matching once a new print begins.
        /// </summary>
        private string _reportRequestId;
        private VesselLookupControlViewModel _vesselLookupControl;
        /// <summary>
        /// Mirrors the selected vessel's id for validation only; PrintAsync reads the accounting
        /// company from the lookup's selected item, not from this value.
        /// </summary>
        private string _vesselId;
        /// <summary>
        /// PDF is the default output; only IsExcel is read when choosing the report and its format.
        /// </summary>
        private bool _isPDF=true;
        private bool _isExcel;
        private RelayCommand _printCommand;
        #endregion

        #region Properties
        public VesselLookupControlViewModel VesselLookupControl
        {
            get => _vesselLookupControl;
            set => Set(() => VesselLookupControl, ref _vesselLookupControl, value);
        }

        public string VesselId
        {
            get => _vesselId;
            set => Set(() => VesselId, ref _vesselId, value);
        }

        public bool IsPDF
        {
            get => _isPDF;
            set { Set(() => IsPDF, ref _isPDF, value); }
        }

        /// <summary>
        /// True picks the Excel report definition and export format; false, the default, picks PDF.
        /// </summary>
        public bool IsExcel
        {
            get => _isExcel;
            set { Set(() => IsExcel, ref _isExcel, value); }
        }
        #endregion

        #region Constructor        
        public OutstandingOrderByAccountReportViewModel() : base(title: "Outstanding Order By Account Report", description: "Outstanding Order By Account Report")
        {
            // Design-time data only, giving the designer a selected vessel; at run time the lookup
            // is created in Initialise instead.
            if (IsInDesignMode)
            {
                VesselLookupControl = new VesselLookupControlViewModel(NavigationContext.DesignContext());
                VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper> { Entity = new VesselLookupWrapper(new ManagementVesselDetail { VesselId = "Glas001", VesselName = "Lady Astrid", AccountingCompanyId = "1001" }) };
            }
            // Subscribed for the whole life of the view model; Cleanup removes the handler so the
            // notification service does not hold this instance.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        #region Commands
        /// <summary>
        /// Created on first read and dropped in Cleanup; it has no CanExecute, so the only gate is
        /// the validation inside Print.
        /// </summary>
        public RelayCommand PrintCommand => _printCommand ?? (_printCommand = new RelayCommand(Print));
        #endregion
        #endregion

        #region Methods
        #region Initialise       
        protected override void Initialise()
        {
            // The lookup is given VesselLookupControl_SelectedItemChanged as its selection
            // callback, which is what keeps VesselId in step with the chosen vessel.
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext,
                                                    VesselLookupControl_SelectedItemChanged, new VesselLookupParameter { IsFetchActiveUserResVessel = true });
            // Print's Validate call depends on these rules, so they must be registered here before
            // any print.
            CreateValidationRules();
        }

        /// <summary>
        /// Closing is refused while any busy mark is held, for example during PrintAsync's fetch
        /// and queue calls.
        /// </summary>
        public override bool CanClose()
        {
            return !IsBusy;
        }

        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Only the response matching the last queued request id is handled.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                // PrintAsync has already released its busy mark, so none is removed here.
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "The outstanding order by account report has been downloaded successfully");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The outstanding order by account report has failed");
                }
            }
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => VesselId,
                                        new Func<string>(() =>
                                        {
                                            // A vessel must be chosen; a cleared selection gives
                                            // an empty string and fails here.
                                            return string.IsNullOrWhiteSpace(VesselId) ? "Select vessel." : null;
                                        })
                                     );
        }
        #endregion

        #region Events
        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            VesselId = selectedItem != null ? selectedItem.Entity.VesselId : string.Empty;
        }

        #endregion   
        private void Print()
        {
            if (this.Validate())
            {
                // Not awaited; PrintAsync shows its own alerts and swallows cancellation.
                var task = PrintAsync();
            }
        }
        /// <summary>
        /// Only the accounting company of the chosen vessel is passed to the report; no other
        /// parameter is filled.
        /// </summary>
        public async System.Threading.Tasks.Task PrintAsync()
        {
            // The previous print's token is released before a new one is made, so both service
            // calls below run under this request's token alone.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            // Paired with RemoveIsBusy in the finally block, which runs after success,
            // cancellation or any other exception.
            AddIsBusy();

            try
            {
                // Excel and PDF are separate report definitions; IsExcel chooses the file name
                // here and the format just below, so the two always agree.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel == true ? EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.PurchasingOutstandingOrderByAccountExcelReport) : EnumsHelper.GetKeyValue<ReportMaster>(ReportMaster.PurchasingOutstandingOrderByAccountReport), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = IsExcel == true ? ReportExportTypes.Excel : ReportExportTypes.PDF;

                    // Matching is by substring, so every parameter whose name contains
                    // "@accountingCompanyId" receives the value; all other parameters are left
                    // untouched.
                    foreach (EvraTo.Contracts.DtoClasses.ReportLightTypes.ReportParameter reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@accountingCompanyId"))
                        {
                            // SelectedItem is read directly because validation required a
                            // non-blank VesselId, which the callback sets only from a non-null
                            // selection.
                            reportParameter.ValueToSet = new List<object>() { VesselLookupControl.SelectedItem.Entity.AccountingCompanyId };
                        }
                    }
                    // ReportCreated later matches against this id; a blank reply leads to the
                    // error alert in the finally block.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // A missing definition shows this alert and then, with the id still null, the
                    // finally block's error alert as well.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }

            }
            catch (OperationCanceledException) { }
            finally
            {
                // Released before the alert, so the screen can close while the queued job is still
                // being processed elsewhere.
                RemoveIsBusy();
                // A blank id, after a missing report, cancellation or an empty reply, shows the
                // error alert.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Report print request has been queued for processing.");
                }
            }
        }

        public override void Cleanup()
        {
            // The handler is removed first so ReportCreated cannot raise alerts on a view model
            // that is being torn down.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            _printCommand = null;

            if (VesselLookupControl != null)
            {
                // The lookup runs its own Cleanup before the reference is dropped.
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }

            base.Cleanup();
        }
        #endregion
    }
}
