/*
 * Loads the pending purchase orders for one vessel inventory item and shows them as view models.
 * RefreshAsync expects a dictionary carrying VesselId, VesselInventoryId and ComponentId. It
 * queries the purchasing data service by inventory id under a fresh cancellation token, marking
 * the screen busy during the call. Each returned order is wrapped and stamped with the vessel and
 * component ids. The service is queried only while no list has been loaded yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    public class PendingOrdersViewModel : BaseNavigationViewModel
    {
        #region Private Fields

        private List<PendingOrderDetailResponseViewModel> _pendingOrderlist;

        #endregion

        #region Public Properties
        public List<PendingOrderDetailResponseViewModel> PendingOrderlist
        {
            get
            {
                return _pendingOrderlist;
            }
            set
            {
                Set(() => PendingOrderlist, ref _pendingOrderlist, value);
            }
        }
        #endregion

        #region Constructors
        public PendingOrdersViewModel() : base("Pending orders", "Pending orders", null)
        {
        }
        #endregion

        #region Methods

        public override async Task RefreshAsync(object parameter)
        {
            if (parameter != null)
            {
                // All three keys must be present, because the dictionary indexer throws on a
                // missing key.
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                var vesselId = Convert.ToString(param["VesselId"]);
                var VesselInventoryId = Convert.ToString(param["VesselInventoryId"]);
                var componentId = Convert.ToString(param["ComponentId"]);

                List<PendingOrderDetailResponse> data = null;
                // The current token is released before a new one is created, so each refresh runs
                // its request under its own token.
                ReleaseCurrentCancelationToken();
                var token = CreateCurrentCancelationToken();
                var pendingOrderRequest = new PendingOrderDetailRequest { VivId = VesselInventoryId };
                // Once a list exists, later refreshes skip the call. Data stays null, and the
                // existing list is kept.
                if (PendingOrderlist == null)
                {
                    // The busy marker is balanced by RemoveIsBusy in the finally block, whether
                    // the call succeeds, throws or is cancelled.
                    AddIsBusy();
                    try
                    {
                        // A cancelled request is swallowed and leaves data null, so the list is
                        // not replaced.
                        data = await VMService.DataService.PurchasingDataserviceAPI.GetPendingOrdersByInventoryId(pendingOrderRequest, token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                }
                // An empty or missing result leaves PendingOrderlist as it was.
                if (data != null && data.Any())
                {
                    PendingOrderlist = new List<PendingOrderDetailResponseViewModel>(data.Select(x => new PendingOrderDetailResponseViewModel(x, NavigationContext)
                    {
                        VesselId = vesselId,
                        ComponentId = componentId
                    }));
                }

            }
        }

        #endregion

        #region CLEANUP
        /// <summary>
        /// Perform the Cleanup 
        /// </summary>
        public override void Cleanup()
        {
            // The list is cleared and dropped before the base cleanup runs.
            if (_pendingOrderlist != null)
            {
                _pendingOrderlist.Clear();
                _pendingOrderlist = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
