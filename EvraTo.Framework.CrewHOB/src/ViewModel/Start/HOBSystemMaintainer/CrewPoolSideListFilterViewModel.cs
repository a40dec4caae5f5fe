/*
 * Holds the crew pool name typed into a side-list search box. It reports that name to subscribers
 * through FilterChanged when the base filter logic asks for a filter change. Searching stores the
 * entered text as the name before the base handling runs, and clearing resets it to empty first.
 */
namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
    using EvraTo.Framework.Common.Events;
    using EvraTo.Framework.Common.ViewModel;
    using EvraTo.Framework.Common.Services;

    public class CrewPoolSideListFilterViewModel : BaseFilterViewModel
    {
        #region  Private Variables

        private string _crewPoolName;
        #endregion

        #region  Properties

        public string CrewPoolName
        {
            get { return this._crewPoolName; }
            set { this.Set(() => this.CrewPoolName, ref this._crewPoolName, value); }
        }
        #endregion

        #region  Events

        /// <summary>
        /// Starts with an empty handler, so raising the event works even with no subscribers.
        /// </summary>
        public event System.EventHandler<EventArgs<string>> FilterChanged = (e, v) => { };
        #endregion

        #region  Constructors

        public CrewPoolSideListFilterViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {

        }
        #endregion

        #region  Protected Methods

        protected override void RaiseFilterChange()
        {
            this.FilterChanged(this, new EventArgs<string>(this.CrewPoolName));
        }

        protected override void OnClearSearch()
        {
            // Resets only a non-blank name, so clearing an already empty or null name does not
            // raise a property change.
            if (!string.IsNullOrWhiteSpace(this.CrewPoolName))
            {
                this.CrewPoolName = string.Empty;
            }

            base.OnClearSearch();
        }

        protected override void OnSearch(string searchText)
        {
            // The name is stored before the base search runs, so any filter change raised from
            // there carries the new text.
            this.CrewPoolName = searchText;

            base.OnSearch(searchText);
        }
        #endregion
    }
}
