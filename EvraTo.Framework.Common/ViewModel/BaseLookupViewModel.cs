using System;
using System.ComponentModel;
using System.Linq;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// The view model of a lookup control: the user types a search text, the lookup pages through the matching
    /// items (<see cref="BaseScrollCollection{T}.GetItems(DataServices.Shared.Contracts.PagedRequest, string, System.Threading.CancellationToken)"/>
    /// receives the text) and the selected item is handed to the selection action.
    /// </summary>
    /// <typeparam name="T">The item type.</typeparam>
    public abstract class BaseLookupViewModel<T> : BaseScrollCollection<T>, ILookup
    {
        private readonly bool _enableFirstResultDefaultSelection;
        private Action<T> _selectionAction;
        private RelayCommand _searchCommand;
        private bool _allowLookup = true;
        private bool _allowSearch = true;
        private bool _usePersistantCacheMode;
        private bool _canSelectSingleResultByDefault;
        private string _displayMemberPath;
        private int _restrictedSearchCharacterCount;
        private bool _showPreferredCountriesOnTop;

        /// <summary>
        /// Creates a lookup.
        /// </summary>
        /// <param name="navigationContext">The context of the view.</param>
        /// <param name="selectionAction">Called with the item the user selects.</param>
        /// <param name="enableFirstResultDefaultSelection">Whether the first result is selected after each search.</param>
        protected BaseLookupViewModel(INavigationContext navigationContext, Action<T> selectionAction = null, bool enableFirstResultDefaultSelection = false)
            : base(navigationContext, true)
        {
            _selectionAction = selectionAction;
            _enableFirstResultDefaultSelection = enableFirstResultDefaultSelection;
            OnRefreshComplete += SelectDefaultResult;
        }

        /// <summary>
        /// Called with the new text when the search text changes.
        /// </summary>
        public Action<string> OnCurrentSearchTextChanged;

        /// <summary>
        /// Gets the command that runs the search.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Lookup, CanLookup)); }
        }

        /// <summary>
        /// Gets or sets the text searched for.
        /// </summary>
        public string CurrentTextSearch
        {
            get
            {
                return SearchText;
            }

            set
            {
                if (SearchText == value)
                {
                    return;
                }

                SearchText = value;
                RaisePropertyChanged(nameof(CurrentTextSearch));
                OnCurrentSearchTextChanged?.Invoke(value);
                _searchCommand?.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Gets or sets whether searching is allowed.
        /// </summary>
        public bool AllowLookup
        {
            get { return _allowLookup; }
            set { Set(() => AllowLookup, ref _allowLookup, value); }
        }

        /// <summary>
        /// Gets or sets whether the search box is shown.
        /// </summary>
        public bool AllowSearch
        {
            get { return _allowSearch; }
            set { Set(() => AllowSearch, ref _allowSearch, value); }
        }

        /// <summary>
        /// Gets or sets whether the results are kept between searches.
        /// </summary>
        public bool UsePersistantCacheMode
        {
            get { return _usePersistantCacheMode; }
            set { Set(() => UsePersistantCacheMode, ref _usePersistantCacheMode, value); }
        }

        /// <summary>
        /// Gets or sets whether a search with a single result selects it.
        /// </summary>
        public bool CanSelectSingleResultByDefault
        {
            get { return _canSelectSingleResultByDefault; }
            set { Set(() => CanSelectSingleResultByDefault, ref _canSelectSingleResultByDefault, value); }
        }

        /// <summary>
        /// Gets or sets the property of an item that the control shows.
        /// </summary>
        public string DisplayMemberPath
        {
            get { return _displayMemberPath; }
            set { Set(() => DisplayMemberPath, ref _displayMemberPath, value); }
        }

        /// <summary>
        /// Gets or sets the number of characters a search text needs.
        /// </summary>
        public int RestrictedSearchCharacterCount
        {
            get { return _restrictedSearchCharacterCount; }
            set { Set(() => RestrictedSearchCharacterCount, ref _restrictedSearchCharacterCount, value); }
        }

        /// <summary>
        /// Gets or sets whether preferred countries are listed first.
        /// </summary>
        public bool ShowPreferredCountriesOnTop
        {
            get { return _showPreferredCountriesOnTop; }
            set { Set(() => ShowPreferredCountriesOnTop, ref _showPreferredCountriesOnTop, value); }
        }

        /// <summary>
        /// Gets the error of the lookup: for a lookup that validates its properties (<see cref="IDataErrorInfo"/>),
        /// the error of its selection.
        /// </summary>
        public string Error
        {
            get
            {
                var info = this as IDataErrorInfo;
                return info == null ? null : info[nameof(SelectedItem)];
            }
        }

        /// <summary>
        /// Gets whether a search can run: searching is allowed and the text is long enough.
        /// </summary>
        public bool CanLookup()
        {
            var length = string.IsNullOrWhiteSpace(CurrentTextSearch) ? 0 : CurrentTextSearch.Trim().Length;
            return AllowLookup && length >= RestrictedSearchCharacterCount;
        }

        /// <summary>
        /// Searches for the given text.
        /// </summary>
        public void SearchBySearchText(string searchText)
        {
            CurrentTextSearch = searchText;
            Lookup();
        }

        /// <summary>
        /// Runs the search for the current text.
        /// </summary>
        protected virtual void Lookup()
        {
            if (!CanLookup())
            {
                return;
            }

            Refresh();
        }

        /// <summary>
        /// Clears the results, the selection and the search text.
        /// </summary>
        protected virtual void ClearAll()
        {
            Reset();
            CurrentTextSearch = null;
        }

        /// <summary>
        /// Hands the selected item to the selection action.
        /// </summary>
        protected override void OnSelectedItemChanged()
        {
            _selectionAction?.Invoke(SelectedItem);
        }

        /// <summary>
        /// Selects the item a selection message carries (registered with this lookup's ID as the token).
        /// </summary>
        protected void SelectedItemChanged(SelectionMessage<T> message)
        {
            if (message != null)
            {
                SelectedItem = message.SelectedItem;
            }
        }

        /// <summary>
        /// Selects an item sent to this lookup.
        /// </summary>
        protected void SetSelectedItem(T item)
        {
            SelectedItem = item;
        }

        /// <summary>
        /// Sets a value another report parameter depends on.
        /// </summary>
        public virtual void SetDependentPropertyForReports(object value)
        {
        }

        /// <summary>
        /// Sets the value of a context variable.
        /// </summary>
        public virtual void SetContextVariableProperty(object value)
        {
        }

        /// <summary>
        /// Gets whether details can be shown for an item.
        /// </summary>
        public virtual bool CanShowDetails(T item)
        {
            return false;
        }

        /// <summary>
        /// Shows the details of an item.
        /// </summary>
        public virtual void ShowDetails(T item)
        {
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            OnRefreshComplete -= SelectDefaultResult;
            OnCurrentSearchTextChanged = null;
            _selectionAction = null;
            base.Cleanup();
        }

        private void SelectDefaultResult()
        {
            if ((_enableFirstResultDefaultSelection && Count > 0) || (_canSelectSingleResultByDefault && Count == 1))
            {
                SelectedItem = this.First();
            }
        }
    }
}
