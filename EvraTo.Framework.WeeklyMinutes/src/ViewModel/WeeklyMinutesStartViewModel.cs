/*
 * Drives the weekly minutes start screen, a list/detail view of weekly minutes records for one
 * vessel with a vessel header, the next port position and the status of the selected week. In
 * vessel view the vessel id comes from the module service. Otherwise a vessel tree or lookup panel
 * picks the vessel, and its apply action pushes the id to the side list and reloads the header and
 * position. The selected week's status arrives through the messenger under the
 * "SelectedWeeklyMinutesDate" token, and its WmnId, together with the header's vessel detail Id,
 * feeds the audit log navigation. Header and position loads share one cancellation token, which is
 * replaced on each load. Cleanup unregisters the message and cleans up every child view model.
 */
namespace EvraTo.Framework.WeeklyMinutes.ViewModel
{
    using GalaSoft.MvvmLight.Command;
    using System.Linq;
    using System.Diagnostics.CodeAnalysis;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using System.Threading;
    using Common.Model.Icons;
    using Common.Module;
    using Common.Module.Patterns;
    using Common.Module.Patterns.ListDetailView;
    using Common.Services;
    using Common.ViewModel;
    using Common.Module.ViewModel.Vessel;
    using Common.Module.ViewModelBase;
    using Start.WeeklyMinutes;
    using GalaSoft.MvvmLight.Messaging;
    using EvraTo.Contracts.Custom.WeeklyMinutes;
    using Common.Module.ViewModel.Marine;
    using EvraTo.DataServices.Shared.Contracts.Vessel;

