/*
 * Loads a hazardous-occurrence report, lets the user pick a reopen status, and sends the reopen
 * request. RefreshAsync first stores the report, parent and vessel ids from its parameter. It then
 * loads the report, the current user and the vessel header at the same time, and those loads rely
 * on the stored ids. Two exclusive flags choose whether the report returns to Open or
 * OfficeReview, and they default to Open unless the report is Closed. Save validates the report,
 * stamps the reopening user and status, and calls ReopenReport. On success, ReopenReport notifies
 * listeners registered under the parent id and closes the view.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ModuleNavigation.HazOcs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Contracts.DtoClasses;
using System.ComponentModel;

namespace EvraTo.Framework.HazOcs.ViewModel.Start.Manage
{
    public class ReOpenReportViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Filled from HazOcsParameter in RefreshAsync; _parentId later serves as the Messenger
        /// token in ReopenReport.
        /// </summary>
        private string _reportId;
        private string _parentId;
        /// <summary>
        /// Set by GetCurrentUser; stays null if that load is cancelled or has not finished, which
        /// makes ReopenedBy null on save.
        /// </summary>
        private User _user;
        private string _vesselId;
        private ReopenReportRequestViewModel _incident;
        public ReopenReportRequestViewModel Incident
        {
            get { return _incident; }
            set
            {
                Set(() => Incident, ref _incident, value);
            }
        }
        private bool _isOriginalReport;
        public bool IsOriginalReport
        {
            get { return _isOriginalReport; }
            set
            {
                // Set returns true only on a real change, so the mutual clearing cannot loop:
                // setting this true sets IsReportAndOfficeReview false, and that setter sees false
                // and leaves this flag alone.
                if (Set(() => IsOriginalReport, ref _isOriginalReport, value))
                {
                    if (value)
                    {
                        IsReportAndOfficeReview = false;
                    }
                    AddIsDirty();
                }
            }
        }
        private bool _isReportAndOfficeReview;
        public bool IsReportAndOfficeReview
        {
            get { return _isReportAndOfficeReview; }
            set
            {
                // Mirror of IsOriginalReport: at most one flag is true, but both can be false, and
                // Save rejects that case.
                if (Set(() => IsReportAndOfficeReview, ref _isReportAndOfficeReview, value))
                {
                    if (value)
                    {
                        IsOriginalReport = false;
                    }
                    AddIsDirty();
                }
            }
        }
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set
            {
                Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
            }
        }
        /// <summary>
        /// Read-only, so GetReportDetails writes the field directly and raises the change
        /// notification itself.
        /// </summary>
        private bool _isReportClosed=false;
        public bool IsReportClosed
        {
            get { return _isReportClosed; }
        }
        private RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily; Cleanup nulls the field, so a later access builds a fresh
                // command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }
        public ReOpenReportViewModel()
            : base("Reopen Report", "Reopen Report", null)
        {
            if (IsInDesignMode)
            {
                var s = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
                IsOriginalReport = true;
            }
        }
        public override async Task RefreshAsync(object parameter)
        {
            // Any other parameter type leaves the previously stored ids in place.
            var param = parameter as HazOcsParameter;
            if (param != null)
            {
                _reportId = param.ReportId;
                _parentId = param.ParentId;
                _vesselId = param.VesselId;
            }
            // Swaps in a new token shared by the report and user loads; GetVesselHeaderDetail is
            // not given one.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // The three loads run concurrently, and each brackets its own work with
            // AddIsBusy/RemoveIsBusy so the busy state clears only when all finish.
            await Task.WhenAll( this.GetReportDetails(token),this.GetCurrentUser(token),this.GetVesselHeaderDetail());
           
        }
        public override void RaiseCommandChanges()
        {
            if (SaveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
        }
        private async Task GetReportDetails(CancellationToken token)
        {
            AddIsBusy();
            ReopenReportRequest response = null;
            try
            {
                // A cancelled call is swallowed and leaves response null, which falls through to
                // an empty view model below.
                response = await VMService.DataService.VesselHazoccService.GetHazOccReportDetail(_reportId, token);
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }
            if (response != null)
                Incident = new ReopenReportRequestViewModel(response, NavigationContext);
            else
                Incident = new ReopenReportRequestViewModel(NavigationContext);
            // Lets edits inside Incident re-run CanSave through RaiseCommandChanges.
            Incident.PropertyChanged += Incident_PropertyChanged;
            // Compares the loaded status key against the Closed key from EnumsHelper.
            _isReportClosed = Incident.StatusId == DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<DataServices.Shared.Enumerations.Vessel.HazOccReportStatus>(DataServices.Shared.Enumerations.Vessel.HazOccReportStatus.Closed);
            RaisePropertyChanged(() => IsReportClosed);
            // A closed report gets no default choice; otherwise Open is preselected, which also
            // marks the view dirty.
            if(!_isReportClosed)
                IsOriginalReport = true;
        }
        private async Task GetCurrentUser(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                _user = await VMService.UserSessionData.GetCurrentUser();
            }
            catch (OperationCanceledException)
            { }
            finally { RemoveIsBusy(); }
        }
        private async Task GetVesselHeaderDetail()
        {
            // Reused across refreshes; only the vessel id changes before each RefreshDetail.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = _vesselId;
            AddIsBusy();
            try
            {
                // Only busy state is handled here; any exception surfaces through the Task.WhenAll
                // in RefreshAsync.
                await VesselHeaderDetail.RefreshDetail();
            }
            finally { RemoveIsBusy(); }
        }
        private bool CanSave()
        {
            // Save stays disabled until a report view model exists and reports unsaved changes.
            return Incident !=null && Incident.IsDirty;
        }
        private void Incident_PropertyChanged(object sender, PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }
        private void Save()
        {
            if (IsOriginalReport == true || IsReportAndOfficeReview == true)
            {
                // Nothing is sent when validation fails.
                if (Incident.Validate())
                {
                    Incident.ReopenedBy = _user != null ? _user.UserId : null;
                    if (IsOriginalReport == true)
                    {
                        Incident.StatusId = DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<DataServices.Shared.Enumerations.Vessel.HazOccReportStatus>(DataServices.Shared.Enumerations.Vessel.HazOccReportStatus.Open);
                    }
                    // The flags are exclusive, so only one of these two status assignments takes
                    // effect.
                    if (IsReportAndOfficeReview == true)
                    {
                        Incident.StatusId = DataServices.Shared.Enumerations.EnumsHelper.GetKeyValue<DataServices.Shared.Enumerations.Vessel.HazOccReportStatus>(DataServices.Shared.Enumerations.Vessel.HazOccReportStatus.OfficeReview);
                    }
                    // The returned task is not awaited, so Save returns while the request runs.
                    this.ReopenReport();
                }
            }
            else
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Error, "Reopen status can not bLank.");
            }
        }
        private async Task ReopenReport()
        {
            AddIsBusy();
            // Replaces the refresh token, so the request uses its own cancellation token.
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            EvraTo.DataServices.Shared.Contracts.UpdateResponse<bool> response = null;
            try
            {
                response = await VMService.DataService.VesselHazoccService.ReopenHazOccReport(Incident.Entity, token);
            }
            catch (OperationCanceledException) { }
            finally { RemoveIsBusy(); }
            // On failure or cancellation no message is shown and the view stays open.
            if (response != null && response.OperationSuccess)
            {
                this.VMService.DialogService.AlertOnUI(Common.Model.MessageType.Information, "Report Re-Opened successfully.");
                // Only recipients registered with the _parentId token receive this true value.
                Messenger.Default.Send(response.OperationSuccess, _parentId);
                CloseAfterSave();
            }
        }
        /// <summary>
        /// Child view models are cleaned up and dropped before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (Incident != null)
            {
                Incident.Cleanup();
                Incident = null;
            }
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            _saveCommand = null;
            base.Cleanup();
        }
    }
}
