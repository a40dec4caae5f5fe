/*
 * Filter view model for the accounting company start list. It writes search text into the
 * parameter's inner Filter.SearchString and passes that parameter to a caller-supplied callback
 * whenever the base raises a filter change.
 */
using System;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.EntityAccountingUserBased
{
    public class EntityAccountingCompanyStartItemsFilterViewModel : BaseFilterViewModel
    {
        #region FIELDS

        private EntityAccountingCompanyStartParameter _filter;

        /// <summary>
        /// Called with the Filter on every RaiseFilterChange. When it is null, filter changes are
        /// dropped.
        /// </summary>
        private Action<EntityAccountingCompanyStartParameter> _applyFilterAction;

        #endregion

        #region PROPERTIES

        public EntityAccountingCompanyStartParameter Filter
        {
            get
            {
                return _filter;
            }
        }

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// over ridden Base Constructors
        /// </summary>
        /// <param name="navigationContext">Navigation Context</param>
        /// <param name="filter">Filter parameter for the accounting company list</param>
        /// <param name="applyFilterAction">Action to be take to filter the record in grid view</param>
        public EntityAccountingCompanyStartItemsFilterViewModel(INavigationContext navigationContext, EntityAccountingCompanyStartParameter filter, Action<EntityAccountingCompanyStartParameter> applyFilterAction) : base(navigationContext)
        {
            _filter = filter;
            _applyFilterAction = applyFilterAction;
        }

        #endregion

        #region COMMAND FUNCTIONS

        /// <summary>
        /// Writes the text before calling the base, so anything the base triggers next sees it.
        /// With a null Filter only the base runs.
        /// </summary>
        protected override void OnSearch(string searchText)
        {
            if (Filter != null)
                Filter.Filter.SearchString = searchText;

            base.OnSearch(searchText);
        }

        /// <summary>
        /// Clearing sets an empty string, not null.
        /// </summary>
        protected override void OnClearSearch()
        {
            if (Filter != null)
                Filter.Filter.SearchString = "";

            base.OnClearSearch();
        }

        #endregion

        #region BASE OVERRIDES

        protected override void RaiseFilterChange()
        {
            if (_applyFilterAction != null)
                _applyFilterAction(Filter);
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Drops the callback and filter, so later filter changes reach nothing.
        /// </summary>
        public override void Cleanup()
        {
            _applyFilterAction = null;

            _filter = null;


            base.Cleanup();
        }

        #endregion
    }
}
