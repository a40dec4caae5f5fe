/*
 * Shows the detail pane for one SEEMP header. It builds a details tab and a logs tab. When the
 * view is refreshed with a parameter, or a new vessel is selected, it cancels the earlier fetch
 * and loads the vessel header and the vessel's next position side by side. Both loads update the
 * shared busy state, and once both finish the voyage-details command re-checks whether it can run.
 * The commands copy fields from NavParameter into a new navigation parameter, and Cleanup releases
 * the child view models.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Resource.Resources;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP
{
    public class SEEMPStartItemViewModel : DetailViewModel<SeempHeaderResponseViewModel>
    {
        #region Fields
        private SeempDetailsTabViewModel _details;
        private SeempLogsTabViewModel _logs;
        private UserMenuItem _selectedVessel;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselPostionViewModel _vesselNextPosition;
        #endregion Fields

        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Set returns true only when the value actually changed, so picking the same
                // vessel again fetches nothing, and a null selection never fetches.
                if (Set(() => SelectedVessel, ref _selectedVessel, value))
                {
                    if (value != null)
                    {
                        // Cancelling the previous token first lets a position request that is
                        // still running stop before the new one starts.
                        ReleaseCurrentCancelationToken();
                        var cancellationToken = CreateCurrentCancelationToken();
                        // The fetch reads NavParameter, not the selected menu item, and it runs
                        // without being awaited.
                        var _ = FetchDetailAsync(NavParameter, cancellationToken);
                    }
                }
            }
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get { return _vesselHeaderDetail; }
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        public VesselPostionViewModel VesselNextPosition
        {
            get { return _vesselNextPosition; }
            set { Set(() => VesselNextPosition, ref _vesselNextPosition, value); }
        }

        #region Commands

        private RelayCommand _navigateToVoyageDetailsCommand;

        public RelayCommand NavigateToVoyageDetailsCommand
        {
            get
            {
                // The command is built once, on first access. Its can-execute check reads
                // NavParameter, so RaiseCommandChanges must run after NavParameter changes for the
                // UI to query it again.
                return _navigateToVoyageDetailsCommand ?? (_navigateToVoyageDetailsCommand = new RelayCommand(() =>
                    NavigateToVoyageDetails(), () => CanNavigateToVoyageDetails()));
            }
        }

        private RelayCommand _viewDetailsCommand;

        public RelayCommand ViewDetailsCommand
        {
            get
            {
                return _viewDetailsCommand ?? (_viewDetailsCommand = new RelayCommand(() => ViewDetails()));
            }
        }

        #endregion


        #region Constructor

        /// <summary>
        /// This parameterless constructor uses a design-time navigation context, so the designer
        /// can create the view model.
        /// </summary>
        public SEEMPStartItemViewModel()
            : base(Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        public SEEMPStartItemViewModel(INavigationContext context) : base(context)
        {

        }
        #endregion Constructor


        /// <summary>
        /// The fetch starts only after the base refresh, and only when NavParameter is set. Each
        /// refresh cancels the token of the fetch before it.
        /// </summary>
        public override void Refresh(object parameter)
        {
            base.Refresh(parameter);

            if (NavParameter != null)
            {
                ReleaseCurrentCancelationToken();
                var cancellationToken = CreateCurrentCancelationToken();

                var _ = FetchDetailAsync(NavParameter, cancellationToken);
            }
        }

        #region Protected Methods
        /// <summary>
        /// The tab collection takes the details tab before the logs tab. The fields keep references
        /// to both tabs.
        /// </summary>
        protected override Common.Module.Patterns.INavigationChildCollection InitialiseItems()
        {
            _details = new SeempDetailsTabViewModel(this.NavigationContext);
            _logs = new SeempLogsTabViewModel(this.NavigationContext);

            var items = new TabCollectionViewModel(NavigationContext, true, _details, _logs);

            return items;
        }
        #endregion

        #region Methods
        private void RaiseCommandChanges()
        {
            _navigateToVoyageDetailsCommand?.RaiseCanExecuteChanged();
        }

        private void ViewDetails()
        {
            // With no NavParameter, this does nothing.
            if (base.NavParameter != null)
            {
                EvraTo.Framework.Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter params_ = new Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter();
                params_.SphId = NavParameter.SphId;
                params_.Status = NavParameter.SeempStatus;
                // CanEditView is false, so the reopen/reject view is given a non-editable
                // parameter.
                params_.CanEditView = false;
                this.VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToReopenRejectSEEMPNavigationView(this.NavigationContext, params_);
            }
        }

        private async Task FetchDetailAsync(SeempHeaderResponseViewModel parameter, CancellationToken token)
        {
            // Both loads run at the same time. WhenAll waits for both before the command state is
            // raised. Only the position load receives the token.
            await Task.WhenAll(GetVesselHeaderDetail(parameter.VesId),
                SetVesselPositionAsync(parameter.VesId, token));

            RaiseCommandChanges();
        }

        private async Task SetVesselPositionAsync(string vesId, CancellationToken token)
        {
            VesselPosition nextPosition = null;
            
            // Clear existing vessel next position
            if (VesselNextPosition != null)
            {
                this.VesselNextPosition.Cleanup();
                this.VesselNextPosition = null;
            }

            base.AddIsBusy();
            try
            {
                var latestDataItems = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { vesId }, token);
                // Picks the earliest DateOfArrival. For example, with arrivals in 2 days and in 5
                // days, the 2-day position is chosen.
                nextPosition = latestDataItems.OrderBy(x => x.DateOfArrival).FirstOrDefault();
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                // The finally block balances AddIsBusy whether the request succeeds, fails or is
                // cancelled.
                base.RemoveIsBusy();
            }

            if (nextPosition != null)
            {
                VesselNextPosition = new VesselPostionViewModel(nextPosition, this.NavigationContext);
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and then reused across fetches. Only its
            // VesselId changes.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(this.NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private void NavigateVessel()
        {
            // This navigates only when the vessel id is not blank.
            if (NavParameter != null && !string.IsNullOrWhiteSpace(NavParameter.VesId))
            {
                VMService.ModuleNavigationService.Vessel.VesselNavigationListingItem(NavParameter.VesId);
            }
        }

        /// <summary>
        /// The voyage-details command is enabled exactly when a NavParameter is present.
        /// </summary>
        private bool CanNavigateToVoyageDetails()
        {
            return NavParameter != null;
        }

        private void NavigateToVoyageDetails()
        {
            // The SEEMP entity, header id and vessel id are copied into a fresh navigation
            // parameter.
            VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToVoyageDetails(this.NavigationContext,
                new Common.ModuleNavigation.EnvironmentalManagement.SeempNavParameter()
                {
                    SeempHeader = NavParameter.Entity,
                    SphId = NavParameter.SphId,
                    VesselId = NavParameter.VesId
                });
        }
        #endregion Methods

        /// <summary>
        /// Cleanup releases both child view models and clears the cached voyage command, so the
        /// next access to the command builds a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }
            if (VesselNextPosition != null)
            {
                this.VesselNextPosition.Cleanup();
                this.VesselNextPosition = null;
            }

            _navigateToVoyageDetailsCommand = null;
        }
    }
}
