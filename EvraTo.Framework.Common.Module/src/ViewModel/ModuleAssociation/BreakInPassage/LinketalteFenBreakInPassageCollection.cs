/*
 * Holds the break-in-passage rows linked to one source record and reloads them from the vessel
 * service. The constructor keeps the request and its LinkedModuleRequest. Each load, whether from
 * Refresh or a direct call, cancels the previous load through _loadTokenSource, fetches rows,
 * replaces the list and raises OnRefreshComplete. Each row view model gets callbacks into this
 * collection, so an unlink can start a reload and a delete change re-raises OnRefreshComplete.
 * Cleanup cancels any running load and drops the callback and both requests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Contracts.Custom.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.BreakInPassage
{
    public class LinketalteFenBreakInPassageCollection : BaseEntityCollection<LinketalteFenBreakInPassageDetailViewModel>
    {
        /// <summary>
        /// A single listener, notified after each load that is not superseded and whenever a row
        /// reports a delete change; Cleanup sets it to null.
        /// </summary>
        public Action OnRefreshComplete;
        private LinkVoyageBreakInPassageParameter _request;
        private string _vesselId;
        private LinkedModuleDetailRequest _linkedModuleRequest;
        /// <summary>
        /// Owned by GetLinketalteFenBreakInPassages, which cancels the previous source and replaces
        /// it on each call; Cleanup cancels the current one.
        /// </summary>
        private System.Threading.CancellationTokenSource _loadTokenSource;

        public LinketalteFenBreakInPassageCollection(INavigationContext context, string vesselId, LinkVoyageBreakInPassageParameter request)
            : base(context)
        {
            this._vesselId = vesselId;
            this._request = request;

            // A null request leaves _linkedModuleRequest null, so later loads skip the service
            // call and end with an empty list.
            if (this._request != null)
            {
                this._linkedModuleRequest = this._request.LinkedModuleRequest;
            }
        }

        /// <summary>
        /// Designer constructor: it uses a design navigation context and leaves both requests null,
        /// so any load here gives an empty list.
        /// </summary>
        public LinketalteFenBreakInPassageCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (this.IsInDesignMode)
            {
                // Code runs in Blend --> create design time data.
            }
        }

        /// <summary>
        /// The token passed in is not used; cancellation comes from _loadTokenSource inside the
        /// load method.
        /// </summary>
        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            await this.GetLinketalteFenBreakInPassages();
        }

        public async Task GetLinketalteFenBreakInPassages()
        {
            this.AddIsBusy();
            ReleaseCurrentCancelationToken();
            // Each load cancels the previous one, so a pending load never appends stale results.
            if (this._loadTokenSource != null)
            {
                this._loadTokenSource.Cancel();
            }

            this._loadTokenSource = new System.Threading.CancellationTokenSource();
            System.Threading.CancellationToken token = this._loadTokenSource.Token;
            List<LinketalteFenBreakInPassageDetail> breakInPassageDetail = null;

            try
            {
                // With no linked request or a blank VesselId the service is not called,
                // breakInPassageDetail stays null and the list below is only cleared.
                if (this._linkedModuleRequest != null && !string.IsNullOrWhiteSpace(this._linkedModuleRequest.VesselId))
                {
                    breakInPassageDetail = await this.VMService.DataService.VesselServiceCoreAPI.GetLinketalteFenBreakInPassage(this._linkedModuleRequest, token);
                }
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                this.RemoveIsBusy();
            }

            // True when a newer call or Cleanup cancelled this source during the await; returning
            // leaves the list to the newer load.
            if (token.IsCancellationRequested)
            {
                return;
            }

            // Loaded rows replace what the list already holds.
            this.Clear();
            if (breakInPassageDetail != null && breakInPassageDetail.Any())
            {
                // Every row copies its display flags from the request and its association type
                // from the linked request, and wires its unmap callback to a reload and its delete
                // change to OnRefreshComplete.
                this.AddRange(breakInPassageDetail.Select(x => new LinketalteFenBreakInPassageDetailViewModel(x, this.NavigationContext)
                {
                    AssociationTypeId = this._linkedModuleRequest.AssociationTypeId,
                    IsFinalDelete = this._request.IsFinalDelete,
                    ShowUnlinkButton = this._request.ShowUnlinkButton,
                    ShowLinkTypeTag = this._request.ShowLinkTypeTag,
                    TagText = this._request.TagText,
                    OnVoyageBreakInPassageUnmapped = RefreshLinketalteFenBreakInPassages,
                    OnDeletedChanged = RaiseOnRefreshComplete
                }));
            }

            // Raised on every load that is not superseded, including an empty result, so listeners
            // always see the final count.
            this.RaiseOnRefreshComplete();
        }

        private void RaiseOnRefreshComplete()
        {
            if (this.OnRefreshComplete != null)
            {
                this.OnRefreshComplete();
            }
        }

        /// <summary>
        /// Reloads only when the row passes true; false leaves the list as it is.
        /// </summary>
        private void RefreshLinketalteFenBreakInPassages(bool refresh)
        {
            if (refresh)
            {
                this.Refresh();
            }
        }

        /// <summary>
        /// Cancelling first makes a load still awaiting the service return at its cancellation
        /// check instead of filling the list after the requests are cleared.
        /// </summary>
        public override void Cleanup()
        {
            if (this._loadTokenSource != null)
            {
                this._loadTokenSource.Cancel();
            }

            if (this.OnRefreshComplete != null)
            {
                this.OnRefreshComplete = null;
            }

            if (this._request != null)
            {
                this._request = null;
            }

            if (this._linkedModuleRequest != null)
            {
                this._linkedModuleRequest = null;
            }

            base.Cleanup();
        }
    }
}
