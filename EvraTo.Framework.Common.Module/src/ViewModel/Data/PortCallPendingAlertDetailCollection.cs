/*
 * Keeps one vessel's pending port-call alerts as view models and reloads them on request. Refresh
 * fetches the alerts for the vessel id given at construction, adds them newest first, records
 * their count and then runs the completion callback. The constructor makes two messenger
 * registrations: a message sent under this collection's ID opens a port call, and a refresh
 * message from the port alert header reloads the list. Cleanup removes both registrations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

using EvraTo.Framework.Common.Model.Marine.Enumerations;
namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public partial class PortCallPendingAlertDetailCollection : BaseEntityCollection<PortCallPendingAlertDetailViewModel>
    {
        private Action _onRefreshComplete;
        private string _vesselId;
        private object _portCallParameters;
        /// <summary>
        /// Starts at 0 and is set only inside Refresh, before the completion callback runs, so the
        /// callback reads the new value through ActivitiesCount.
        /// </summary>
        private int _activitiesCount;

        public int ActivitiesCount => this._activitiesCount;

        public PortCallPendingAlertDetailCollection(
          INavigationContext navigationContext,
          string vesselId,
          Action onRefreshComplete)
          : base(navigationContext)
        {
            this._vesselId = vesselId;
            this._onRefreshComplete = onRefreshComplete;
            // Only messages sent with this collection's ID as token reach OpenPortCall; the
            // refresh registration below listens on a shared constant token instead.
            Messenger.Default.Register<object>(this, this.ID, new Action<object>(this.OpenPortCall));
            Messenger.Default.Register<bool>(this, Constant.RefeshPortAlertHeaderDetails, new Action<bool>(this.OnRefreshPendingAckVoyageActivities));
        }

        protected override async Task Refresh(CancellationToken token)
        {
            List<PortCallPendingAlertDetail> response = null;
            this.AddIsBusy();
            try
            {
                // A blank vessel id skips the call and leaves response null, so neither the list
                // nor the count changes.
                if (!string.IsNullOrWhiteSpace(this._vesselId))
                    response = await this.VMService.DataService.VesselServiceCoreAPI.GetPortCallPendingAlertDetails(this._vesselId, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                // Released in finally, so the busy marker is removed after cancellation or a
                // failed call too.
                this.RemoveIsBusy();
            }
            if (response != null && response.Any<PortCallPendingAlertDetail>())
            {
                // Entries with a null FromDate come last, because null ranks lowest for DateTime?
                // and the order is descending.
                this.AddRange(response.OrderByDescending<PortCallPendingAlertDetail, DateTime?>(x => x.FromDate).Select<PortCallPendingAlertDetail, PortCallPendingAlertDetailViewModel>(x => new PortCallPendingAlertDetailViewModel(x, this.NavigationContext, false)));
                // ActivitiesCount is updated whenever a response comes back, so only a cancelled
                // load keeps the previous count.
                this._activitiesCount = response.Count;
            }
            else if (response != null)
                this._activitiesCount = 0;
            // The callback runs after every load that returns or is cancelled, even an empty one;
            // any other exception propagates before reaching it.
            if (this._onRefreshComplete == null)
                return;
            this._onRefreshComplete();
        }

        /// <summary>
        /// Opens the port call whose parameters came with the message; other payloads are ignored.
        /// </summary>
        private void OpenPortCall(object parameter)
        {
            this._portCallParameters = parameter;
            var portCallParameter = parameter as EvraTo.Framework.Common.ModuleNavigation.VoyageReporting.VoyageListParameter;
            if (portCallParameter != null)
                this.VMService.ModuleNavigationService.VoyageReporting.CreatePortCall(this.NavigationContext, portCallParameter);
        }

        /// <summary>
        /// The port alert header asked for fresh details: the pending alerts are loaded again.
        /// </summary>
        private void OnRefreshPendingAckVoyageActivities(bool refresh)
        {
            // The bool payload is not read; any message under this token reloads the list.
            this.Refresh();
        }

        public override void Cleanup()
        {
            Messenger.Default.Unregister<object>(this, this.ID, new Action<object>(this.OpenPortCall));
            Messenger.Default.Unregister<bool>(this, Constant.RefeshPortAlertHeaderDetails, new Action<bool>(this.OnRefreshPendingAckVoyageActivities));
            base.Cleanup();
        }
    }
}
