/*
 * Loads the corrective action details for one request and wraps each one in a view model inside an
 * entity collection. Refresh calls GetActionList, which fetches only when the request has a
 * non-blank SourceId and VesId. It then gives each row a new identifier, adds the view models,
 * records the count and signals completion. Cleanup drops the request and every callback before
 * the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.DefectManager
{
    public class MarineCorrectiveActionDetailCollection : BaseEntityCollection<MarineCorrectiveActionDetailViewModel>
    {
        private Action _onLinksDataLoaded;
        private MarineCorrectiveActionDetailRequest _request;

        public Action OnRaiseCommandChange;

        public Action OnRefreshComplete;

        private int _actionListCount;
        public int ActionListCount
        {
            get { return _actionListCount; }
            set { Set(() => ActionListCount, ref _actionListCount, value); }
        }

        /// <summary>
        /// The actions the request names, for an owner that does not follow their links.
        /// </summary>
        public MarineCorrectiveActionDetailCollection(INavigationContext context,
            MarineCorrectiveActionDetailRequest request) : this(context, request, null)
        {
        }

        /// <summary>
        /// A null onLinksDataLoaded makes GetActionList build each view model without a links
        /// callback.
        /// </summary>
        public MarineCorrectiveActionDetailCollection(INavigationContext context,
            MarineCorrectiveActionDetailRequest request, Action onLinksDataLoaded) : base(context)

        {

            this._request = request;
            this._onLinksDataLoaded = onLinksDataLoaded;

        }



        /// <summary>
        /// Uses the design context so that the parameterless form can be built at design time.
        /// </summary>
        public MarineCorrectiveActionDetailCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {

            if (IsInDesignMode)
            {
                //For design time data
            }
        }

        protected override async Task Refresh(System.Threading.CancellationToken token)
        {
            await GetActionList(token);
        }

        protected override void RaiseCommandChanges()
        {
            // The owner's callback runs before the base raises its own command changes.
            OnRaiseCommandChange?.Invoke();
            base.RaiseCommandChanges();
        }

        public async Task GetActionList(System.Threading.CancellationToken token = default)
        {
            AddIsBusy();
            List<MarineCorrectiveActionDetail> responseList = null;

            // A cancelled fetch leaves responseList null, so it ends like an empty result. Any
            // other exception propagates after the finally block.
            try
            {
                // If the request is null or either id is blank, no call is made, the count becomes
                // 0 and OnRefreshComplete still fires.
                if (_request != null && !string.IsNullOrWhiteSpace(_request.SourceId) && !string.IsNullOrWhiteSpace(_request.VesId))
                {
                    responseList = await VMService.DataService.SSMarineAPI.GetMarineCorrectiveActionDetail(_request, token);
                }


            }
            catch (OperationCanceledException)
            {
                // eat it
            }
            finally
            {
                // Runs on success, cancellation or failure, so each AddIsBusy is matched by a
                // RemoveIsBusy.
                RemoveIsBusy();
            }

            if (responseList != null && responseList.Any())
            {
                // Each load assigns fresh identifiers, so the same record gets a different
                // RowIdentifier on every fetch.
                responseList.ForEach(x => x.RowIdentifier = Guid.NewGuid());

                if (_onLinksDataLoaded != null)
                {
                    AddRange(responseList.Select(x => new MarineCorrectiveActionDetailViewModel(x, NavigationContext, _onLinksDataLoaded)));
                }
                else
                {
                    AddRange(responseList.Select(x => new MarineCorrectiveActionDetailViewModel(x, NavigationContext)));
                }
                // Three returned rows give a count of 3.
                _actionListCount = responseList.Count();
            }
            else
            {
                _actionListCount = 0;
            }
            OnRefreshComplete?.Invoke();
        }

        public override void Cleanup()
        {
            if (_request != null)
            {
                _request = null;
            }
            // Cleared so the collection no longer calls back into its owner after cleanup.
            _onLinksDataLoaded = null;
            OnRaiseCommandChange = null;
            OnRefreshComplete = null;

            base.Cleanup();
        }
    }
}
