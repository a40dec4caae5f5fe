/*
 * Backs a crew member lookup that searches paged crew details once at least three characters are
 * typed. Each request carries the active-only, client-restriction and TPA flags. A selection can
 * arrive through the base class, through a SelectionMessage on the default messenger, or through
 * SetContextVariableProperty building an item from a Lookup. Each change of selection is forwarded
 * to the selection action. Changing the active-only flag re-runs the last search if one was made.
 * Cleanup unregisters from the messenger and drops the action.
 */
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Messaging;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class CrewSeafarerLookupControlViewModel : BaseLookupViewModel<BaseScrollItem<CrewSearchResultViewModel>>
    {
        private System.Action<BaseScrollItem<CrewSearchResultViewModel>> _selectionAction;
        /// <summary>
        /// Holds the trimmed text of the last search that met the length check.
        /// UpdateParameterIncludeOnlyActiveCrew reads it to decide whether to refresh.
        /// </summary>
        private string _searchText;

        private bool _isUserTPA;
        private bool _canCheckClientCrewSearchRestrict; 
        public bool CanCheckClientCrewSearchRestrict { get => _canCheckClientCrewSearchRestrict; set => _canCheckClientCrewSearchRestrict = value; }
        /// <summary>
        /// Passed to the request as it stands, so null is sent as null. The constructor starts it
        /// at true.
        /// </summary>
        private bool? _includeOnlyActiveCrew;
        public bool? IncludeOnlyActiveCrew { get => _includeOnlyActiveCrew; set => _includeOnlyActiveCrew = value; }

        public CrewSeafarerLookupControlViewModel(INavigationContext context, System.Action<BaseScrollItem<CrewSearchResultViewModel>> SelectionAction, bool isSearchForUserTPA= false) : base(context, SelectionAction)
        {
            AllowLookup = false;
            IncludeOnlyActiveCrew = true;
            // Any SelectionMessage of this item type sent on the default messenger, from any
            // sender, sets SelectedItem here until Cleanup unregisters.
            Messenger.Default.Register<SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>>>(this, SelectedItemChanged);
            _selectionAction = SelectionAction;
            _isUserTPA = isSearchForUserTPA;
        }

        protected override async Task<ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>> GetItems(PagedRequest request, string searchText, System.Threading.CancellationToken token)
        {
            // Text shorter than three characters, for example "ab", skips the service and returns
            // an empty result. The length is checked before trimming, so "ab " passes and the
            // search is sent as "ab".
            if (!string.IsNullOrWhiteSpace(searchText) && searchText.Length>=3)
            {
                _searchText = searchText.Trim();
                PagedResponse<List<CrewSearchResult>> response = null;
                // AddIsBusy and RemoveIsBusy are paired through try/finally, so the busy state is
                // released even if the call throws or is cancelled.
                AddIsBusy();
                try
                {
                    response = await VMService.DataService.CrewingDataserviceAPI.GetCrewDetailsPaged(new CorePagedRequest<GetCrewDetailsPagedRequest>(request, new GetCrewDetailsPagedRequest
                    {
                        SearchText = _searchText,
                        IncludeOnlyActiveCrew = _includeOnlyActiveCrew,
                        CanCheckClientCrewSearchRestrict = CanCheckClientCrewSearchRestrict,
                        IsUserTpa = _isUserTPA
                    }), token);
                }
                catch (System.OperationCanceledException)
                {
                    // Swallow - Search refresh was cancelled
                }
                finally
                {
                    RemoveIsBusy();
                }

                // After a cancellation, response is still null, so execution falls through to the
                // empty result.
                if (response != null && response.Result!=null)
                {
                    // Each result gets its own view model bound to the navigation context. The
                    // paging values are copied from the response unchanged.
                    var viewModels = response.Result.Select(x => new BaseScrollItem<CrewSearchResultViewModel>(new CrewSearchResultViewModel(x, NavigationContext))).ToList();
                    return new ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>(viewModels, response.TotalPages, response.TotalRecords, response.PageSize, response.PageNumber);
                }                
            }
            return ScrollResult<List<BaseScrollItem<CrewSearchResultViewModel>>>.EmptyResult();
        }

        /// <summary>
        /// The selection action runs before the base handling and receives whatever SelectedItem
        /// currently holds.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            if (_selectionAction != null)
            {
                _selectionAction(SelectedItem);
            }
            base.OnSelectedItemChanged();
        }

        public override void SetContextVariableProperty(object parameter)
        {
            // Only a Lookup parameter is handled; null or any other type leaves the selection
            // unchanged. Identifier becomes the crew id, Description the first name and
            // LongDescription the last name.
            if(parameter!=null && parameter is EvraTo.DataServices.Shared.Contracts.Common.Lookup)
            {
                CrewSearchResult crewSearchResult = new CrewSearchResult { CrewId = ((EvraTo.DataServices.Shared.Contracts.Common.Lookup)parameter).Identifier, FirstName = ((EvraTo.DataServices.Shared.Contracts.Common.Lookup)parameter).Description, LastName = ((EvraTo.DataServices.Shared.Contracts.Common.Lookup)parameter).LongDescription };
                SelectedItem = new BaseScrollItem<CrewSearchResultViewModel>(new CrewSearchResultViewModel(crewSearchResult,NavigationContext, false),NavigationContext);
            }            
        }

        /// <summary>
        /// The refresh runs only if a qualifying search was already made; otherwise the new flag
        /// applies to the next search.
        /// </summary>
        public void UpdateParameterIncludeOnlyActiveCrew(bool includeOnlyActiveCrew)
        {
            IncludeOnlyActiveCrew = includeOnlyActiveCrew;
            if (!string.IsNullOrWhiteSpace(_searchText))
            {
                Refresh();
            }
        }

        private void SelectedItemChanged(SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>> message )
        {
            if (message != null)
            {
                SelectedItem = message.SelectedItem; 
            }
        }

        /// <summary>
        /// Unregistering comes first, so no message can set SelectedItem after the action is
        /// cleared. The base cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<SelectionMessage<BaseScrollItem<CrewSearchResultViewModel>>>(this, SelectedItemChanged);   
            if(_selectionAction != null)
            {
                _selectionAction = null;
            }
            base.Cleanup();
        }

        /// <summary>
        /// Setting this replaces the action given to the constructor and raises a change
        /// notification for bound views.
        /// </summary>
        public System.Action<BaseScrollItem<CrewSearchResultViewModel>> SelectionAction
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
