/*
 * Loads the port activities for one vessel and position into a list of detail view models, and
 * reports list events to its owner through two plain Action callbacks. SetParameters must be
 * called before Refresh, which fetches only when both ids are present, wires each item's
 * DeleteExecuted event, and then calls OnRefreshComplete. A successful delete from an item
 * broadcasts a PortPlanningMessenger and triggers another refresh. Cleanup drops the callbacks and
 * the item subscriptions.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.PortPlanning;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Messaging;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class PortActivityCollectionViewModel : BaseEntityCollection<PortPlanningActivityDetailViewModel>
    {
        /// <summary>
        /// Assigned by the owner and invoked after each Refresh, whether or not any activities were
        /// found.
        /// </summary>
        public Action OnRefreshComplete;
        public Action SelectedItemChanged;

        private PortPlanningActivityRequest _request;

        public PortActivityCollectionViewModel(INavigationContext context) : base(context)
        {
        }

        protected override void OnSelectedItemChanged()
        {
            RaiseSelectedItemChanged();

            base.OnSelectedItemChanged();
        }

        protected override async Task Refresh(CancellationToken token)
        {
            // AddIsBusy is paired with RemoveIsBusy in the finally block, so a failed or cancelled
            // fetch still clears the busy state.
            AddIsBusy();

            System.Collections.Generic.List<PortPlanningActivityDetail> activities = null;
            try
            {
                // Without a request, or with a blank VesselId or PosId, no service call is made,
                // activities stays null and nothing is added.
                if (_request != null && !string.IsNullOrWhiteSpace(_request.VesselId) && !string.IsNullOrWhiteSpace(_request.PosId))
                {
                    activities = await VMService.DataService.PortPlanningService.GetPortActivities(_request, token);
                }
            }
            catch (OperationCanceledException)
            {
                // operation was canceled, no operation is required
                // this this exception should not be logged
            }
            finally
            {
                RemoveIsBusy();
            }
            if (activities != null && activities.Any())
            {
                this.AddRange(activities.Select(activity => new PortPlanningActivityDetailViewModel(activity, NavigationContext)));               
            }

            if (Items != null && Items.Any())
            {
                // Every item in Items is subscribed here, not only the ones just added.
                Items.ToList().ForEach(item => item.DeleteExecuted += DeleteExecuted);
            }

            RaiseOnRefreshComplete();
        }

        private void RaiseSelectedItemChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged.Invoke();
            }
        }

        private void InsertAddButton()
        {
            var item = new PortPlanningActivityDetailViewModel(new PortPlanningActivityDetail()
            {
                VesselId = _request?.VesselId,
                PosId = _request?.PosId
            }, NavigationContext);

            item.IsAddButton = true;

            Add(item);


        }
        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete.Invoke();
            }
        }

        public void SetParameters(PortPlanningActivityRequest request)
        {
            _request = request;
        }

        public void EditTask()
        {
            if (SelectedItem != null)
            {
                // Without a selection nothing happens; otherwise navigation receives the
                // dictionary built by GetPortActivityParameters.
                VMService.ModuleNavigationService.PortPlanning.NavigateEditPortActivity(NavigationContext, GetPortActivityParameters());
            }
        }

        private System.Collections.Generic.Dictionary<string, object> GetPortActivityParameters()
        {
            // ParentId is this collection's own ID; the other three values come from the selected
            // item and are null when there is none.
            return new System.Collections.Generic.Dictionary<string, object>()
            {
                { "VesselId", SelectedItem?.VesselId },
                { "ParentId", ID },
                { "PosId", SelectedItem?.PosId },
                { "PpaId", SelectedItem?.PpaId },
            };
        }

        public async Task DeleteTaskAsync()
        {
            // The busy count is raised even with no selection, and the RemoveIsBusy below balances
            // it.
            AddIsBusy();
            if (SelectedItem != null)
            {
                // Removed first so an item already subscribed during Refresh holds a single
                // subscription; the handler unsubscribes one subscription per call.
                SelectedItem.DeleteExecuted -= DeleteExecuted;
                SelectedItem.DeleteExecuted += DeleteExecuted;
                await SelectedItem.Delete();
                
            }
            RemoveIsBusy();
        }

        private void DeleteExecuted(object sender, EventArgs<bool> e)
        {
            // Each call removes one subscription from the sending item, so that item stops
            // reporting deletes until it is subscribed again.
            if (sender != null && sender is PortPlanningActivityDetailViewModel)
            {
                ((PortPlanningActivityDetailViewModel)sender).DeleteExecuted -= DeleteExecuted;
            }

            // Only a true result broadcasts the change on the default Messenger with this
            // request's PosId and reloads the list; the Refresh call is not awaited.
            if (e != null && e.Data)
            {
                var msg = new PortPlanningMessenger()
                {
                    PosId = _request?.PosId,
                    IsPortPlanningActivity = true
                };

                Messenger.Default.Send(msg);
                Refresh();
            }
        }

        public override void Cleanup()
        {
            OnRefreshComplete = null;
            SelectedItemChanged = null;
            _request = null;

            // Items are unsubscribed before base.Cleanup so no item keeps a handler pointing back
            // to this collection.
            if (Items != null && Items.Any())
            {
                Items.ToList().ForEach(item => item.DeleteExecuted -= DeleteExecuted);
            }

            base.Cleanup();
        }
    }
}
