/*
 * Holds the country search text for the side list and reports each filter change through
 * ValueChanged, carrying the current text. The side list handles that event by refreshing.
 */
using System;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.PortCrewChangeCostMaintainer
{
    public class PortCrewChangeSideFilter : BaseFilterViewModel
    {
        private string _searchCountryText = string.Empty;

        public string SearchCountryText
        {
            get { return _searchCountryText; }
            set { Set(() => SearchCountryText, ref _searchCountryText, value); }
        }

        /// <summary>
        /// Starting with an empty delegate keeps the event non-null even when no subscriber is
        /// attached.
        /// </summary>
        public event EventHandler<EventArgs<string>> ValueChanged = delegate { };

        public PortCrewChangeSideFilter(INavigationContext context) : base(context)
        { }

        #region Overrides of BaseFilterViewModel

        protected override void RaiseFilterChange()
        {
            ValueChanged?.Invoke(this, new EventArgs<string>(SearchCountryText));
        }

        /// <summary>
        /// Stores the base class's SearchText property as the country search text.
        /// </summary>
        protected override void OnSearch(string searchText)
        {
            SearchCountryText = SearchText;
        }

        /// <summary>
        /// Only resets when there is text, so clearing an already empty search does not set the
        /// property again.
        /// </summary>
        protected override void OnClearSearch()
        {
            if (!string.IsNullOrEmpty(SearchCountryText))
            {
                SearchCountryText = string.Empty;
            }
        }
        /// <summary>
        /// The text is set to null before the base cleanup; GetFilteredDataAsync's
        /// IsNullOrWhiteSpace check treats null the same as empty.
        /// </summary>
        public override void Cleanup()
        {
            SearchCountryText = null;
            base.Cleanup();
        }

        #endregion //Overrides of BaseFilterViewModel
    }
}
