/*
 * Shows two job descriptions for a work order: the office text, built from the work order detail
 * passed in, and the vessel text, fetched from the vessel service by job id. Refresh loads both
 * and, when a schedule task id is present, also creates and refreshes supporting notes. The two
 * update commands navigate to an edit screen and pass this tab's ID, and a string message sent
 * with that ID as token reloads the vessel text. Cleanup unregisters that message handler and
 * cleans up the work order detail.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.WorkOrder
{
    public class DescriptionSubTabViewModel : TabItemViewModel
    {
        public string OfficeJobDescription
        {
            get { return _officeJobDescription; }
            set { Set(() => OfficeJobDescription, ref _officeJobDescription, value); }
        }

        public string VesselJobDescription
        {
            get { return _vesselJobDescription; }
            set
            {
                Set(() => VesselJobDescription, ref _vesselJobDescription, value);
            }
        }

        public SupportingNotesViewModel SupportingNotes
        {
            get { return _supportingNotes; }
            set { Set(() => SupportingNotes, ref _supportingNotes, value); }
        }

        public ReportWorkOrderViewModel WorkOrderDetail
        {
            get { return _workOrderDetail; }
            set
            {
                Set(() => WorkOrderDetail, ref _workOrderDetail, value);
            }
        }
        public bool IsPlannedWorkOrder
        {
            get { return _isPlannedWorkOrder; }
            set { Set(() => IsPlannedWorkOrder, ref _isPlannedWorkOrder, value); }
        }

        public RelayCommand UpdateOfficeDescriptionCommand
        {
            get
            {
                return _updateOfficeDescriptionCommand ?? (_updateOfficeDescriptionCommand = new RelayCommand(UpdateOfficeDescription));
            }
        }

        public RelayCommand UpdateVesselDescriptionCommand
        {
            get
            {
                return _updateVesselDescriptionCommand ?? (_updateVesselDescriptionCommand = new RelayCommand(UpdateVesselDescription));
            }
        }

        public DescriptionSubTabViewModel(INavigationContext navigtionContext, bool canChangeTabOnDirty, string scheduleTaskId, string jobId, ReportWorkOrderViewModel workOrderDetail)
                    : base(navigtionContext, "DESCRIPTION", canChangeTabOnDirty, false)
        {
            // The registration uses ID as its token, so only messages sent with this tab's ID
            // reach the handler; the same ID is handed to the edit screen in both update methods,
            // and Cleanup unregisters it so a disposed tab stops reloading.
            Messenger.Default.Register<string>(this, ID, GetUpdatedVesselJobDescription);
            _scheduleTaskId = scheduleTaskId;
            _jobId = jobId;
            WorkOrderDetail = workOrderDetail;
            // A non-blank schedule task id marks the order as planned; the same id becomes the
            // tab's Parameter.
            IsPlannedWorkOrder = !string.IsNullOrWhiteSpace(_scheduleTaskId);
            Parameter = _scheduleTaskId;
        }

        /// <summary>
        /// Parameterless constructor for the designer; sample notes and the planned flag are set
        /// only when IsInDesignMode is true.
        /// </summary>
        public DescriptionSubTabViewModel()
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), "GENERAL DETAILS", false)
        {
            if (IsInDesignMode)
            {
                SupportingNotes = new SupportingNotesViewModel();
                IsPlannedWorkOrder = true;
            }
        }

        /// <summary>
        /// Runs as async void, so callers cannot await it; the vessel fetch completes before the
        /// office text and supporting notes are set.
        /// </summary>
        public override async void Refresh(object parameter)
        {
            if (!string.IsNullOrWhiteSpace(_jobId))
            {
                await GetVesselJobDescription();
            }
            if (WorkOrderDetail != null)
            {
                // Example: guideline "Check oil" and description "Replace filter" give "Check
                // oil", a line break, then "Replace filter"; a null part is joined as empty,
                // leaving only the line break around the other part.
                OfficeJobDescription = WorkOrderDetail.JobGuidelineText +
                           System.Environment.NewLine + WorkOrderDetail.JobDescription;
            }
            if (!string.IsNullOrWhiteSpace(_scheduleTaskId))
            {
                // Each refresh builds a new notes view model for the schedule task and replaces
                // the previous one.
                SupportingNotes = new SupportingNotesViewModel(NavigationContext, _scheduleTaskId);
                SupportingNotes.Refresh();
            }
        }

        /// <summary>
        /// The final flag is true for the vessel description and false for the office one; both
        /// pass _jobId and the text currently shown.
        /// </summary>
        private void UpdateVesselDescription()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(
                NavigationContext, ID, _jobId, VesselJobDescription, true);
        }
        private void UpdateOfficeDescription()
        {
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateUpdateWorkOrderDescription(
                NavigationContext, ID, _jobId, OfficeJobDescription, false);
        }

        /// <summary>
        /// The message payload is not used; the reload always uses the stored _jobId, and the
        /// returned task is discarded.
        /// </summary>
        private void GetUpdatedVesselJobDescription(string jobId)
        {
            var _ = GetVesselJobDescription();
        }

        private async Task GetVesselJobDescription()
        {
            AddIsBusy();
            // The previous token is released before a new one is created, so each fetch runs with
            // its own token; a cancellation is swallowed and leaves the old text in place.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            try
            {
                if (!string.IsNullOrWhiteSpace(_jobId))
                {
                    VesselJobDescription = await VMService.DataService.VesselServiceCoreAPI.GetVesselJobDescription(_jobId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }
            finally
            {
                // Runs on success, cancellation or error, so every AddIsBusy is matched and the
                // busy state cannot stay on.
                RemoveIsBusy();
            }
        }
        /// <summary>
        /// The commands are set to null here; their getters recreate them lazily if they are read
        /// again.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<string>(this, ID, GetUpdatedVesselJobDescription);
            if (_workOrderDetail != null)
            {
                _workOrderDetail.Cleanup();
                _workOrderDetail = null;
            }
            if (_updateOfficeDescriptionCommand != null)
            {
                _updateOfficeDescriptionCommand = null;
            }
            if (_updateVesselDescriptionCommand != null)
            {
                _updateVesselDescriptionCommand = null;
            }
            base.Cleanup();
        }

        string _scheduleTaskId;
        string _jobId;
        string _officeJobDescription;
        string _vesselJobDescription;
        SupportingNotesViewModel _supportingNotes;
        ReportWorkOrderViewModel _workOrderDetail;
        bool _isPlannedWorkOrder;
        RelayCommand _updateOfficeDescriptionCommand;
        RelayCommand _updateVesselDescriptionCommand;
    }
}