    public class WeeklyMinutesStartViewModel : ListDetailViewModel<WeeklyMinutesDetailsViewModel>
    {
        #region Defualt Constructor
        /// <summary>
        /// Constructor Default Weekly Minutes Start View Model.
        /// </summary>
        public WeeklyMinutesStartViewModel()
            : base(
                  "Weekly Minutes or Handover Notes",
                  "Weekly Minutes or Handover Notes",
                  new ResourceIcon("EngineLogBook"))
        {
            // Design mode fills the position and status with sample values so the designer has
            // something to render.
            if (IsInDesignMode)
            {
                HookContext(Common.Services.Default.NavigationContext.DesignContext());

                VesselNextPosition = new VesselPostionViewModel(new VesselPosition()
                {
                    VesId = "MUMB00008428",
                    VesName = "ATHENIAN PHOENIX",
                    CountryName = "Australia",
                    RemainingDaysforArrival = 14,
                    FromPort = "Port Walcott",
                    DateOfArrival = DateTime.Now,
                    Status = "ACT",
                },
                NavigationContext);

                WeeklyMinutesDateStatus = new WeeklyMinutesDetailsViewModel(new WeeklyMinutesDetails()
      {
          Status = DataServices.Shared.Enumerations.Vessel.WeeklyMinutesStatus.Completed,
          WeekDate = DateTime.Now
      }, NavigationContext);
            }

            // The vessel panel is built only once per instance. In vessel view the header and
            // position load at once; otherwise loading waits for the panel's apply action.
            if (VesselsTree == null)
            {
                VesselsTree = new WeeklyMinutesVesselsSideViewModel(NavigationContext);

                /*
                 * If user is on a specific vvessel view ie 
                 * >> arrive from '/{vesselid}/weekly-minutes
                 */
                if (this.IsVesselView && VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {

                    //1. VVessel header
                    //2. Next port

                    ReleaseCurrentCancelationToken();
                    // Only the position request receives the token.
                    var token = CreateCurrentCancelationToken();
                    _vesselId = VMService.ModuleService.VesselDetails.VesselId;

                    // The combined task is not awaited, so the constructor returns while both
                    // loads are still running.
                    Task.WhenAll(
                        this.GetVesselHeaderDetail(_vesselId),
                        this.GetVesselPosition(_vesselId, token));
                }
                else
                {
                    //Action after apply - select vessel
                    VesselsTree.ApplyFilterAction += () =>
                    {
                        // Tree selection takes precedence over the lookup, and a tree item counts
                        // only when it is a Vessel menu item that is still selected.
                        if (VesselsTree != null)
                        {
                            if (VesselsTree.Vessels != null
                                && VesselsTree.Vessels.SelectedItem != null
                                && VesselsTree.Vessels.SelectedItem.Entity != null
                                && VesselsTree.Vessels.SelectedItem.Entity.UserMenuItemType.Equals(DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel)
                                && VesselsTree.Vessels.SelectedItem.IsSelected)
                            {
                                // Closes the vessel panel once a valid vessel is chosen.
                                VesselsTree.IsVesselsOpen = false;

                                if (this.SideList != null)
                                {
                                    (this.SideList as WeeklyMinutesSideListViewModel).VesselId = VesselsTree.Vessels.SelectedItem.Entity.Identifier;
                                }
                            }
                            else if (VesselsTree.VesselLookup != null
                                        && VesselsTree.VesselLookup.SelectedItem != null
                                        && VesselsTree.VesselLookup.SelectedItem.Entity != null)
                            {
                                VesselsTree.IsVesselsOpen = false;
                                (this.SideList as WeeklyMinutesSideListViewModel).VesselId = VesselsTree.VesselLookup.SelectedItem.Entity.VesselId;
                            }

                            // Reloads the header and position for whatever id the side list now
                            // holds. If neither branch matched, that is the previous id; if that
                            // id is null, the position load does nothing.
                            if (this.SideList != null)
                            {
                                var t = GetWeeklyMinutesRecord((this.SideList as WeeklyMinutesSideListViewModel).VesselId);
                            }
                        }
                    };
                }

                // The panel is initialised and opened in both the vessel-view path and the picker
                // path.
                VesselsTree.Initialise();
                VesselsTree.IsVesselsOpen = true;
            }


            // The subscription is keyed by this instance and the token, and is removed in Cleanup.
            Messenger.Default.Register<WeeklyMinutesDetails>(this, "SelectedWeeklyMinutesDate", UpdateStatus);

        }
        #endregion

        /// <summary>
        /// Set only on the vessel-view path of the constructor.
        /// </summary>
        private string _vesselId;
        private WeeklyMinutesVesselsSideViewModel _vesselsTree;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private WeeklyMinutesDetailsViewModel _weeklyMinutesDateStatus;
        private VesselPostionViewModel _vesselNextPosition;
        public WeeklyMinutesVesselsSideViewModel VesselsTree
        {
            get { return _vesselsTree; }
            set { Set(() => VesselsTree, ref _vesselsTree, value); }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public WeeklyMinutesDetailsViewModel WeeklyMinutesDateStatus
        {
            get { return _weeklyMinutesDateStatus; }
            set { Set(() => WeeklyMinutesDateStatus, ref _weeklyMinutesDateStatus, value); }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set
            {
                // Set returns true only when the value actually changed, so the remaining-days
                // text is re-notified only on a real change.
                if (Set(() => VesselNextPosition, ref _vesselNextPosition, value))
                {
                    this.RaisePropertyChanged(() => this._remainingDaysStatus);
                }
            }
        }

        /// <summary>
        /// Examples: RemainingDaysforArrival 14 gives "14 Days to go", 1 gives "1 Day to go", and 0
        /// or any negative value gives "Arrived". With no position or no entity the result is an
        /// empty string.
        /// </summary>
        private string _remainingDaysStatus
        {
            get
            {
                if (VesselNextPosition != null && VesselNextPosition.Entity != null)
                {
                    return
                        VesselNextPosition.Entity.RemainingDaysforArrival <= 0
                        ? "Arrived"
                        : VesselNextPosition.Entity.RemainingDaysforArrival == 1
                            ? string.Format("{0} Day to go", VesselNextPosition.Entity.RemainingDaysforArrival)
                            : string.Format("{0} Days to go", VesselNextPosition.Entity.RemainingDaysforArrival);
                }
                else
                {
                    return "";
                }
            }
        }

        #region Commands
        private RelayCommand _navigateAuditLogsCommand;
        #endregion

        #region Command Getters
        public RelayCommand NavigateAuditLogsCommand
        {
            get
            {
                // Created lazily on first access and cached until Cleanup clears the field.
                return _navigateAuditLogsCommand ?? (_navigateAuditLogsCommand = new RelayCommand(NavigateToAuditLogs));
            }
        }

        /// <summary>
        /// Each call replaces the shared token, and only the position request uses it.
        /// </summary>
        private async Task GetWeeklyMinutesRecord(string vesselId)
        {

            ReleaseCurrentCancelationToken();
            var token = this.CreateCurrentCancelationToken();

            await Task.WhenAll(
                this.GetVesselHeaderDetail(vesselId),
                this.GetVesselPosition(vesselId, token));
        }
        #endregion

        #region Abstract Methods
        protected override void Refresh(object parameter)
        {
            // Hands UpdateTitle to the side list so the side list can push a title to this screen
            // and to the detail.
            if (this.SideList != null)
            {
                (this.SideList as WeeklyMinutesSideListViewModel).UpdateTitle = new Action<string>(UpdateTitle);
            }

            // Vessel view only sets the side list's VesselId and does not call the base refresh.
            if (this.IsVesselView)
            {

                if (VMService.ModuleService.VesselDetails != null && !string.IsNullOrWhiteSpace(VMService.ModuleService.VesselDetails.VesselId))
                {

                    if (this.SideList != null)
                    {
                        (this.SideList as WeeklyMinutesSideListViewModel).VesselId = VMService.ModuleService.VesselDetails.VesselId;
                    }
                }

            }
            else
            {
                // When the transformed parameter yields a record, the lookup selection is moved to
                // that record's VesId before the base refresh runs with it.
                WeeklyMinutesDetailsViewModel param = ViewModelLocator.ParameterTransform.Transform(parameter);

                //Initialise if is navigating from another module.
                if (VesselsTree != null && VesselsTree.VesselLookup != null && param != null)
                    VesselsTree.VesselLookup.UpdateSelectionFromId(param.VesId);

                base.Refresh(param);
            }
        }

        private void UpdateTitle(string title)
        {
            // Title and Description are kept identical, and the same text becomes the detail's
            // WeeklyMinutesLabel.
            this.Title = this.Description = title;

            if (this.Detail != null)
            {
                (this.Detail as WeeklyMinutesDetailViewModel).WeeklyMinutesLabel = this.Title;
            }
        }

        protected override INavigationChildCollection CreateSideList()
        {
            return new WeeklyMinutesSideListViewModel(NavigationContext);
        }

        protected override INavigationChild CreateDetail()
        {
            return new WeeklyMinutesDetailViewModel(NavigationContext);
        }
        #endregion

        private void UpdateStatus(WeeklyMinutesDetails weeklyMinutesDetails)
        {
            // Each message builds a new status view model, and its WmnId is what the audit log
            // command sends.
            WeeklyMinutesDateStatus = new WeeklyMinutesDetailsViewModel(weeklyMinutesDetails, NavigationContext);
        }


        #region Task Methods

        private async Task GetVesselHeaderDetail(string vesselId)
        {

            // The header view model is created once and reused; each load only sets its VesselId
            // before refreshing.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        #endregion

        #region Subroutine Methods

        private void NavigateToAuditLogs()
        {
            // Either argument is null when the header or the week status has not been loaded yet.
            VMService.ModuleNavigationService.WeeklyMinutes.NavigateAuditLogs(NavigationContext,
                VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null ? VesselHeaderDetail.VesselDetail.Id : null,
                WeeklyMinutesDateStatus != null ? WeeklyMinutesDateStatus.WmnId : null);
        }

        #endregion

        #region Vessel Pos

        private async Task GetVesselPosition(string vesselId, CancellationToken token)
        {
            // A blank id returns at once and leaves the current position as it is.
            if (!string.IsNullOrWhiteSpace(vesselId))
            {

                VesselPosition vesselNextPosition = null;

                List<VesselPosition> vesselPositionList = null;

                // The old position is cleaned up and cleared before the request, so no stale
                // position stays visible while it waits.
                if (VesselNextPosition != null)
                {
                    VesselNextPosition.Cleanup();
                    VesselNextPosition = null;
                }

                //Try and get vessel current position.
                AddIsBusy();
                try
                {
                    if (!string.IsNullOrWhiteSpace(vesselId))
                    {
                        vesselPositionList = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { vesselId }, token);
                    }
                }
                catch (OperationCanceledException)
                {
                }
                finally
                {
                    RemoveIsBusy();
                }
                // The position with the earliest DateOfArrival is taken as the next port. For
                // example, arrivals on the 3rd and the 10th give the 3rd.
                if (vesselPositionList != null && vesselPositionList.Any())
                    vesselNextPosition = vesselPositionList.OrderBy(x => x.DateOfArrival).FirstOrDefault();

                // With no position, including after a cancellation, a view model is built from the
                // vessel id and an empty string, so a non-blank id always leaves
                // VesselNextPosition set.
                VesselNextPosition = vesselNextPosition != null
                    ? new VesselPostionViewModel(vesselNextPosition, NavigationContext)
                    : new VesselPostionViewModel(NavigationContext, vesselId, string.Empty);
            }
        }

        #endregion

        #region Clean Up

        public override void Cleanup()
        {
            // Unregistering first stops status messages from arriving while the children are being
            // torn down.
            Messenger.Default.Unregister<WeeklyMinutesDetails>(this, "SelectedWeeklyMinutesDate", UpdateStatus);
            // The backing fields are cleared directly rather than through the setters, so no
            // property change is raised during cleanup.
            if (_vesselsTree != null)
            {
                _vesselsTree.Cleanup();

                _vesselsTree = null;
            }

            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();

                _vesselHeaderDetail = null;
            }

            if (_weeklyMinutesDateStatus != null)
            {
                _weeklyMinutesDateStatus.Cleanup();

                _weeklyMinutesDateStatus = null;

            }

            if (_vesselNextPosition != null)
            {
                _vesselNextPosition.Cleanup();

                _vesselNextPosition = null;
            }


            // Dropping the cached command means any later access to NavigateAuditLogsCommand
            // creates a new one.
            _navigateAuditLogsCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
