/*
 * Backs the received-items tab of a landing form: it shows the form header and its receive-item
 * collection, opens the receive dialog for verified forms, and exports the packing-details report
 * as a PDF. Refresh reloads the items and starts a detail fetch that replaces LandingDetails. The
 * print path looks up the report definition by file name and fills in its vessel and form id
 * parameters. It then runs the export with a progress indicator that is removed when it reports
 * completion or when the method ends. Unlike the details tab, this tab registers no messenger
 * handler and loads no companies.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.ComponentModel;
using System.Windows.Threading;
using EvraTo.Framework.Common;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingForm;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Module.ViewModel.VesselReports;
using EvraTo.Contracts;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.InventoryLandingForm.ViewModel.Data;
using EvraTo.Framework.Common.ModuleNavigation.InventoryLandingForm;

namespace EvraTo.Framework.InventoryLandingForm.ViewModel.Start.LandingFormDetails
{
    public class ReceivedItemTabContentViewModel : TabContentViewModel
    {
        /// <summary>
        /// Holds receive items, though the property keeps the LandingItems name used by the details
        /// tab.
        /// </summary>
        private ReceiveItemEntityCollection _landingItems;
        private LandingFormDetailViewModel _landingDetails;

        private ProgressIndicator _progress;

        private RelayCommand _editCommand;

        private RelayCommand _printPackageDetailsCommand;

        public ReceiveItemEntityCollection LandingItems
        {
            get { return _landingItems; }
            set { Set(() => LandingItems, ref _landingItems, value); }
        }

        public LandingFormDetailViewModel LandingDetails
        {
            get { return _landingDetails; }
            set { Set(() => LandingDetails, ref _landingDetails, value); }
        }

        public String VesselId
        {
            get { return _parameter?.VesselId; }
        }

        public String LfdId
        {
            get { return _parameter?.LfdId; }
        }

        public ProgressIndicator Progress
        {
            get { return _progress; }
            set { Set(() => Progress, ref _progress, value); }
        }


        public RelayCommand EditCommand
        {
            get
            {
                return _editCommand
                    ?? (_editCommand = new RelayCommand(Edit, CanEdit));
            }
        }

        public RelayCommand PrintPackageDetailsCommand
        {
            get
            {
                return _printPackageDetailsCommand
                    ?? (_printPackageDetailsCommand = new RelayCommand(PrintPackageDetails, CanPrintPackageDetails));
            }
        }

        /// <summary>
        /// Creates the item collection once from the parameter's ids; data are loaded only when
        /// Refresh is called.
        /// </summary>
        public ReceivedItemTabContentViewModel(INavigationContext context, LandingFormDetailResponseViewModel parameter)
            : base(context, parameter)
        {
            InitialiseLandingItems();
        }

        /// <summary>
        /// Parameterless constructor for the designer; outside design mode it leaves LandingItems
        /// and LandingDetails null.
        /// </summary>
        public ReceivedItemTabContentViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), null)
        {
            if (IsInDesignMode)
            {
                LandingItems = new ReceiveItemEntityCollection();
                LandingDetails = new LandingFormDetailViewModel(new LandingFormDetail { Description = "Repair Walves" }, EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());
            }
        }

        /// <summary>
        /// The collection refreshes with the ids it was built with. The detail fetch runs up to its
        /// first await and returns, so RaiseCommandChanges here runs before new details arrive.
        /// </summary>
        public override void Refresh()
        {
            RefreshLandingItems();
            var getLandingFormDetail = GetLandingFormDetail();
            RaiseCommandChanges();
        }

        private void RaiseCommandChanges()
        {
            if (_editCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Receiving is allowed only when the parameter's status is Verified; for example, a form
        /// still in New gives false.
        /// </summary>
        private bool CanEdit()
        {
            return _parameter != null &&
                _parameter.StatusId == LandingFormStatus.Verified.GetKeyValue();
        }

        private void Edit()
        {
            // ParentId is this tab's own ID, not a parent navigation id.
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateReceiveLandingItemDialog(NavigationContext,
                new LandingFormNavigationParameter { ParentId = ID, VesselId = VesselId, LfdId = LfdId, LandingFormTitle = GetLandingFormTitle() });
        }

        /// <summary>
        /// Same rule as the details tab: confirming needs status New.
        /// </summary>
        private bool CanConfirmLandingForm()
        {
            return _parameter != null &&
                _parameter.StatusId == LandingFormStatus.New.GetKeyValue();
        }

        private void ConfirmLandingForm()
        {
            VMService.ModuleNavigationService.InventoryLandingForm.NavigateConfirmLandingFormDialog(NavigationContext,
                new LandingFormNavigationParameter { ParentId = ID, VesselId = VesselId, LfdId = LfdId, LandingFormTitle = GetLandingFormTitle() });
        }

        /// <summary>
        /// Joins ReferenceNumber and Description with one space, for example "LF-12 Spares", or
        /// returns null when there is no parameter.
        /// </summary>
        private String GetLandingFormTitle()
        {
            if (_parameter != null)
            {
                return _parameter.ReferenceNumber + " " + _parameter.Description;
            }

            return null;
        }

        private void InitialiseLandingItems()
        {
            if (_landingItems == null)
            {
                LandingItems = new ReceiveItemEntityCollection(NavigationContext, VesselId, LfdId, null);
            }
        }

        private void RefreshLandingItems()
        {
            if (_landingItems != null)
            {
                _landingItems.Refresh();
            }
        }

        /// <summary>
        /// Same load as the details tab: it resets the items, fetches only when both ids are
        /// non-blank, and treats cancellation as no result. When the fetch finishes normally or is
        /// cancelled, LandingDetails is replaced with an empty view model if nothing came back. No
        /// company or header lookups follow here.
        /// </summary>
        private async Task GetLandingFormDetail()
        {
            AddIsBusy();

            _landingItems?.Reset();

            LandingFormDetail result = null;
            try
            {
                if (!String.IsNullOrWhiteSpace(VesselId) && !String.IsNullOrWhiteSpace(LfdId))
                {
                    result = await VMService.DataService.VesselPMSService.GetLandingFormDetail(VesselId, LfdId, GetCurrentCancellationToken());
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (result != null)
            {
                LandingDetails = new LandingFormDetailViewModel(result, NavigationContext);
            }
            else
            {
                LandingDetails = new LandingFormDetailViewModel(NavigationContext);
            }
        }

        private bool CanPrintPackageDetails()
        {
            return true;
        }

        /// <summary>
        /// Starts the export and returns without awaiting it, so the command returns while the
        /// report is still loading.
        /// </summary>
        private void PrintPackageDetails()
        {
            var gettaskResult = PrintPackageDetailsAsync();
        }

        /// <summary>
        /// The current cancellation token is released and a new one created before the lookup, so
        /// this export runs under its own token.
        /// </summary>
        private async Task PrintPackageDetailsAsync()
        {
            AddIsBusy();

            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                // The report definition is found by using the LandingForm_PackingDetails key value
                // as the file name.
                ReportLight reportRequest = await VMService.DataService.ReportMaintainerService.GetReportLightByFilename(ReportMaster.LandingForm_PackingDetails.GetKeyValue(), token);
                if (reportRequest != null)
                {
                    reportRequest.ReportFormat = ReportExportTypes.PDF;
                    // Parameters are matched by substring, so any name containing "@Vessel_ID" or
                    // "@LFD_ID" receives the vessel or form id as a one-element list. Parameters
                    // matching neither are left as the definition gave them.
                    foreach (var reportParameter in reportRequest.ReportParameters)
                    {
                        if (reportParameter.ParameterName.Contains("@Vessel_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { this.VesselId };
                        }

                        if (reportParameter.ParameterName.Contains("@LFD_ID"))
                        {
                            reportParameter.ValueToSet = new List<object>() { this.LfdId };
                        }
                    }

                    // The progress indicator is created before the export so ExportVesselReport
                    // can report into it.
                    CreateProgess();

                    VesselReportServices vesselreportService = new VesselReportServices();
                    await vesselreportService.ExportVesselReport(reportRequest, Progress, token);
                }
                else
                {
                    // When no report definition is found, an error alert is shown and no export
                    // runs.
                    VMService.DialogService.AlertOnUI(MessageType.Error, "No details found");
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // The busy mark and the progress indicator are cleared whether the export
                // succeeds, is cancelled or fails. CleanupProgess checks for null, so a second
                // call after ProgressComplete already ran does nothing.
                RemoveIsBusy();
                CleanupProgess();
            }
        }

        /// <summary>
        /// Creates and subscribes only when no indicator exists, so repeated calls attach the
        /// handler once.
        /// </summary>
        private void CreateProgess()
        {
            if (Progress == null)
            {
                Progress = new ProgressIndicator();
                Progress.ProgressComplete += ProgressIndicatorOnProgressComplete;
            }
        }

        /// <summary>
        /// The handler is detached before the property is nulled so the discarded indicator no
        /// longer calls back into this view model.
        /// </summary>
        private void CleanupProgess()
        {
            if (Progress != null)
            {
                Progress.ProgressComplete -= ProgressIndicatorOnProgressComplete;
                Progress = null;
            }
        }

        void ProgressIndicatorOnProgressComplete(object sender, EventArgs eventArgs)
        {
            CleanupProgess();
        }

        /// <summary>
        /// Cleans up and nulls the child view models and drops the edit command before
        /// base.Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_landingItems != null)
            {
                _landingItems.Cleanup();
                _landingItems = null;
            }

            if (_landingDetails != null)
            {
                _landingDetails.Cleanup();
                _landingDetails = null;
            }
            _editCommand = null;

            base.Cleanup();
        }
    }
}
