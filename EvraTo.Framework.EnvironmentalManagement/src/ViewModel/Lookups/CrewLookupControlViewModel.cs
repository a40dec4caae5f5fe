/*
 * Backs an inline crew lookup: GetItems runs a paged crew search for the search text and wraps
 * each result for a scrolling list, and a chosen item is stamped with the current VesselId and
 * passed to the selection callback given at construction. One CrewSearchRequest is kept and reused
 * across searches. VesselId and ClearAll edit it in place, and Lookup hands it to the full crew
 * lookup view. A choice made there comes back as a SelectionMessage, which is accepted only when
 * its ContextId equals this control's ID. Cleanup unregisters from the messenger and drops the
 * request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Model.Common;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;
using EvraTo.DataServices.Shared.Contracts;


namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Lookups
{
    public class CrewLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<CrewSearchResultViewModel>>
    {
        #region Variables
        /// <summary>
        /// The single request reused by every search; it is null only after Cleanup, which is why
        /// VesselId and ClearAll check it.
        /// </summary>
        private CrewSearchRequest _crewSearchRequest;
        private string _vesselId;
        private Action<BaseScrollItem<CrewSearchResultViewModel>> _selectionAction;
        #endregion

        #region Public Properties
        public string VesselId
        {
            get { return _vesselId; }
            set
            {
                // Set returns true only when the value changed, so the request is updated only on
                // a real change; GetItems copies VesselId onto it again before each search anyway.
                if (Set(() => VesselId, ref _vesselId, value))
                {
                    if (_crewSearchRequest != null)
                        _crewSearchRequest.VesselId = this.VesselId;
                }
            }
        }
        #endregion

        #region Constructors
        public CrewLookupControlViewModel(INavigationContext context,
                                              Action<BaseScrollItem<CrewSearchResultViewModel>> SelectionAction)
            : base(context, SelectionAction)
        {
            AllowLookup = true;
            _crewSearchRequest = new CrewSearchRequest();
            // Ties this instance to the default messenger until Cleanup unregisters it; selections
            // meant for other controls are filtered out by ID in SelectedItemChanged.
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>>>(this, SelectedItemChanged);
            _selectionAction = SelectionAction;
        }

        public CrewLookupControlViewModel(INavigationContext context,
                                             BaseScrollItem<CrewSearchResultViewModel> selectedItem,
                                             Action<BaseScrollItem<CrewSearchResultViewModel>> SelectionAction)
            : base(context, SelectionAction)
        {
            // Stores the preselected item in the backing field rather than assigning SelectedItem,
            // so the initial value is set without going through the property setter.
            _selectedItem = selectedItem;
            AllowLookup = true;
            _crewSearchRequest = new CrewSearchRequest();
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>>>(this, SelectedItemChanged);
            _selectionAction = SelectionAction;
        }

        #endregion

        #region Private Methods

        protected override async Task<ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>> GetItems(PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            // The one search text fills both name fields, so a typed string is sent as FirstName
            // and also as LastName; this quick search is flagged as non-advanced, unlike the
            // search in the full lookup view.
            _crewSearchRequest.LastName = searchText;
            _crewSearchRequest.FirstName = searchText;
            _crewSearchRequest.IsCrewLookup = true;
            _crewSearchRequest.IsCrewAdvancedLookup = false;
            _crewSearchRequest.VesselId = VesselId;
            PagedResponse<List<CrewSearchResult>> response = null;
            AddIsBusy();
            try
            {
                response = await VMService.DataService.CrewingDataserviceAPI.SearchCrewWithPlanningPaged(new Framework.Common.Model.Common.CorePagedRequest<CrewSearchRequest>(request, _crewSearchRequest), token);
            }
            catch (OperationCanceledException)
            {
                // catch silently
            }
            finally
            {
                // RemoveIsBusy runs in finally so the busy counter is released on success, on
                // cancellation and on any other exception.
                RemoveIsBusy();
            }
            // response stays null when the search was cancelled, so a cancelled page returns
            // EmptyResult instead of an error; other exceptions leave the method after
            // RemoveIsBusy.
            if (response != null && response.Result != null)
            {
                // Each CrewSearchResult is wrapped in a CrewSearchResultViewModel bound to this
                // NavigationContext and then in a scroll item; the paging figures are copied from
                // the response unchanged.
                var result = response.Result.Select(x => new BaseScrollItem<CrewSearchResultViewModel>(new CrewSearchResultViewModel(x, NavigationContext)))
                                              .ToList();
                return new ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>(result,
                                                                                         response.TotalPages,
                                                                                         response.TotalRecords,
                                                                                         response.PageSize,
                                                                                         response.PageNumber);
            }
            else
            {
                return ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>.EmptyResult();
            }
        }

        protected override void OnSelectedItemChanged()
        {
            // Writes the VesselId in force at selection time onto the chosen entity before the
            // callback sees it.
            if (SelectedItem != null && SelectedItem.Entity != null)
            {
                SelectedItem.Entity.VesselId = VesselId;
            }
            // The callback runs on every change, including when SelectedItem is null, and it runs
            // before the base handler.
            _selectionAction(SelectedItem);
            base.OnSelectedItemChanged();
        }

        protected override void Lookup()
        {
            if (CanLookup())
            {
                // Passes the same request object together with this control's ID, the value
                // SelectedItemChanged later compares with message.ContextId.
                VMService.ModuleNavigationService.EnvironmentalManagement.NavigateToCrewLookupView(NavigationContext, _crewSearchRequest, ID);
            }
        }

        protected override void ClearAll()
        {
            if (_crewSearchRequest != null)
            {
                // Only the name criteria are cleared; VesselId and the lookup flags stay on the
                // request.
                _crewSearchRequest.LastName = _crewSearchRequest.FirstName = null;
            }
            base.ClearAll();
        }

        private void SelectedItemChanged(SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>> message)
        {
            if (message != null)
            {
                // Every registered control receives each message, so the ContextId check keeps a
                // selection from landing in the wrong control.
                if (message.ContextId == ID)
                {
                    SelectedItem = message.SelectedItem;
                }
            }
        }
        #endregion

        #region Public Methods

        public override void Cleanup()
        {
            // Unregistering first means no later message reaches SelectedItemChanged once the
            // request has been released.
            Messenger.Default.Unregister<SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>>>(this, SelectedItemChanged);
            _crewSearchRequest = null;
            base.Cleanup();
        }

        #endregion
    }
}
