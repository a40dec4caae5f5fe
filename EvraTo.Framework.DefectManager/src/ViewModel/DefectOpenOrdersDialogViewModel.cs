/*
 * Shows the defects with open orders for one vessel or fleet, loaded when Refresh receives a
 * DefectManagerStartParameter. Refresh stores the vessel name and starts GetDefectOpenOrders
 * without awaiting it, so the list fills in later. That method marks the view busy, releases the
 * current cancellation token and creates a new one, then fetches through the data service. When
 * results arrive, each one is wrapped in a view model inside a new collection. Cleanup releases
 * that collection before the base cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.DefectManager;
using EvraTo.Framework.Common.Model.Marine.DefectManager;
using EvraTo.Framework.Common.Module.ViewModel.DefectManager;
using EvraTo.Framework.Common.ModuleNavigation.DefectManager;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.DefectManager.ViewModel
{
    /// <summary>
    /// Dialog listing the defects with open orders of the vessel or fleet it was opened for.
    /// </summary>
    public class DefectOpenOrdersDialogViewModel : BaseNavigationViewModel
    {
        private SpecialisedObservableCollection<DefectOpenOrdersResponseViewModel> _defectList;
        private string _vesselName;

        public DefectOpenOrdersDialogViewModel() : base("Defects With Open Orders", "Defects With Open Orders", null)
        {
        }

        /// <summary>
        /// The defects with open orders.
        /// </summary>
        public SpecialisedObservableCollection<DefectOpenOrdersResponseViewModel> DefectList
        {
            get { return _defectList; }
            set { Set(() => DefectList, ref _defectList, value); }
        }

        /// <summary>
        /// The vessel or fleet the list is for.
        /// </summary>
        public string VesselName
        {
            get { return _vesselName; }
            set { Set(() => VesselName, ref _vesselName, value); }
        }

        /// <summary>
        /// Loads the list for the vessel, or for the fleet when no vessel is given.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            var startParameter = parameter as DefectManagerStartParameter;
            // Any other parameter type, or null, leaves the dialog unchanged.
            if (startParameter == null)
            {
                return;
            }

            VesselName = startParameter.VesselName;
            // Only vessel and fleet ids are sent, with no due or overdue flags; the task is not
            // awaited.
            Task task = GetDefectOpenOrders(new DefectOpenActionsRequest
            {
                VesselId = startParameter.VesselId,
                Identifier = startParameter.FleetId
            });
        }

        private async Task GetDefectOpenOrders(DefectOpenActionsRequest request)
        {
            // If the request is cancelled, this stays null and DefectList keeps its earlier
            // contents.
            List<DefectOpenOrdersResponse> response = null;
            AddIsBusy();
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            try
            {
                response = await VMService.DataService.SSDefectManagerAPI.GetDefectOpenOrders(request, token);
            }
            catch (OperationCanceledException)
            {
                // Request was cancelled. Not an exception.
            }
            finally
            {
                // Runs in finally so the busy count drops even when the call throws.
                RemoveIsBusy();
            }

            if (response != null)
            {
                // A new collection replaces the old one on each successful load rather than being
                // updated in place.
                DefectList = new SpecialisedObservableCollection<DefectOpenOrdersResponseViewModel>(NavigationContext, response.Select(x => new DefectOpenOrdersResponseViewModel(x, NavigationContext)));
            }
        }

        public override void Cleanup()
        {
            if (_defectList != null)
            {
                _defectList.Cleanup();
                // Cleared after Cleanup so a second call skips it.
                _defectList = null;
            }

            base.Cleanup();
        }
    }
}
