/*
 * Side filter for the engine category list that keeps its own search text and announces it through
 * ValueChanged whenever the base filter asks for a filter change. Search and clear requests from
 * the base class only update EngineCategorySearchText, and subscribers receive the value when
 * RaiseFilterChange runs.
 */
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.EngineCategoryMaintainer
{
    public class EngineCategorySideFilterViewModel : BaseFilterViewModel
    {
        private string _engineCategorySearchText = string.Empty;

        public string EngineCategorySearchText
        {
            get { return _engineCategorySearchText; }
            set { Set(() => EngineCategorySearchText, ref _engineCategorySearchText, value); }
        }

        /// <summary>
        /// Starting with an empty delegate lets RaiseFilterChange invoke the event without a null
        /// check when nobody has subscribed.
        /// </summary>
        public event System.EventHandler<EventArgs<string>> ValueChanged = delegate { };

        public EngineCategorySideFilterViewModel(INavigationContext context) : base(context) { }

        protected override void RaiseFilterChange()
        {
            ValueChanged(this, new EventArgs<string>(EngineCategorySearchText));
        }

        protected override void OnSearch(string searchText)
        {
            // Copies the base SearchText property rather than the searchText argument.
            EngineCategorySearchText = SearchText;
        }

        protected override void OnClearSearch()
        {
            // The reset only happens when text is present, so clearing an already empty filter
            // does not assign the property again.
            if (!string.IsNullOrEmpty(EngineCategorySearchText))
            {
                EngineCategorySearchText = string.Empty;
            }
        }

        public override void Cleanup()
        {
            EngineCategorySearchText = null;
            base.Cleanup();
        }

    }
}
