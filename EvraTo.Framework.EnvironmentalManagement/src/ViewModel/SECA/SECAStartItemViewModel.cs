/*
 * Acts as the detail pane of the RENTEVIA list/detail screen. It shows the chosen vessel's header
 * details and its next position above two tabs for details and logs. The vessel id comes either
 * from SelectedVessel, set by the parent screen, or from Refresh with a
 * RENTEVIADetailResponseViewModel. Both routes start GetVesselHeaderDetail, which loads the
 * position and the header in parallel. The navigation constructor sets the rights flags once, and
 * Cleanup disposes the child view models it created.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement.RENTEVIA;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    public class SECAStartItemViewModel : DetailViewModel<RENTEVIADetailResponseViewModel>
    {
        private string _vesselId;
        private RENTEVIADetailResponseViewModel _parameter;
        private RENTEVIADetailsTabViewModel _details;
        private RENTEVIALogsTabViewModel _logs;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        private VesselPostionViewModel _vesselNextPosition;
        private bool _hasEditRENTEVIAStepsRights;
        private bool _hasEditRights;
        private UserMenuItem _selectedVessel;        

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

        public bool HasEditRENTEVIAStepsRights
        {
            get { return _hasEditRENTEVIAStepsRights; }
            set { Set(() => HasEditRENTEVIAStepsRights, ref _hasEditRENTEVIAStepsRights, value); }
        }

        public bool HasEditRights
        {
            get { return _hasEditRights; }
            set { Set(() => HasEditRights, ref _hasEditRights, value); }
        }
        
        public UserMenuItem SelectedVessel
        {
            get { return _selectedVessel; }
            set
            {
                // Set returns false when the same item is assigned again, and a null item is
                // ignored, so only a real new selection reloads the vessel.
                if (Set(() => SelectedVessel, ref _selectedVessel, value) && value != null)
                {
                    _vesselId = value.Identifier;
                    // Not awaited. The property setter returns while both loads are still running.
                    GetVesselHeaderDetail();
                }
            }
        }

        public SECAStartItemViewModel() : base(NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                FillDummyData();
            }
        }

        public SECAStartItemViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
            // HasEditRights is set to true unconditionally here. The steps right comes from the
            // module's security key permission.
            HasEditRights = true;
            HasEditRENTEVIAStepsRights = VMService.ModuleService.GetSecurityKey("EnvironmentalManagement", "0E47CFB5-A8E6-47BF-A191-E76727C13CF4").Permission;
        }
        public override void Refresh(object parameter)
        {
            // A parameter of another type gives null. The vessel load is then skipped, but
            // Initialise and the base refresh still run.
            _parameter = parameter as RENTEVIADetailResponseViewModel;
            if (_parameter != null && !string.IsNullOrEmpty(_parameter.VesselId))
            {
                _vesselId = _parameter.VesselId;
                GetVesselHeaderDetail();
            }

            // Initialise runs before the base refresh, which receives the original parameter
            // unchanged.
            Initialise();
            base.Refresh(parameter);
        }

        protected override INavigationChildCollection InitialiseItems()
        {
            if (IsInDesignMode)
            {
                // Design mode shows only a details tab built without a navigation context.
                return new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]{ new RENTEVIADetailsTabViewModel() });
            }
            else
            {
                _details = new RENTEVIADetailsTabViewModel(NavigationContext);
                _logs = new RENTEVIALogsTabViewModel(NavigationContext);
                // New tab view models are created on each call, and the previous collection is
                // cleaned up before the new one replaces it.
                if (Items != null)
                {
                    Items.Cleanup();
                }
                TabCollectionViewModel tabCollection = new TabCollectionViewModel(NavigationContext, true, new TabItemViewModel[]{ _details, _logs });
                return tabCollection;
            }
        }

        private async Task GetVesselHeaderDetail()
        {
            var cancelToken = CreateCurrentCancelationToken();
            // Starts the position and header loads together and finishes when both have completed.
            // Only the position call receives the new cancellation token.
            await Task.WhenAll(GetVesselPosition(cancelToken), GetVesselHeaderDetail(_vesselId));
        }

        private async Task GetVesselPosition(CancellationToken cancelToken)
        {
            DataServices.Shared.Contracts.Vessel.VesselPosition nextPosition = null;
            // The old position is disposed first, so the property stays null if nothing is found
            // or the call is cancelled.
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
            try
            {
                // The earliest DateOfArrival wins. For arrivals on 3 May and 1 May, the 1 May
                // position is chosen, and an empty result gives null.
                nextPosition = (await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new[] { _vesselId }, cancelToken)).OrderBy(x => x.DateOfArrival).FirstOrDefault();
            }
            catch (OperationCanceledException)
            {
            }

            if (nextPosition != null)
            {
                VesselNextPosition = new VesselPostionViewModel(nextPosition, NavigationContext);
            }
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused. Later calls only change its
            // VesselId and refresh it.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail =  new VesselHeaderDetailViewModel(NavigationContext, ID);
            }
            VesselHeaderDetail.VesselId = vesselId;
            // The busy count wraps the header refresh so the view can show activity while it
            // loads.
            AddIsBusy();
            await VesselHeaderDetail.RefreshDetail();
            RemoveIsBusy();
        }

        private void FillDummyData()
        {
            // Design-time sample record with a dummy charter and the change-over section made
            // visible.
            RENTEVIADetailResponseViewModel rentevia = new RENTEVIADetailResponseViewModel(new RENTEVIADetailResponse { CharterName = "Dummy charter" }, NavigationContext);
            rentevia.IsChangeOverVisible = true;
            Refresh(new BaseScrollItem<RENTEVIADetailResponseViewModel>(rentevia));
        }

        /// <summary>
        /// Disposes the header and next-position view models and drops the stored parameter, so a
        /// later Refresh or selection builds them again.
        /// </summary>
        public override void Cleanup()
        {
            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }

            _parameter = null;

            CleanupVesselNextPosition();
        }
        /// <summary>
        /// Cleans up the current position view model and clears the property. It does nothing when
        /// there is none.
        /// </summary>
        private void CleanupVesselNextPosition()
        {
            if (VesselNextPosition != null)
            {
                VesselNextPosition.Cleanup();
                VesselNextPosition = null;
            }
        }
    }
}
