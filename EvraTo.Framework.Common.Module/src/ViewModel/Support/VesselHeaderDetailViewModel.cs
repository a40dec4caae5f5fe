/*
 * Loads and holds the header data shown for one vessel: its preview, an optional sentinel score
 * and, when daughter craft apply, its mother and daughter craft. The owner sets VesselId and the
 * Show flags, then awaits RefreshDetail, which runs the three loads one after another with the
 * busy indicator raised. Each load replaces its property with a fresh view model or null, and a
 * blank VesselId skips the service call. SelectedVesselChanged and CanNavigateCraft are handed to
 * the craft view model when it is built. Cleanup tears down all three children.
 */
#region Using Directives

using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using EvraTo.Framework.Common.Model.Dashboards.HSEQManager;
using EvraTo.Framework.Common.Model.Marine;
using EvraTo.Framework.Common.Model.Marine.DaughterCraft;
using EvraTo.Framework.Common.Model.Marine.VesselDashboard;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.ViewModel.DaughterCraft;
using EvraTo.Framework.Common.Module.ViewModel.SentinelDashboard;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using EvraTo.Framework.Common.ViewModel;
using VesselPreview = EvraTo.DataServices.Shared.Contracts.Vessel.VesselPreview;

#endregion

namespace EvraTo.Framework.Common.Module.ViewModel.Marine {
    public class VesselHeaderDetailViewModel : BaseViewModel {

        #region Fields
        private string _parentId;
        private string _vesselId;
        private VesselPreviewViewModel _vesselDetail;
        private VesselSentinelValueViewModel _vesselSentinelValue;
        private VesselHeaderCraftDetailsResponseViewModel _craftDetails;
        /// <summary>
        /// The sentinel score and ratings are shown by default, while craft details stay off until
        /// the owner turns them on.
        /// </summary>
        private bool _showVesselSentinelScore = true;
        private bool _showVesselRatings = true;
        private bool _showCraftDetails;
        private bool _canNavigateCraft = true;
        #endregion

        #region Properties

        /// <summary>
        /// Assign this before RefreshDetail. Its current delegate is passed to the craft view model
        /// when that model is built, so a later reassignment does not reach an existing
        /// CraftDetails.
        /// </summary>
        public Action<CraftHeaderDetailsResponseViewModel> SelectedVesselChanged;

        public string VesselId
        {
            get { return _vesselId; }
            set { Set(() => VesselId, ref _vesselId, value); }
        }

        public VesselPreviewViewModel VesselDetail
        {
            get { return _vesselDetail; }
            set { Set(() => VesselDetail, ref _vesselDetail, value); }
        }

        public VesselSentinelValueViewModel VesselSentinelValue
        {
            get { return _vesselSentinelValue; }
            set { Set(() => VesselSentinelValue, ref _vesselSentinelValue, value); }
        }

        public bool ShowVesselSentinelScore
        {
            get { return _showVesselSentinelScore; }
            set { Set(() => ShowVesselSentinelScore, ref _showVesselSentinelScore, value); }
        }

        public bool ShowVesselRatings
        {
            get { return _showVesselRatings; }
            set { Set(() => ShowVesselRatings, ref _showVesselRatings, value); }
        }

        public VesselHeaderCraftDetailsResponseViewModel CraftDetails
        {
            get { return _craftDetails; }
            set { Set(() => CraftDetails, ref _craftDetails, value); }
        }

        public bool ShowCraftDetails
        {
            get { return _showCraftDetails; }
            set { Set(() => ShowCraftDetails, ref _showCraftDetails, value); }
        }

        public bool CanNavigateCraft
        {
            get { return _canNavigateCraft; }
            set { Set(() => CanNavigateCraft, ref _canNavigateCraft, value); }
        }

        #endregion

        #region Constructors
        /// <summary>
        /// Runtime constructor; the caller sets VesselId and the Show flags afterwards, before
        /// refreshing.
        /// </summary>
        public VesselHeaderDetailViewModel(INavigationContext navigationContext, string parentId) : base(navigationContext)
        {
            _parentId = parentId;
        }

        /// <summary>
        /// Parameterless constructor for design surfaces. It uses a design navigation context and,
        /// only when IsInDesignMode is true, fills VesselDetail with a sample preview.
        /// </summary>
        public VesselHeaderDetailViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
                INavigationContext navcontext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();

