/*
 * Lets the user search for system areas by name and pick one, handing the choice back through a
 * callback supplied on navigation. Refresh stores the callback from the navigation parameters, and
 * Initialise creates the empty result list. SearchCommand clears that list and starts an unawaited
 * async load from the purchasing data service. SelectCommand passes SelectedSystemArea to the
 * callback and closes the view. Changes to SearchText and SelectedSystemArea re-evaluate the
 * command guards, so the bound buttons enable and disable.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    using ViewModelBase;
    using ViewModel;
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using GalaSoft.MvvmLight.Command;
    using EvraTo.Framework.Common.Model.Purchasing;
    using Microsoft.Practices.Prism.ViewModel;
    using EvraTo.Framework.Common.ViewModel;
    using System.Threading.Tasks;
    using GetPTOMSystemAreaListForLookupRequest = EvraTo.Framework.Common.Model.Purchasing.GetPTOMSystemAreaListForLookupRequest;

    public class TOMSystemAreaLookupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Callback taken from the "Action" entry in Refresh. It stays null when Refresh gets no
        /// parameter, and then selecting only closes the view.
        /// </summary>
        private Action<LookupViewModel> _onSelectedCategoryChange;

        private string _searchText;
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Set returns true only when the value changed, so the command guards are
                // re-evaluated once per real edit; CanSearch depends on this text.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private SpecialisedObservableCollection<LookupViewModel> _systemAreaList;
        public SpecialisedObservableCollection<LookupViewModel> SystemAreaList
        {
            get
            {
                return _systemAreaList;
            }
            set
            {
                Set(() => SystemAreaList, ref _systemAreaList, value);
            }
        }

        private LookupViewModel _selectedSystemArea;
        public LookupViewModel SelectedSystemArea
        {
            get
            {
                return _selectedSystemArea;
            }
            set
            {
                // The selection feeds CanSelect, so only a real change refreshes SelectCommand's
                // enabled state.
                if (Set(() => SelectedSystemArea, ref _selectedSystemArea, value))
                {
                    if (SelectCommand != null)
                        SelectCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                // Created lazily on first read and cached; Cleanup drops the cached instance.
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        private void OnSelected()
        {
            LookupViewModel selected = SelectedSystemArea;

            if (selected != null && _onSelectedCategoryChange != null)
            {
                _onSelectedCategoryChange(selected);
            }

            // Command states are re-evaluated and the view is closed whether or not a callback was
            // invoked.
            RaiseCommandChanges();
            Close();
        }

        private bool CanSelect()
        {
            // Needs a non-empty result list and a selection, as after a search that returns two
            // areas and a click on one of them.
            return SystemAreaList != null && SystemAreaList.Any() && SelectedSystemArea != null;
        }

        private void Search()
        {
            // Old results are removed before the new request starts, not when it finishes.
            SystemAreaList.Clear();
            // The task is kept in a local and not awaited, so Search returns at once and the list
            // fills when the service call completes.
            var r = GetSearchResultAsync();
        }

        private bool CanSearch()
        {
            return !string.IsNullOrWhiteSpace(SearchText);
        }

        private async Task GetSearchResultAsync()
        {
            // The previous token is released and a new one is created before the call, and the new
            // token is passed to the service.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            AddIsBusy();
            // Starts as an empty list, so a cancelled call (its exception is swallowed) leaves it
            // empty and reaches the else branch below.
            List<EvraTo.DataServices.Shared.Contracts.Common.Lookup> items = new List<EvraTo.DataServices.Shared.Contracts.Common.Lookup>();
            try
            {
                items = await VMService.DataService.PurchasingDataserviceAPI.GetPTOMSystemAreaListForLookup
                    (new GetPTOMSystemAreaListForLookupRequest() { Name = SearchText }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // For example, a search for "pump" that returns three lookups appends three
            // LookupViewModels. A null or empty reply adds nothing and sets IsInitialLoad to false
            // instead.
            if (items != null && items.Any())
            {
                SystemAreaList.AddRange(items.Select(x => new LookupViewModel(x, NavigationContext)));
            }
            else
            {
                SystemAreaList.IsInitialLoad = false;
            }
        }

        protected override void Initialise()
        {
            // The list is created before base.Initialise so that it exists for Search, which calls
            // Clear on it without a null check.
            SystemAreaList = new SpecialisedObservableCollection<LookupViewModel>();

            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // parameter must be a Dictionary<string, object> with an "Action" key holding an
                // Action<LookupViewModel>. Any other type makes parameters null, and a missing key
                // or a wrong value type throws.
                var parameters = parameter as Dictionary<string, object>;

                _onSelectedCategoryChange = (Action<LookupViewModel>)parameters["Action"];
            }

            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();
            if (SearchCommand != null)
                SearchCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        public override void Cleanup()
        {
            // The collection's own Cleanup runs before it is emptied and dropped. base.Cleanup
            // runs last, after all local references are released.
            if (SystemAreaList != null)
            {
                SystemAreaList.Cleanup();
                SystemAreaList.Clear();
                SystemAreaList = null;
            }

            if (_searchCommand != null)
                _searchCommand = null;

            if (_selectCommand != null)
                _selectCommand = null;

            if (_onSelectedCategoryChange != null)
                _onSelectedCategoryChange = null;

            if (SelectedSystemArea != null)
                SelectedSystemArea = null;

            base.Cleanup();
        }
    }
}
