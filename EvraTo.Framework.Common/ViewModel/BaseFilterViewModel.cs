using System;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Services;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.ViewModel
{
    /// <summary>
    /// Base of the side filters of the list views: a search text with search and clear commands, and
    /// <see cref="RaiseFilterChange"/>, which subclasses override to apply their filter to the list.
    /// </summary>
    public abstract class BaseFilterViewModel : BaseViewModel
    {
        /// <summary>
        /// The search text (subclasses may set it without raising a change).
        /// </summary>
        protected string _searchText;

        /// <summary>
        /// Whether the list is filtered by the search text.
        /// </summary>
        protected bool _isTextSearch;

        private RelayCommand _searchCommand;
        private RelayCommand _clearSearchCommand;

        /// <summary>
        /// Creates a filter without context (design time).
        /// </summary>
        protected BaseFilterViewModel()
        {
        }

        /// <summary>
        /// Creates a filter in the navigation context of its list view.
        /// </summary>
        protected BaseFilterViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary>
        /// Raised by <see cref="RaiseFilterChange"/> when the filter changes.
        /// </summary>
        public event EventHandler FilterChanged;

        /// <summary>
        /// Gets or sets the search text.
        /// </summary>
        public string SearchText
        {
            get
            {
                return _searchText;
            }

            set
            {
                if (Set(() => SearchText, ref _searchText, value))
                {
                    RaiseSearchCommandChanges();
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the list is filtered by the search text.
        /// </summary>
        public bool IsTextSearch
        {
            get { return _isTextSearch; }
            set { Set(() => IsTextSearch, ref _isTextSearch, value); }
        }

        /// <summary>
        /// Gets the command that searches for <see cref="SearchText"/>.
        /// </summary>
        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(() => OnSearch(SearchText), CanSearch)); }
        }

        /// <summary>
        /// Gets the command that clears the search.
        /// </summary>
        public RelayCommand ClearSearchCommand
        {
            get { return _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(OnClearSearch, CanClearSearch)); }
        }

        /// <summary>
        /// Re-evaluates the search commands' CanExecute.
        /// </summary>
        public void RaiseSearchCommandChanges()
        {
            _searchCommand?.RaiseCanExecuteChanged();
            _clearSearchCommand?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Gets whether a search can run: a search text is entered.
        /// </summary>
        protected virtual bool CanSearch()
        {
            return !IsBusy && !string.IsNullOrWhiteSpace(SearchText);
        }

        /// <summary>
        /// Gets whether the search can be cleared: a search text is entered or applied.
        /// </summary>
        protected virtual bool CanClearSearch()
        {
            return !IsBusy && (!string.IsNullOrEmpty(SearchText) || IsTextSearch);
        }

        /// <summary>
        /// Filters the list by the search text.
        /// </summary>
        /// <param name="searchText">The search text.</param>
        protected virtual void OnSearch(string searchText)
        {
            IsTextSearch = !string.IsNullOrWhiteSpace(searchText);
            RaiseSearchCommandChanges();
            RaiseFilterChange();
        }

        /// <summary>
        /// Clears the search text and filters the list without it.
        /// </summary>
        protected virtual void OnClearSearch()
        {
            SearchText = null;
            IsTextSearch = false;
            RaiseSearchCommandChanges();
            RaiseFilterChange();
        }

        /// <summary>
        /// Applies the filter to the list: raises <see cref="FilterChanged"/>.
        /// </summary>
        protected virtual void RaiseFilterChange()
        {
            FilterChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Gets the key value (code) of an enumeration value.
        /// </summary>
        /// <param name="value">The value.</param>
        protected static string GetKeyValue(Enum value)
        {
            return value.GetKeyValue();
        }

        /// <inheritdoc />
        protected override void OnIsBusyChanged()
        {
            base.OnIsBusyChanged();
            RaiseSearchCommandChanges();
        }

        /// <inheritdoc />
        public override void Cleanup()
        {
            FilterChanged = null;
            base.Cleanup();
        }
    }
}