                VesselDetail = new VesselPreviewViewModel(new VesselPreview()
                {
                    Id = "MASS00008349",
                    Name = "FOUR EMERALD",
                    Imo = "9416458",
                    Type = "Bulk Carrier"
                }, navcontext);
            }
        }

        #endregion

        #region Method

        /// <summary>
        /// The loads are awaited in sequence, header first, so a slow sentinel call delays the
        /// craft load.
        /// </summary>
        public async Task RefreshDetail()
        {
            // Paired with RemoveIsBusy in the finally block, so the busy state is released even if
            // one of the loads throws.
            AddIsBusy();

            try
            {
                // A default token can never be cancelled, so the header and sentinel loads always
                // run to completion; only the craft load uses a replaceable token.
                await GetVesselHeaderDetail(default(CancellationToken));

                if (ShowVesselSentinelScore)
                {
                    await GetVesselSentinelValue(default(CancellationToken));
                }

                // All three conditions must hold; missing GlobalSettings skips the craft load and
                // leaves CraftDetails as it was.
                if (ShowCraftDetails && VMService.ModuleService.GlobalSettings != null && VMService.ModuleService.GlobalSettings.IsDaughterCraftApplicable)
                {
                    await GetVesselHeaderCraftDetails();
                }
                
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        private async Task GetVesselHeaderDetail(CancellationToken cancelToken)
        {
            VesselPreview vesselDetail = null;

            try
            {
                // A null, empty or whitespace id skips the call, which leads to an empty preview
                // below.
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselDetail = await VMService.DataService.SSMarineAPI.GetVesselHeaderDetail(_vesselId, cancelToken);
                }
            }
            catch (OperationCanceledException) { }

            // A cancelled or empty result falls through to the else branch.
            if (vesselDetail != null)
            {
                VesselDetail = new VesselPreviewViewModel(vesselDetail, NavigationContext);
            }
            else
            {
                // An empty preview is assigned even when no data came back, so VesselDetail is
                // never null after a refresh.
                VesselDetail = new VesselPreviewViewModel(NavigationContext);
            }
        }

        private async Task GetVesselSentinelValue(CancellationToken cancellationToken)
        {
            // Security
            if (IsVesselView)
            {
                var allow = VMService.ModuleService.GetSecurityKey(null, "6BB5A332-F4D3-4106-9A13-1CB758FC3269").Permission;
                if (!allow)
                    return;
            }

            VesselSentinelValue vesselSentinelValue = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselSentinelValue = await VMService.DataService.SSSentinelAPI.GetVesselSentinelValueById(_vesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }

            if (vesselSentinelValue != null)
            {
                VesselSentinelValue = new VesselSentinelValueViewModel(vesselSentinelValue, NavigationContext);
            }
            else
            {
                // No value means null, which leaves no score to display.
                VesselSentinelValue = null;
            }
        }

        private async Task GetVesselHeaderCraftDetails()
        {
            // Releases the token kept from an earlier craft load before creating a new current one
            // for this request.
            ReleaseCurrentCancelationToken();
            
            var cancellationToken = CreateCurrentCancelationToken();
            
            VesselHeaderCraftDetailsResponse vesselCraftResponse = null;

            try
            {
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    vesselCraftResponse = await VMService.DataService.SSMarineDaughterCraftAPI.GetVesselHeaderCraftDetails(_vesselId, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }

            // && binds tighter than ||, so the condition reads: a response exists, and either a
            // mother vessel or at least one daughter. For example, no mother and an empty daughter
            // list set CraftDetails to null.
            if (vesselCraftResponse != null && (vesselCraftResponse.MotherVessel != null ||
                vesselCraftResponse.DaughterVessels != null && vesselCraftResponse.DaughterVessels.Any()))
            {
                // CanNavigateCraft is a bool passed by value, so changing it later does not affect
                // this instance.
                CraftDetails = new VesselHeaderCraftDetailsResponseViewModel(vesselCraftResponse, NavigationContext, SelectedVesselChanged, CanNavigateCraft);
            }
            else
            {
                CraftDetails = null;
            }
        }

        /// <summary>
        /// Tears down each child through its backing field, so no property change notifications are
        /// raised, and then drops the selection callback.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselDetail != null)
            {
                _vesselDetail.Cleanup();
                _vesselDetail = null;
            }

            if (_vesselSentinelValue != null)
            {
                _vesselSentinelValue.Cleanup();
                _vesselSentinelValue = null;
            }

            if (_craftDetails != null)
            {
                _craftDetails.Cleanup();
                _craftDetails = null;
            }

            SelectedVesselChanged = null;

            base.Cleanup();
        }
        #endregion
    }
}
