/*
 * Drives a search-and-pick view for TOM types with an optional active or inactive filter. Refresh
 * takes a selection callback and an optional IsActive value from the navigation parameters; a
 * value turns on the status selector and presets the filter. SearchCommand clears TypeList and
 * starts an unawaited load that sends SearchText and SelectedStatus to the purchasing data
 * service, then appends the wrapped results. SelectCommand hands SelectedType to the callback and
 * closes the view. Cleanup releases the lists, the selection and the commands.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using GalaSoft.MvvmLight.Command;
    using Services;
    using EvraTo.Framework.Common.Model.Purchasing;
    using ViewModel;
    using System.Linq;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.ViewModel;
    using GetTOMTypeListRequest = EvraTo.Framework.Common.Model.Purchasing.GetTOMTypeListRequest;

    public partial class TOMTypeLookupViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Set from the "Action" navigation parameter. When it is null, selecting only closes the
        /// view.
        /// </summary>
        private Action<PTOMTypeDetailViewModel> _onSelectedTypeChange;

        private string _searchText;
        public string SearchText
        {
            get
            {
                return _searchText;
            }
            set
            {
                // Changed text re-evaluates SelectCommand through RaiseCommandChanges.
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        private bool? _isActive;
        public bool? IsActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                Set(() => IsActive, ref _isActive, value);
            }
        }

        private List<LookupViewModel> _statusList;
        public List<LookupViewModel> StatusList
        {
            get
            {
                return _statusList;
            }
            set
            {
                Set(() => StatusList, ref _statusList, value);
            }
        }

        private bool? _selectedStatus;
        /// <summary>
        /// Filter sent with each search: null for all types, true or false for active or inactive
        /// ones.
        /// </summary>
        public bool? SelectedStatus
        {
            get
            {
                return _selectedStatus;
            }
            set
            {
                Set(() => SelectedStatus, ref _selectedStatus, value);
            }
        }

        private SpecialisedObservableCollection<PTOMTypeDetailViewModel> _typeList;
        public SpecialisedObservableCollection<PTOMTypeDetailViewModel> TypeList
        {
            get
            {
                return _typeList;
            }
            set
            {
                Set(() => TypeList, ref _typeList, value);
            }
        }

        private PTOMTypeDetailViewModel _selectedType;
        public PTOMTypeDetailViewModel SelectedType
        {
            get
            {
                return _selectedType;
            }
            set
            {
                if (Set(() => SelectedType, ref _selectedType, value))
                {
                    RaiseCommandChanges();
                }
            }
        }

        /// <summary>
        /// Turned on by Refresh only when an IsActive value arrives; nothing in this class turns it
        /// off.
        /// </summary>
        private bool _canSelectStatus;
        public bool CanSelectStatus
        {
            get
            {
                return _canSelectStatus;
            }
            set
            {
                Set(() => CanSelectStatus, ref _canSelectStatus, value);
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

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            get
            {
                return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect));
            }
        }
        private bool CanSearch()
        {
            // Only needs the list to exist, so a search with empty SearchText is allowed and is
            // sent to the service as it is.
            return TypeList != null;
        }


        private void Search()
        {
            // Previous results are removed first. The load task is not awaited, so Search returns
            // before the new results arrive.
            TypeList.Clear();
            var r = GetSearchResult();
        }

        private async Task GetSearchResult()
        {
            // The earlier token is released and a fresh one is created, and that token goes to the
            // service call.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            // Stays null when the call is cancelled, because the exception is swallowed, so the
            // else branch below runs.
            List<EvraTo.Contracts.DtoClasses.PTOMTypeDetail> items = null;
            try
            {
                AddIsBusy();

                var req = new GetTOMTypeListRequest
                {
                    Name = SearchText,
                    IsActive = SelectedStatus
                };

                items = await VMService.DataService.PurchasingDataserviceAPI
                    .GetTOMTypeList(req, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            // For example, a search that returns four details appends four
            // PTOMTypeDetailViewModels in one AddRange. A null or empty reply adds nothing and
            // sets IsInitialLoad to false.
            if (items != null && items.Any())
            {
                TypeList.AddRange(items.Select(x => new PTOMTypeDetailViewModel(x, NavigationContext)).ToList());
            }
            else
            {
                TypeList.IsInitialLoad = false;
            }
        }

        private void OnSelected()
        {
            // CanSelect is checked again, so the callback never receives a null SelectedType or a
            // selection from an empty list.
            if (CanSelect() && _onSelectedTypeChange != null)
            {
                _onSelectedTypeChange(SelectedType);
            }

            RaiseCommandChanges();
            Close();
        }

        private bool CanSelect()
        {
            return TypeList != null && TypeList.Any() && SelectedType != null;
        }

        protected override void Initialise()
        {
            // The identifiers mirror the three states of SelectedStatus: null for all, then the
            // bool.TrueString and bool.FalseString texts for active and inactive.
            StatusList = new List<LookupViewModel>
            {
                new LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup { Identifier = null, Description = "All" },NavigationContext),
                new LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup{ Identifier = bool.TrueString, Description = "Active" }, NavigationContext),
                new LookupViewModel(new EvraTo.DataServices.Shared.Contracts.Common.Lookup{ Identifier = bool.FalseString, Description = "Inactive" }, NavigationContext)
            };

            // Starts unfiltered; Refresh replaces this when it runs with an IsActive value.
            SelectedStatus = null;

            // Created here so that Search and CanSearch find a list; Search calls Clear on it
            // without a null check.
            TypeList = new SpecialisedObservableCollection<PTOMTypeDetailViewModel>();

            base.Initialise();
        }

        protected override void Refresh(object parameter)
        {

            if (parameter != null)
            {
                // parameter must be a Dictionary<string, object> with both "IsActive" and "Action"
                // keys. A missing key, or an Action of another type, throws.
                var parameters = parameter as Dictionary<string, object>;

                // The as cast yields null for a null or non-bool value, which leaves the status
                // filter and CanSelectStatus unchanged.
                var isActive = parameters["IsActive"] as bool?;

                _onSelectedTypeChange = (Action<PTOMTypeDetailViewModel>)parameters["Action"];

                if (isActive.HasValue)
                {
                    CanSelectStatus = true;
                    SelectedStatus = isActive;
                    IsActive = isActive;
                }
            }

            base.Refresh(parameter);
        }

        public override void RaiseCommandChanges()
        {
            // SearchCommand is not re-evaluated here; its guard depends only on TypeList.
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }


        public override void Cleanup()
        {
            if (StatusList != null)
            {
                StatusList.Clear();
                StatusList = null;
            }

            if (TypeList != null)
            {
                TypeList.Cleanup();
                TypeList.Clear();
                TypeList = null;
            }

            // SelectedType is cleaned up and cleared while _selectCommand still exists, because
            // the setter raises command changes through SelectCommand.
            if (SelectedType != null)
            {
                SelectedType.Cleanup();
                SelectedType = null;
            }

            if (_onSelectedTypeChange != null)
                _onSelectedTypeChange = null;

            if (_selectCommand != null)
                _selectCommand = null;

            if (_searchCommand != null)
                _searchCommand = null;

            // Base cleanup runs last, after all local references are released.
            base.Cleanup();
        }

    }
}
