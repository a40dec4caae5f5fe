/*
 * Backs a crew picker for one vessel, where typed text drives a paged crew search. A choice,
 * whether made in the list or delivered as a selection message, reaches the caller's callback. A
 * single search request object is shared by the paged search, the VesselId setter and the full
 * lookup view, so its filters persist between calls. Cleanup drops that request.
 */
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

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.Data
{
    public class CrewLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<CrewSearchResultViewModel>>
    {
        /// <summary>
        /// Created in the constructor and reused by every search; it is mutated in place rather
        /// than rebuilt.
        /// </summary>
        private CrewSearchRequest _crewSearchRequest;

        private string _vesselId;
        public string VesselId
        {
            get
            {
                return _vesselId;
            }
            set
            {
                // Only a real change is pushed into the request, and only while the request
                // exists, so setting VesselId after Cleanup does not touch a null request.
                if (Set(() => VesselId, ref _vesselId, value))
                {
                    if (_crewSearchRequest != null)
                    {
                        _crewSearchRequest.VesselId = VesselId;
                    }
                }
            }
        }

        private Action<BaseScrollItem<CrewSearchResultViewModel>> _selectionAction;
        public CrewLookupControlViewModel(INavigationContext context, Action<BaseScrollItem<CrewSearchResultViewModel>> SelectionAction) : base(context, SelectionAction, false)
        {
            AllowLookup = true;
            _crewSearchRequest = new CrewSearchRequest();

            // Any SelectionMessage of this item type on the default messenger is routed to
            // SelectedItemChanged below.
            GalaSoft.MvvmLight.Messaging.Messenger.Default.Register<SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>>>(this, SelectedItemChanged);
            _selectionAction = SelectionAction;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>> GetItems(PagedRequest request, string searchText, CancellationToken token)
        {
            // The same text fills both last and first name, so a single search term can match
            // either field.
            _crewSearchRequest.LastName = searchText;
            _crewSearchRequest.FirstName = searchText;
            _crewSearchRequest.IsCrewLookup = true;
            _crewSearchRequest.IsCrewAdvancedLookup = false;
            _crewSearchRequest.VesselId = VesselId;
            _crewSearchRequest.IsFetchOnboard = true;
            _crewSearchRequest.IsFetchPlanning = true;
            PagedResponse<List<CrewSearchResult>> response = null;
            AddIsBusy();
            try
            {
                 // A cancelled call leaves response null and the exception is swallowed, so the
                 // caller gets an empty result instead of an exception.
                 response = await VMService.DataService.CrewingDataserviceAPI.SearchCrewByVesselPaged(new CorePagedRequest<CrewSearchRequest>(request, _crewSearchRequest), token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // Runs after a cancel or any other exception too, keeping busy calls paired.
                RemoveIsBusy();
            }
            // A response without a Result page also ends as EmptyResult.
            if (response != null && response.Result != null)
            {
                // Each result is wrapped in a view model that shares this lookup's navigation
                // context, and the paging figures are copied from the response unchanged.
                var itemList = response.Result.Select(x => new BaseScrollItem<CrewSearchResultViewModel>(new CrewSearchResultViewModel(x,NavigationContext))).ToList();
                return new ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>(itemList, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
            }

            return ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>.EmptyResult();
        }

        protected override void OnSelectedItemChanged()
        {
            // The selected crew is stamped with this lookup's vessel before the callback sees it;
            // a null selection skips the stamp but is still passed to the callback.
            if (SelectedItem != null)
            {
                SelectedItem.Entity.VesselId = VesselId;
            }
            _selectionAction.Invoke(SelectedItem);
            base.OnSelectedItemChanged();
        }

        protected override void Lookup()
        {
            if(CanLookup())
            {
                // Opens the on-board crew lookup view with the same request object, so filters set
                // here, including the vessel, carry over along with this control's ID.
                VMService.ModuleNavigationService.Common.NavigateOnBoardCrewLookupView(NavigationContext, _crewSearchRequest, this.ID, false);
            }
        }

        private void SelectedItemChanged(SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>> message)
        {
            if(message != null)
            {
                // A null message is ignored, while a message whose SelectedItem is null clears the
                // selection.
                SelectedItem = message.SelectedItem;
            }
        }

        public override void Cleanup()
        {
            // Nulled before the base cleanup; because the VesselId setter checks for null, later
            // vessel changes do not touch the request.
            _crewSearchRequest = null;
            base.Cleanup();
        }


    }
}
