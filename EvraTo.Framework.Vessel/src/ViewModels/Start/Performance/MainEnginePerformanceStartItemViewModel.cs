/*
 * Serves as the detail pane for both the main engine and generator performance screens, with a
 * constructor flag choosing which pair of tabs is built; each tab is added only if its security
 * key grants permission. Refresh accepts a dictionary holding "VesselId", a plain id string, a
 * ready header view model, or a side-list menu item. It loads the vessel header as needed, passes
 * the vessel detail to the tabs through base.Refresh, and then invokes the owner's callback.
 * Cleanup releases the header and position view models and drops the callback.
 */
#region [Using directives]

#endregion

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Module.ViewModel.Marine;
using EvraTo.Framework.Common.Module.ViewModel.VesselDashboard;
using Unity;
using EvraTo.Framework.Common.Module.ViewModel.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Performance
{
    public class MainEnginePerformanceStartItemViewModel : DetailViewModel<VesselPreviewViewModel>
    {
        #region [Variables]

        /// <summary>
        /// This callback comes from the owning list-detail view model and is invoked at the end of
        /// every Refresh. It is set to null in Cleanup.
        /// </summary>
        private Action _onVesselChanged;
        private string _vesselId;
        private bool _isMainEngineView;

        private VesselHeaderDetailViewModel _vesselHeaderDetail;
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get => this._vesselHeaderDetail;
            set { Set(() => VesselHeaderDetail, ref _vesselHeaderDetail, value); }
        }

        private VesselPostionViewModel _vesselNextPosition;
        public VesselPostionViewModel VesselNextPosition
        {
            get => this._vesselNextPosition;
            set { Set(() => VesselNextPosition, ref _vesselNextPosition, value); }
        }

        private string _headerTitle;

        public string HeaderTitle
        {
            get => this._headerTitle;
            set { Set(() => HeaderTitle, ref _headerTitle, value); }
        }

        #endregion

        #region [Constructor]

        public MainEnginePerformanceStartItemViewModel(INavigationContext navigationContext, Action onVesselChanged, bool isMainEngineView) : base(navigationContext)
        {
            _onVesselChanged = onVesselChanged;
            _isMainEngineView = isMainEngineView;
        }

        #endregion


        #region [Private Methods]

        protected override INavigationChildCollection InitialiseItems()
        {

            TabCollectionViewModel tabCollection = new TabCollectionViewModel(NavigationContext);


            // When the flag is true, the trial tab is preselected with IsSelected if permitted. If
            // trial permission is denied, no tab is preselected here. If both permissions are
            // denied, the collection is returned empty.
            if (_isMainEngineView)
            {
                HeaderTitle = "Main Engine Performance";

                if (VMService.ModuleService.GetSecurityKey("Vessel", "45AB6853-8A8C-4F9C-85C3-C6875A172A2A").Permission) //On Performance Trial Tab
                    tabCollection.Add(new PerformanceTrialViewModel(NavigationContext) { IsSelected = true });

                if (VMService.ModuleService.GetSecurityKey("Vessel", "44269257-907B-46AE-B1AC-D91D7EC67BD2").Permission) //On Performance Monthly Tab
                    tabCollection.Add(new MonthlyPerformanceViewModel(NavigationContext));
            }
            else
            {
                HeaderTitle = "Generator Performance";

                if (VMService.ModuleService.GetSecurityKey("Vessel", "56C53226-903D-4DFF-923D-17AE6C985E7B").Permission) //On Performance Trial Tab
                    tabCollection.Add(new MainGeneratorTrialViewModel(NavigationContext) { IsSelected = true });

                if (VMService.ModuleService.GetSecurityKey("Vessel", "78027E4F-DDA3-4BCE-B4E3-A937AA27F3B5").Permission) //On Performance Monthly Tab
                    tabCollection.Add(new MainGeneratorMonthlyPerformanceSubTabViewModel(NavigationContext));
            }

            return tabCollection;
        }

        public override async void Refresh(object parameter)
        {
            // The token is captured before any await and is used only for the position lookup.
            var cancelToken = GetCurrentCancellationToken();

            if (parameter is Dictionary<string, object> || parameter is string)
            {
                // The dictionary indexer throws if "VesselId" is missing, and a non-string value
                // becomes null. A null or whitespace id skips loading, so the previous header
                // stays in place.
                if (parameter is Dictionary<string, object>)
                {
                    Dictionary<string, object> parameterDictionary = parameter as Dictionary<string, object>;

                    this._vesselId = parameterDictionary["VesselId"] as string;
                }
                else
                {
                    this._vesselId = parameter as string;
                }
                if (!string.IsNullOrWhiteSpace(_vesselId))
                {
                    await GetVesselHeaderDetail(this._vesselId);
                }
            }
            else if (parameter is VesselHeaderDetailViewModel)
            {
                // A header passed in directly is adopted as it is, without reloading it.
                VesselHeaderDetail = parameter as VesselHeaderDetailViewModel;
            }
            else
            {

                // Only Vessel menu nodes are handled, and their Identifier is used as the vessel
                // id. A null item, an item with a null Entity, or a non-vessel node leaves all
                // state unchanged.
                var param = parameter as FilterItemTree<UserMenuItem>;
                if (param != null && param.Entity != null && param.Entity.UserMenuItemType == DataServices.Shared.Enumerations.Common.UserMenuItemType.Vessel)
                {
                    this._vesselId = param.Entity.Identifier;
                    await GetVesselHeaderDetail(_vesselId);
                    // The position lookup runs alongside the rest of Refresh, because its task is
                    // kept in ret rather than awaited.
                    var ret = RefreshHeaderDetails(VesselHeaderDetail, cancelToken);
                }

            }

            //Refresh the child 
            if (VesselHeaderDetail != null && VesselHeaderDetail.VesselDetail != null && VesselHeaderDetail.VesselDetail.Entity != null)
            {
                // Tabs are refreshed only once a header holds a loaded vessel entity. A skipped
                // load therefore re-sends the previously loaded vessel, if there is one.
                base.Refresh(VesselHeaderDetail.VesselDetail);
            }

            if (_onVesselChanged != null)
            {
                // This runs on every call, whichever branch was taken and even when nothing was
                // loaded.
                _onVesselChanged();
            }
        }

        private async Task RefreshHeaderDetails(VesselHeaderDetailViewModel parameter, CancellationToken token)
        {
            // AddIsBusy is balanced by RemoveIsBusy in the finally block, so the busy count drops
            // even if the position call throws.
            this.AddIsBusy();
            // The previous position is cleared before the request so it does not linger under a
            // new vessel. If the header lacks an entity Id, VesselNextPosition stays null.
            CleanupVesselNextPosition();

            try
            {
                if (parameter != null)
                {
                    if (parameter.VesselDetail != null && parameter.VesselDetail.Entity != null && !string.IsNullOrWhiteSpace(parameter.VesselDetail.Entity.Id))
                    {
                        var nextPosition = await VMService.DataService.VesselServiceCoreAPI.GetVesselCurrentPositions(new string[] { parameter.VesselDetail.Entity.Id }, token);
                        // The position with the latest DateOfArrival wins: given arrivals t1 < t2,
                        // the t2 entry is used. A null or empty result produces a placeholder
                        // built from the entity's Id and Name.
                        this.VesselNextPosition = nextPosition != null && nextPosition.Any() ? new VesselPostionViewModel(nextPosition.OrderByDescending(x => x.DateOfArrival).FirstOrDefault(), NavigationContext) : new VesselPostionViewModel(NavigationContext, parameter.VesselDetail.Entity.Id, parameter.VesselDetail.Entity.Name);
                    }
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Cancellation is swallowed above, leaving VesselNextPosition null, and the busy
                // count is still released here.
                this.RemoveIsBusy();
            }
        }

        private async Task GetVesselHeaderDetail(string vesselIMONumber)
        {
            // The header is created once and reused across vessels; later calls only change
            // VesselId before reloading.
            if (VesselHeaderDetail == null)
            {
                VesselHeaderDetail = new VesselHeaderDetailViewModel(NavigationContext, this.ID);
            }
            VesselHeaderDetail.VesselId = vesselIMONumber;

            // The busy count stays raised while RefreshDetail loads the header for the new id.
            this.AddIsBusy();

            await VesselHeaderDetail.RefreshDetail();

            this.RemoveIsBusy();
        }

        public override void Cleanup()
        {
            // Backing fields are cleared directly rather than through the property setters, so no
            // change notification is raised during teardown.
            if (_vesselHeaderDetail != null)
            {
                _vesselHeaderDetail.Cleanup();
                _vesselHeaderDetail = null;
            }

            CleanupVesselNextPosition();

            // Dropping the callback stops this object from calling back into its owner after
            // teardown.
            _onVesselChanged = null;

            base.Cleanup();
        }

        private void CleanupVesselNextPosition()
        {
            if (_vesselNextPosition != null)
            {
                _vesselNextPosition.Cleanup();
                _vesselNextPosition = null;
            }
        }

        #endregion
    }
}
