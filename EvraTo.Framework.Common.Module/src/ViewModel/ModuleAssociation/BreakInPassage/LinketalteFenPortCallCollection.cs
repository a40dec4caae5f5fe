/*
 * Loads the port calls or port-call breaks linked to a voyage record and holds them as row view
 * models. The constructor picks one of two requests from the parameter. Each Get method sends that
 * request to the voyage service only when it names a vessel, then clears the collection and fills
 * it with rows configured from the same parameter. Every load ends by raising OnRefreshComplete,
 * as does any row whose deleted state changes, and a row reporting an unlink triggers a new load.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Common;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Common.Model.Marine.VoyageReporting;
using EvraTo.Framework.Common.Module.ViewModel.Voyage;
using EvraTo.Framework.Common.Services.Default;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.ModuleAssociation.BreakInPassage
{
    public class LinketalteFenPortCallCollection : BaseEntityCollection<PortcallHeaderDetailResponseViewModel>
    {

        /// <summary>
        /// Set by the owning expander; when it is null, RaiseOnRefreshComplete simply skips the
        /// notification.
        /// </summary>
        public Action OnRefreshComplete;

        private ModuleNavigation.Common.LinkVoyageBreakInPassageParameter _request;
        private string _vesselId;
        /// <summary>
        /// Chosen once in the constructor and used by both Get methods; it stays null when no
        /// parameter is given, which makes every load come back empty.
        /// </summary>
        private LinkedModuleDetailRequest _linkedModuleRequest;
        #region Constructors

        public LinketalteFenPortCallCollection(INavigationContext context, string vesselId, ModuleNavigation.Common.LinkVoyageBreakInPassageParameter request,
            bool isForPortBrak =false)
              : base(context)
        {
            _vesselId = vesselId;
            _request = request;
            if (_request != null)
            {
                // isForPortBrak selects the port-break request; otherwise the port request is
                // used.
                _linkedModuleRequest = isForPortBrak ? _request.LinkedModulePortBreakRequest : _request.LinkedModulePortRequest;
            }
        }

        #region Design Constructors

        public LinketalteFenPortCallCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {

            }
        }

        #endregion Design Constructors

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Loads through GetLinkedPortCallHeaderDetails, which takes its own token from
        /// GetCurrentCancellationToken.
        /// </summary>
        protected override async Task Refresh(CancellationToken token)
        {
            await GetLinkedPortCallHeaderDetails();
        }

        public async Task GetLinkedPortCallHeaderDetails()
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();

            System.Collections.Generic.List<PortcallHeaderDetailResponse> portcallDetails = null;

            try
            {
                // A missing request or a blank vessel id skips the service call, leaving
                // portcallDetails null so the list is emptied below.
                if (_linkedModuleRequest != null && !string.IsNullOrWhiteSpace(_linkedModuleRequest.VesselId))
                {
                    portcallDetails = await VMService.DataService.VoyageCoreAPI.GetLinkedPortCallHeaderDetails(_linkedModuleRequest, token);
                }
            }
            catch (OperationCanceledException)// Throw in case of Parent User Control Changed
            {
            }
            finally
            {
                // Runs on success and cancellation alike; any other exception still drops the busy
                // count and then propagates before the collection is cleared.
                RemoveIsBusy();
            }

            // Loaded rows replace what the collection already holds.
            this.Clear();
            // An empty or cancelled result leaves the collection empty, and OnRefreshComplete
            // still fires so the header count drops to match.
            if (portcallDetails != null && portcallDetails.Any())
            {
                // Every row takes its flags and tag text from the same parameter, calls back here
                // when it is unlinked, and raises OnRefreshComplete when its deleted state
                // changes.
                this.AddRange(portcallDetails
                    .Select(x => new PortcallHeaderDetailResponseViewModel(x, NavigationContext)
                    {
                        IsFinalDelete = _request.IsFinalDelete,
                        ShowUnlinkButton = _request.ShowUnlinkButton,
                        ShowLinkTypeTag = _request.ShowLinkTypeTag,
                        TagText = _request.TagText,
                        OnUnmapped = RefreshLinketalteFenPortcall,
                        OnDeletedChanged = RaiseOnRefreshComplete,
                    }));
            }
            RaiseOnRefreshComplete();
        }
        /// <summary>
        /// Same flow as GetLinkedPortCallHeaderDetails, but it calls the port-call break service
        /// instead.
        /// </summary>
        public async Task GetLinkedPortCallBreakDetails()
        {
            AddIsBusy();
            var token = GetCurrentCancellationToken();

            System.Collections.Generic.List<PortcallHeaderDetailResponse> portcallDetails = null;

            try
            {
                if (_linkedModuleRequest != null && !string.IsNullOrWhiteSpace(_linkedModuleRequest.VesselId))
                {
                    portcallDetails = await VMService.DataService.VoyageCoreAPI.GetLinkedPortCallBreakDetails(_linkedModuleRequest, token);
                }
            }
            catch (OperationCanceledException)// Throw in case of Parent User Control Changed
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            this.Clear();
            if (portcallDetails != null && portcallDetails.Any())
            {
                this.AddRange(portcallDetails
                    .Select(x => new PortcallHeaderDetailResponseViewModel(x, NavigationContext)
                    {
                        IsFinalDelete = _request.IsFinalDelete,
                        ShowUnlinkButton = _request.ShowUnlinkButton,
                        ShowLinkTypeTag = _request.ShowLinkTypeTag,
                        TagText = _request.TagText,
                        OnUnmapped = RefreshLinketalteFenPortcall,
                        OnDeletedChanged = RaiseOnRefreshComplete
                    }));
            }
            RaiseOnRefreshComplete();
        }

        private void RaiseOnRefreshComplete()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete();
            }
        }

        /// <summary>
        /// Reloads only when the row reports true; a false result leaves the list as it is.
        /// </summary>
        private void RefreshLinketalteFenPortcall(bool refresh)
        {
            if (refresh == true)
            {
                this.Refresh();
            }
        }
        /// <summary>
        /// The callback is cleared first, so no later row change reaches the expander after
        /// teardown; base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            if (OnRefreshComplete != null)
            {
                OnRefreshComplete = null;
            }
            if (_request != null)
            {
                _request = null;
            }

            if (_linkedModuleRequest != null)
            {
                _linkedModuleRequest = null;
            }
            base.Cleanup();
        }
        #endregion Methods
    }
}
