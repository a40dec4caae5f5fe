/*
 * Builds an Excel open purchase order report for the accounting company of a chosen vessel and
 * submits it as a queued report request. Initialise creates the vessel lookup, whose selection
 * callback copies the vessel id into VesselId, and registers a rule that requires that id.
 * PrintCommand runs Print, which validates and then starts PrintAsync. PrintAsync loads the report
 * definition, fills its accounting company parameter, submits it and stores the returned id in
 * _reportRequestId. ReportCreated is subscribed in the constructor and removed in Cleanup; it
 * alerts when a queue notification with that id arrives.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using CommonServiceLocator;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Reports
{
    public class OpenPOReportViewModel : BaseNavigationViewModel
    {
        #region Fields

        /// <summary>
        /// Id of the latest submitted request; it is set to null at the start of each PrintAsync,
        /// and ReportCreated compares notifications against it.
        /// </summary>
        private string _reportRequestId;

        private VesselLookupControlViewModel _vesselLookupControl;

        /// <summary>
        /// Used only for validation; the report parameter itself is read from the lookup's selected
        /// item.
        /// </summary>
        private string _vesselId;

        #endregion Fields

        #region Public Properties

        /// <summary>
        /// Gets or sets the vessel look up control.
        /// </summary>
        public VesselLookupControlViewModel VesselLookupControl
        {
            get { return _vesselLookupControl; }
            set { Set(() => VesselLookupControl, ref _vesselLookupControl, value); }
        }

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        #endregion Public Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OpenPOReportViewModel"/> class.
        /// </summary>
        public OpenPOReportViewModel()
            : base("Open PO Report", "Open PO Report")
        {
            //Handle Notification
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived += ReportCreated;
        }

        #endregion Constructor

        #region Commands

        private RelayCommand _printCommand;
        /// <summary>
        /// Gets the print command.
        /// </summary>
        public RelayCommand PrintCommand
        {
            get { return _printCommand ?? (_printCommand = new RelayCommand(Print)); }
        }

        #endregion Commands

        #region Public Methods

        protected override void Initialise()
        {
            // The lookup reports selection changes through
            // VesselLookupControl_SelectedItemChanged, which keeps VesselId in step with the
            // chosen vessel.
            this.VesselLookupControl = new VesselLookupControlViewModel(NavigationContext, this.VesselLookupControl_SelectedItemChanged, new VesselLookupParameter { IsFetchActiveUserResVessel = true }, false);
            this.CreateValidationRules();
        }

        public override bool CanClose()
        {
            return !this.IsBusy;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Reports the created.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="reportResponse">The report response.</param>
        private void ReportCreated(object sender, CustomQueueResponse reportResponse)
        {
            // A notification whose id differs from the one stored by the latest PrintAsync is
            // ignored.
            if (reportResponse != null && string.Equals(reportResponse.ResponseId, this._reportRequestId))
            {
                // PrintAsync has already released its busy count, so none is removed here.
                if (reportResponse.IsSuccess)
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "The open po report has been downloaded successfully");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "The open po report has failed");
                }
            }
        }

        private void CreateValidationRules()
        {
            // Returning null means valid; a null, empty or whitespace vessel id fails with the
            // prompt.
            this.AddPropertyValidation(() => this.VesselId,
                () => { return string.IsNullOrWhiteSpace(this.VesselId) ? "Select vessel." : null; });
        }

        /// <summary>
        /// Handles the SelectedItemChanged event of the vessel lookup control.
        /// </summary>
        /// <param name="selectedItem">The selected item.</param>
        private void VesselLookupControl_SelectedItemChanged(Framework.Common.ViewModel.BaseScrollItem<VesselLookupWrapper> selectedItem)
        {
            // A cleared selection sets VesselId to an empty string, which the validation rule then
            // rejects.
            VesselId = selectedItem != null ? selectedItem.Entity.VesselId : string.Empty;
        }

        /// <summary>
        /// Print the report.
        /// </summary>
        private void Print()
        {
            // Validation happens only here; PrintAsync itself checks nothing before it builds the
            // request.
            if (Validate())
            {
                Task PrintTask = PrintAsync();
            }
        }

        /// <summary>
        /// Print the report.
        /// </summary>
        public async Task PrintAsync()
        {
            // The token is swapped before the busy count is added, so both awaited service calls
            // below run under the same fresh token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            _reportRequestId = null;
            AddIsBusy();
            try
            {
                // Looks up the stored report definition by the file-name key held on
                // ReportMaster.FN_OpenPoExl; a null result means no definition exists for that
                // key.
                var reportRequest = await this.VMService.DataService.ReportMaintainerService.GetReportLightByFilename(EnumsHelper.GetKeyValue(EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations.ReportMaster.FN_OpenPoExl), token);

                if (reportRequest != null)
                {
                    // The output format is set to Excel whatever format the loaded definition
                    // held.
                    reportRequest.ReportFormat = EvraTo.DataServices.Shared.Enumerations.Common.ReportExportTypes.EXCELOPENXML;
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        // Matching uses Contains, so each parameter whose name includes this text
                        // receives the accounting company of the vessel currently selected in the
                        // lookup, wrapped in a one-element list.
                        if (reportParameter.ParameterName.Contains("@accountingCompanyId"))
                        {
                            reportParameter.ValueToSet = new List<object> { this.VesselLookupControl.SelectedItem.Entity.AccountingCompanyId };
                        }
                    }

                    // ReportCreated later matches this returned id; a cancelled call skips the
                    // assignment.
                    _reportRequestId = await this.VMService.DataService.SSSharedAPI.InitiateReportRequest(reportRequest, token);
                }

                else
                {
                    this.VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "No details found");
                    // Returning here still passes through the finally block, where
                    // _reportRequestId is null, so the error alert there follows this one.
                    return;
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
                // The alert depends only on _reportRequestId, which a cancelled call leaves null.
                if (string.IsNullOrWhiteSpace(this._reportRequestId))
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Error, "Error occurred while generating report, please try again later.");
                }
                else
                {
                    VMService.DialogService.AlertOnUI(EvraTo.Framework.Common.Model.MessageType.Success, "Report print request has been queued for processing.");
                }
            }
        }

        #endregion Private Methods

        /// <summary>
        /// Does memory cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Pairs with the constructor's subscription so that the notification service stops
            // calling into this view model.
            ServiceLocator.Current.GetInstance<INotificationService>().OnQueueResponseReceived -= ReportCreated;
            _printCommand = null;

            // Guarded because VesselLookupControl is assigned only in Initialise.
            if (this.VesselLookupControl != null)
            {
                VesselLookupControl.Cleanup();
                VesselLookupControl = null;
            }

            base.Cleanup();
        }
    }
}
