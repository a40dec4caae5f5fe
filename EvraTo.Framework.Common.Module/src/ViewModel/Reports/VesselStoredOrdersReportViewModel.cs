/*
 * Lets the user pick a vessel and queue the vessel stored orders report as PDF or Excel.
 * Initialise builds the vessel lookup, and its selection callback fills VesselId, which a
 * validation rule requires before Print does anything. PrintAsync fetches the report definition
 * for the chosen format, fills in the vessel parameters and submits it, keeping the returned
 * request id. The finished report arrives later through the notification service's queue-response
 * event, which the constructor subscribes to and Cleanup unsubscribes from; only a response whose
 * id matches the stored one raises an alert.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class VesselStoredOrdersReportViewModel : BaseNavigationViewModel
    {
        #region Member Variables

        /// <summary>
        /// Links a later queue response to the request made here; it is set to null at the start of
        /// each print.
        /// </summary>
        string _reportRequestId;
        private bool _isPDF = true;
        private VesselLookupControlViewModel _vesselLookupControl;

        private string _vesselId;

        private RelayCommand _printCommand;
        /// <summary>
        /// PrintAsync reads only this flag: true selects the Excel definition and export type,
        /// false the PDF ones.
        /// </summary>
        private bool _isExcel = false;
        #endregion

        #region Properties

        public VesselLookupControlViewModel VesselLookupControl
        {
            get
            {
                return _vesselLookupControl;
            }
            set
            {
                Set(() => VesselLookupControl, ref _vesselLookupControl, value);
            }
        }

        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                Set(() => VesselId, ref _vesselId, value);
            }
        }

        public bool IsPDF
        {
            get
            {
                return _isPDF;
            }
            set
            {
                Set(() => IsPDF, ref _isPDF, value);
            }
        }

        public bool IsExcel
        {
            get
            {
                return _isExcel;
            }
            set
            {
                Set(() => IsExcel, ref _isExcel, value);
            }
        }
        #endregion

        #region Constructor

        public VesselStoredOrdersReportViewModel() : base("Vessel Stored Orders Report", "Vessel Stored Orders Report", null)
        {
            if (IsInDesignMode)
            {
                // Sample vessel data, shown only in the designer.
                VesselLookupControl = new VesselLookupControlViewModel(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null, false);
                VesselLookupControl.SelectedItem = new BaseScrollItem<VesselLookupWrapper>()
                {
                    Entity = new VesselLookupWrapper(new ManagementVesselDetail()
                    {
                        VesselId = "Glas001",
                        VesselName = "Lady Astrid",
                        AccountingCompanyId = "1001"
                    })
                };
            }
            // Every queued response from the notification service reaches ReportCreated, which
            // filters on the request id.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        #endregion

        #region Commands

        public RelayCommand PrintCommand
        {
            get
            {
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }

        #endregion

        #region Methods

        protected override void Initialise()
        {
            // The callback keeps VesselId in step with the lookup selection, and the validation
            // rule depends on that.
            VesselLookupControl = new VesselLookupControlViewModel(NavigationContext,
                VesselLookupControl_SelectedItemChanged, new VesselLookupParameter() { IsFetchActiveUserResVessel = true }, false);
            CreateValidationRules();
        }

        public override bool CanClose()
        {
            // Closing is refused while a print is in flight, which keeps _reportRequestId and the
            // busy count in step.
            return !IsBusy;
        }

        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // Responses for other requests are ignored, and so are responses for an earlier
            // request, because a new print replaces the id.
            if (reportResponse != null &&
                string.Equals(reportResponse.ResponseId, _reportRequestId))
            {
                // PrintAsync has already released its busy mark, so none is removed here.
                if(reportResponse.IsSuccess)
                { 
                    VMService.DialogService.AlertOnUI(MessageType.Success, "The vessel stored order report has been downloaded successfully");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "The vessel stored order report has failed");
                }
            }
        }

        private void CreateValidationRules()
        {
            AddPropertyValidation(() => VesselId, () => string.IsNullOrWhiteSpace(VesselId) ? "Select vessel." : null);
        }

        private void VesselLookupControl_SelectedItemChanged(BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // Clearing the selection gives an empty id, so Validate then fails with "Select
            // vessel."
            VesselId = selectedItem != null ? selectedItem.Entity.VesselId : string.Empty;
        }

        private void Print()
        {
            // A failed validation ends the print silently here; the message comes from the rule.
            if (Validate())
            {
                _ = PrintAsync();
            }
        }

        private async Task PrintAsync()
        {
            // A new print replaces the token of any earlier one before fetching.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            AddIsBusy();

            try
            {
                // The definition is looked up by the key value of either the Excel or the PDF
                // report enum entry.
                var reportRequest =  await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(IsExcel ?  EnumsHelper.GetKeyValue(ReportMaster.PurchasingVesselStoredOrdersExcelReport): EnumsHelper.GetKeyValue(ReportMaster.PurchasingVesselStoredOrdersReport), token);

                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = IsExcel ? ReportExportTypes.Excel : ReportExportTypes.Pdf;

                    // Names are matched by Contains, and the two checks are separate, so a name
                    // containing both fragments ends up with the vessel name. The values come from
                    // the lookup's current selection, which Validate has required to be set
                    // through VesselId.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@vesselId"))
                        {
                            reportParameter.ValueToSet = new List<object>()
                            {
                                VesselLookupControl.SelectedItem.Entity.VesselId
                            };
                        }
                        if (reportParameter.ParameterName.Contains("VesselName"))
                        {
                            reportParameter.ValueToSet = new List<object>()
                            {
                                VesselLookupControl.SelectedItem.Entity.VesselName
                            };
                        }
                    }

                    // Stored so ReportCreated can recognise the matching response.
                    _reportRequestId = await VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }
                else
                {
                    // _reportRequestId stays null here, so the finally block also shows the
                    // generic error after this alert.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }
            catch(System.OperationCanceledException)
            {
            }
            finally
            {
                // Drops the busy count raised when the print started.
                RemoveIsBusy();
                // An empty id means nothing was queued, including after cancellation or a missing
                // report definition; the id from an earlier run was cleared when this one started.
                if (string.IsNullOrWhiteSpace(_reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(MessageType.Success, "Report print request has been queued for processing.");
                }
            }
        }

        /// <summary>
        /// Unsubscribing from the service event keeps this view model from being held and called
        /// after it is cleaned up.
        /// </summary>
        public override void Cleanup()
        {
            _printCommand = null;
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;

            if (VesselLookupControl != null)
            {
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }

            base.Cleanup();
        }

        #endregion
    }
}
