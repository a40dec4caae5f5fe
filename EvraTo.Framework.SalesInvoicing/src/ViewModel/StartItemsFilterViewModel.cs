/*
 * Adapts the sales invoicing start parameter to the side list's search box. Search text is written
 * into the parameter's inner filter, and clearing writes an empty string there. When the base
 * class raises a filter change, the current parameter is passed to a callback given at
 * construction. Refresh swaps in a new parameter, and Cleanup drops both references.
 */
namespace EvraTo.Framework.SalesInvoicing.ViewModel
{
    using System;
    using EvraTo.Framework.Common.ModuleNavigation.SalesInvoicing;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    public class StartItemsFilterViewModel : BaseFilterViewModel
    {
        private SalesInvoicingStartParameter _filter;
        private Action<SalesInvoicingStartParameter> _applyFilterAction;

        public SalesInvoicingStartParameter Filter => this._filter;

        public StartItemsFilterViewModel(
            INavigationContext navigationContext,
            SalesInvoicingStartParameter filter,
            Action<SalesInvoicingStartParameter> applyFilterAction)
            : base(navigationContext)
        {
            this._filter = filter;
            this._applyFilterAction = applyFilterAction;
        }

        protected override void OnSearch(string searchText)
        {
            // With no parameter set, the text is not stored anywhere, but the base search still
            // runs.
            if (this.Filter != null)
            {
                this.Filter.Filter.SearchString = searchText;
            }

            base.OnSearch(searchText);
        }

        protected override void OnClearSearch()
        {
            if (this.Filter != null)
            {
                this.Filter.Filter.SearchString = "";
            }

            base.OnClearSearch();
        }

        /// <summary>
        /// This replaces any base behaviour and only forwards the current parameter; it does
        /// nothing when the callback is null, including after Cleanup.
        /// </summary>
        protected override void RaiseFilterChange()
        {
            if (this._applyFilterAction != null)
            {
                this._applyFilterAction(this.Filter);
            }
        }

        /// <summary>
        /// Replaces the parameter without calling the callback, so no reload is triggered from
        /// here.
        /// </summary>
        public void Refresh(SalesInvoicingStartParameter filter)
        {
            this._filter = filter;
        }

        public override void Cleanup()
        {            
            this._applyFilterAction = null;
            this._filter = null;
            base.Cleanup();
        }
    }
}
