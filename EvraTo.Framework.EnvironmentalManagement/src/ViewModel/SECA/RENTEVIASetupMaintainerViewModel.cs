using GalaSoft.MvvmLight;
using System;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Helpers;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SECA
{
    /// <summary>
    /// View model for the vessel RENTEVIA setup screen: a header with vessel details plus a setup tab
    /// and an audit-log tab for the same vessel.
    /// </summary>
    public class RENTEVIASetupMaintainerViewModel : BaseNavigationViewModel
    {
        private TabCollectionViewModel _tabItemCollection;
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        private string vesselId;

        public RENTEVIASetupMaintainerViewModel() : base("RENTEVIA Setup", "RENTEVIA Setup", new ResourceIcon("SECAGeometry"))
        {
        }

        public TabCollectionViewModel TabItemCollection
        {
            get => _tabItemCollection;
            set => Set(() => TabItemCollection, ref _tabItemCollection, value);
        }

        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => _vesselHeaderDetail;
            set => Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value);
        }

        /// <summary>
        /// Runs as async void; a failed header load ends the refresh before the URL is set.
        /// </summary>
        protected override async void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // This local hides the vesselId field, which therefore stays unset.
                string vesselId = parameter.ToString();

                // The tabs are recreated on every refresh, but the previous collection is not
                // cleaned up before it is replaced.
                InitialiseTabs(vesselId);

                // cancels previous refresh calls
                ReleaseCurrentCancelationToken();
                // The token is not passed to the header load, so it does not cancel that request.
                var token = GetCurrentCancellationToken();

                // Awaited so that the URL is only set after the header has loaded.
                try
                {
                    await GetVesselHeaderDetail(vesselId);
                }
                catch (Exception)
                {
                    return;
                }

                SetURL(new PageSourceParameters
                {
                    PageTags = ContextDataHelper.GenerateSourceTags(parameter),
                    NavigationDetails = new PageSourceNavigationDetails
                    {
                        ModuleName = "EnvironmentalManagement",
                        ViewName = "RENTEVIASetupVesselMaintainerView",
                        Param = parameter
                    }
                });
            }
        }

        /// <summary>
        /// The setup tab is created first and selected, so it opens by default. The logs tab starts
        /// its own load from its constructor.
        /// </summary>
        private void InitialiseTabs(string VesselId)
        {
            TabItemCollection = new TabCollectionViewModel(NavigationContext,
                new RENTEVIASetupVesselMaintainerTabViewModel(NavigationContext, VesselId) { IsSelected = true },
                new RENTEVIASetupVesselMaintainerAuditLogsTabViewModel(NavigationContext, VesselId));
        }

        private async Task GetVesselHeaderDetail(string vesselId)
        {
            // The header view model is created once and reused by later refreshes, which only
            // change VesselId.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, ID);
            }

            VesselHeaderDetail.VesselId = vesselId;

            AddIsBusy();

            // RemoveIsBusy runs even if the load throws, so the busy count is always lowered.
            try
            {
                await VesselHeaderDetail.RefreshDetail();
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        #region [Cleanup]

        /// <summary>
        /// Performs cleanup of the ViewModel. This must be called when the ViewModel is no longer used, and must not be accessed afterwards.
        /// </summary>
        public override void Cleanup()
        {
            if (TabItemCollection != null)
            {
                TabItemCollection.Cleanup();
                TabItemCollection = null;
            }

            if (VesselHeaderDetail != null)
            {
                VesselHeaderDetail.Cleanup();
                VesselHeaderDetail = null;
            }
        }

        #endregion [Cleanup]
    }
}
