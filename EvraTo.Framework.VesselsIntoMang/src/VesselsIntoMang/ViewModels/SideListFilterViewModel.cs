/*
 * Keeps a vessel preview filter in step with the search box that the base filter view model
 * provides. UpdateFilter takes a filter from outside and copies its search text into the search
 * fields. Search and clear work the other way: they write the text back into the filter and blank
 * its vessel id before handing over to the base. FilterChanged passes the current filter to
 * listeners and stays silent once Cleanup has dropped the filter.
 */
using GalaSoft.MvvmLight.CommandWpf;
using System;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Vessel;


namespace EvraTo.Framework.VesselsIntoMang.ViewModels
{
    public class SideListFilterViewModel : BaseFilterViewModel
    {
        private VesselPreviewFilter _filter;
        public VesselPreviewFilter Filter
        {
            get
            {
                return _filter;
            }
        }

        /// <summary>
        /// Starts with an empty handler, so raising it needs no null check even when nothing has
        /// subscribed.
        /// </summary>
        public event EventHandler<EventArgs<VesselPreviewFilter>> FilterChanged = (c, e) => { };

        public SideListFilterViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
            _filter = new VesselPreviewFilter();
        }

        public void UpdateFilter(VesselPreviewFilter filter)
        {
            _filter = filter;
            // A null filter or whitespace-only text counts as no text search; e.g. SearchText "  "
            // leaves the box empty and IsTextSearch false.
            if (filter != null && !string.IsNullOrWhiteSpace(filter.SearchText))
            {
                _searchText = filter.SearchText;
                _isTextSearch = true;
            }
            else
            {
                _searchText = "";
                _isTextSearch = false;
            }

            // The values went straight into the backing fields, so the bindings are notified by
            // hand here.
            this.RaisePropertyChanged(() => this.SearchText);
            this.RaisePropertyChanged(() => this.IsTextSearch);
            this.RaiseSearchCommandChanges();
        }

        protected override void OnSearch(string searchText)
        {
            if (_filter != null)
            {
                _filter.SearchText = searchText;
                // Blanking the id leaves the filter carrying only the typed text, not a vessel
                // chosen earlier.
                _filter.VesselId = "";
            }

            base.OnSearch(searchText);
        }

       
        protected override void OnClearSearch()
        {
            if (_filter != null)
            {
                _filter.SearchText = "";
                _filter.VesselId = "";
            }

            base.OnClearSearch();
        }

        protected override void RaiseFilterChange()
        {
            if (_filter != null)
            {
                FilterChanged(this, new EventArgs<VesselPreviewFilter>(_filter));
            }
        }

        public override void Cleanup()
        {
            _filter = null;
            base.Cleanup();
        }
    }
}
