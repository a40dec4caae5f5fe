/*
 * Keeps the ledger's search text inside a shared start parameter. OnSearch and OnClearSearch write
 * the text into the parameter's BaseFilter before the base class handles the search.
 * RaiseFilterChange passes that same parameter object to the apply action. Refresh swaps in a new
 * parameter and can reset the search box, and Cleanup releases the parameter and the action.
 */
namespace EvraTo.Framework.Ledger.ViewModel
{
    using System;
    using EvraTo.DataServices.Shared.Contracts.Common;
    using EvraTo.Framework.Common.ModuleNavigation.Ledger;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Search filter for the ledger's company side lists. It writes the search text into the shared
    /// start parameter and hands that parameter back through the apply action.
    /// </summary>
    public class StartItemsFilterViewModel : BaseFilterViewModel
    {
        private LedgerStartParameter _filter;
        private Action<LedgerStartParameter> _applyFilterAction;
        private readonly bool _resetSearchOnRefresh;

        public LedgerStartParameter Filter => this._filter;

        /// <summary>
        /// With resetSearchOnRefresh set, a parameter that carries no search string also clears the
        /// search box when it replaces the current one.
        /// </summary>
        public StartItemsFilterViewModel(
            INavigationContext navigationContext,
            LedgerStartParameter filter,
            Action<LedgerStartParameter> applyFilterAction,
            bool resetSearchOnRefresh)
            : base(navigationContext)
        {
            this._filter = filter;
            this._applyFilterAction = applyFilterAction;
            this._resetSearchOnRefresh = resetSearchOnRefresh;
        }

        protected override void OnSearch(string searchText)
        {
            if (this.Filter != null)
            {
                // A BaseFilter is created on demand so the text has somewhere to go; with a null
                // parameter, the text reaches only the base class.
                if (this.Filter.Filter == null)
                {
                    this.Filter.Filter = new BaseFilter();
                }

                this.Filter.Filter.SearchString = searchText;
            }

            base.OnSearch(searchText);
        }

        protected override void OnClearSearch()
        {
            // Clearing never creates a filter, because a missing filter holds no search string to
            // empty.
            if (this.Filter != null && this.Filter.Filter != null)
            {
                this.Filter.Filter.SearchString = "";
            }

            base.OnClearSearch();
        }

        protected override void RaiseFilterChange()
        {
            if (this._applyFilterAction != null)
            {
                // The action receives the parameter object itself, with the search string already
                // in it; after Cleanup or a null refresh, it receives null.
                this._applyFilterAction(this.Filter);
            }
        }

        public void Refresh(LedgerStartParameter filter)
        {
            this._filter = filter;
            // Example: with the reset flag set, an incoming SearchString of "" or null clears the
            // box, while "abc" keeps the typed text. Without the flag, the box is never touched.
            if (this._resetSearchOnRefresh && (filter == null || filter.Filter == null || string.IsNullOrEmpty(filter.Filter.SearchString)))
            {
                // The backing field is written directly, so the change is raised by hand on the
                // next line.
                this._searchText = null;
                RaisePropertyChanged(() => SearchText);
                IsTextSearch = false;
                RaiseSearchCommandChanges();
            }
        }

        public override void Cleanup()
        {
            // Once the action is dropped, RaiseFilterChange does nothing.
            this._applyFilterAction = null;
            this._filter = null;
            base.Cleanup();
        }
    }
}
