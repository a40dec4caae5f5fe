/*
 * Drives an inline crew picker: typed text runs a paged crew search scoped to a vessel, and the
 * lookup action opens the full crew lookup dialog with a copy of the current filter. The
 * constructor keeps the caller's CrewSearchRequest and registers for SelectionMessage on the
 * default Messenger. The dialog's choice arrives through that message and becomes SelectedItem.
 * OnSelectedItemChanged then stamps the vessel onto the row and passes it to the selection
 * callback. GetItems rewrites the shared request on every search, which is why GetSearchRequest
 * gives the dialog a separate copy with the names cleared. Cleanup unregisters the handler and
 * drops the request and callback.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class CrewLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<CrewSearchResultViewModel>>
    {

        #region Properties

        /// <summary>
        /// The caller's filter, held by reference. GetItems overwrites its name, rank-list and
        /// advanced-lookup fields on each search, so the caller's object carries those edits too.
        /// </summary>
        private CrewSearchRequest _crewSearchRequest;

        public CrewSearchRequest CrewSearchRequest
        {
            get { return _crewSearchRequest; }
            set { _crewSearchRequest = value; }
        }

        private string _vesselId;

        public string VesselId
        {
            // Prefers _vesselId and falls back to the request's VesselId. It yields null when both
            // are absent, including after Cleanup has nulled the request.
            get { return _vesselId ?? (_crewSearchRequest != null ? _crewSearchRequest.VesselId : null); }
        }

        private Action<BaseScrollItem<CrewSearchResultViewModel>> _selectionAction;

        #endregion

        #region Constructor 

        /// <summary>
        /// The callback goes to the base constructor and is also stored locally, because
        /// OnSelectedItemChanged invokes it itself. The registration ties this instance to the
        /// default Messenger until Cleanup unregisters it.
        /// </summary>
        public CrewLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<CrewSearchResultViewModel>> SelectionAction, CrewSearchRequest crewSearchRequest) : base(context, SelectionAction, false)
        {
            AllowLookup = true;
            _crewSearchRequest = crewSearchRequest;
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>>>(this, SelectedItemChanged);
           _selectionAction = SelectionAction;
        }

        #endregion


        #region Protected methods

        /// <summary>
        /// Typed text is written into both FirstName and LastName, so one term is matched against
        /// either name; for example, typing "smi" sends FirstName = LastName = "smi". The rank list
        /// and advanced flag are reset so that values carried by the request don't narrow the
        /// inline search.
        /// </summary>
        protected override async Task<ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            _crewSearchRequest.LastName = searchText;
            _crewSearchRequest.FirstName = searchText;
            _crewSearchRequest.IsCrewAdvancedLookup = false;
            _crewSearchRequest.RankIdList = null;
            // Without a vessel no service call is made and the empty result is returned.
            if (!string.IsNullOrWhiteSpace(_crewSearchRequest.VesselId))
            {
                EvraTo.DataServices.Shared.PagedResponse<List<CrewSearchResult>> response = null;
                // The busy counter is released in finally, so it drops back even when the call
                // throws or is cancelled.
                AddIsBusy();
                try
                {
                    // A cancelled call is swallowed below and leaves response null, so the method
                    // returns the empty result. Any other exception still propagates after
                    // RemoveIsBusy.
                    response = await VMService.DataService.CrewingDataserviceAPI.SearchCrewByVesselPaged(new CorePagedRequest<CrewSearchRequest>(request, _crewSearchRequest), token);
                }
                catch (OperationCanceledException)
                { }
                finally
                {
                    RemoveIsBusy();
                }
                if (response != null && response.Result != null)
                {
                    // Each result is wrapped in a CrewSearchResultViewModel and then a scroll
                    // item. The paging figures pass through unchanged from the response.
                    List<BaseScrollItem<CrewSearchResultViewModel>> baseScrollItemList = response.Result.Select(x => new BaseScrollItem<CrewSearchResultViewModel>(new CrewSearchResultViewModel(x, NavigationContext))).ToList();
                    return new ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>(baseScrollItemList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }
            }
            return ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>.EmptyResult();
        }

        protected override void  OnSelectedItemChanged()
        {
            // Writes the vessel onto the picked row before the callback sees it, so the receiver
            // gets the vessel the search was scoped to. The callback runs before
            // base.OnSelectedItemChanged, and it also runs when SelectedItem is null.
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                SelectedItem.Entity.VesselId = VesselId;
            }
            
            if (_selectionAction != null)
            {
                _selectionAction(this.SelectedItem);
            }

            base.OnSelectedItemChanged();
        }

        protected override void Lookup()
        {
            // Sends a copy rather than _crewSearchRequest itself, so the dialog's scalar edits
            // don't reach this control's request and its name fields start empty.
            if (CanLookup())
            {
                CrewSearchRequest searchRequest = GetSearchRequest();
                VMService.ModuleNavigationService.Common.NavigateCrewLookupView(NavigationContext, searchRequest);
            }
        }

        #endregion

        #region Private methods

        private void SelectedItemChanged(SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>> message)
        {
            // Receives the row chosen in the crew lookup dialog's OnSelected and assigns it as
            // this control's selection. A null message is ignored.
            if (message != null)
            {
                this.SelectedItem = message.SelectedItem;
            }
        }       

        #endregion

        #region Methods

        public CrewSearchRequest GetSearchRequest()
        {
            // Returns a fresh request even when _crewSearchRequest is null, for example after
            // Cleanup; every field then keeps its default.
            CrewSearchRequest crewSearchRequest = new CrewSearchRequest();
            if (_crewSearchRequest != null)
            {
                crewSearchRequest.TechnicalOfficeId = _crewSearchRequest.TechnicalOfficeId;
                // ClientPoolIds is copied into a new list, whereas RankIdList below is assigned by
                // reference and shared with the source request.
                crewSearchRequest.ClientPoolIds = _crewSearchRequest.ClientPoolIds != null ? _crewSearchRequest.ClientPoolIds.ToList() : null;
                crewSearchRequest.IsDateFilterRequired = _crewSearchRequest.IsDateFilterRequired;
                crewSearchRequest.IsFetchHistorical = _crewSearchRequest.IsFetchHistorical;
                crewSearchRequest.IsFetchPlanning = _crewSearchRequest.IsFetchPlanning;
                crewSearchRequest.IsFetchOnboard = _crewSearchRequest.IsFetchOnboard;
                crewSearchRequest.EndDate = _crewSearchRequest.EndDate;
                crewSearchRequest.StartDate = _crewSearchRequest.StartDate;
                crewSearchRequest.RankIdList = _crewSearchRequest.RankIdList;
                crewSearchRequest.IsCrewAdvancedLookup = _crewSearchRequest.IsCrewAdvancedLookup;
                crewSearchRequest.ServiceStatus = _crewSearchRequest.ServiceStatus;
                crewSearchRequest.IsCrewLookup = _crewSearchRequest.IsCrewLookup;
                crewSearchRequest.ThirdPartyAgentId = _crewSearchRequest.ThirdPartyAgentId;
                crewSearchRequest.DateOfBirth = _crewSearchRequest.DateOfBirth;
                crewSearchRequest.IsMatchRank = _crewSearchRequest.IsMatchRank;
                crewSearchRequest.VesselId = _crewSearchRequest.VesselId;
                crewSearchRequest.IsPreviouslyOnBoard = _crewSearchRequest.IsPreviouslyOnBoard;
                crewSearchRequest.IsInActive = _crewSearchRequest.IsInActive;
                crewSearchRequest.MobilisationCellIdList = _crewSearchRequest.MobilisationCellIdList;
                crewSearchRequest.StatusIds = _crewSearchRequest.StatusIds;
                crewSearchRequest.NationalityId = _crewSearchRequest.NationalityId;
                crewSearchRequest.MarineOperationsCrewingOfficeId = _crewSearchRequest.MarineOperationsCrewingOfficeId;
                crewSearchRequest.RankId = _crewSearchRequest.RankId;
                crewSearchRequest.PersonalCompanyNumber = _crewSearchRequest.PersonalCompanyNumber;
                // The names are cleared because GetItems has written the last typed text into both
                // name fields of the source request.
                crewSearchRequest.FirstName = null;
                crewSearchRequest.LastName = null;
                crewSearchRequest.IsCrewInWorkingList = _crewSearchRequest.IsCrewInWorkingList;
                crewSearchRequest.CrewSearchServiceStatus = _crewSearchRequest.CrewSearchServiceStatus;
            }

            return crewSearchRequest;
        }

        #endregion

        public override void Cleanup()
        {
            // Unregistering first stops deliveries into an instance whose request and callback are
            // about to be nulled.
            Messenger.Default.Unregister<SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>>>(this, SelectedItemChanged);
            
            _crewSearchRequest = null;

            if (_selectionAction != null)
            {
                _selectionAction = null;
            }

            base.Cleanup();
        }


        public Action<BaseScrollItem<CrewSearchResultViewModel>> SelectionAction
        {
            get { return _selectionAction; }
            set
            {
                _selectionAction = value;
                RaisePropertyChanged(() => SelectionAction);
            }
        }
    }
}
