/*
 * Holds one template-name filter for a side list, passes it to listeners through FilterChanged
 * when the base filter logic signals a change, and sends search and clear through that base logic.
 */
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Events;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.WageScaleMaintainer
{
    public class SideListFilterViewModel : BaseFilterViewModel
    {
        #region Event Handlers
        public event EventHandler<EventArgs<string>> FilterChanged = delegate { };
        #endregion

        #region Constructor

        public SideListFilterViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }
        #endregion

        #region Properties

        private string _wageScaleTemplateName;
        public string WageScaleTemplateName
        {
            get { return _wageScaleTemplateName; }
            set
            {
                // The search command's enabled state is refreshed only when Set reports that the
                // stored name changed.
                if (Set(() => WageScaleTemplateName, ref _wageScaleTemplateName, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }
        #endregion
        #region Method
        protected override void RaiseFilterChange()
        {
            FilterChanged(this, new EventArgs<string>(WageScaleTemplateName));
        }

        protected override void OnClearSearch()
        {
            if (!string.IsNullOrWhiteSpace(WageScaleTemplateName))
            {
                // Skipped when the name is already blank, so no redundant change notification
                // comes before the base clear.
                WageScaleTemplateName = string.Empty;
            }

            base.OnClearSearch();
        }

        protected override void OnSearch(string searchText)
        {
            // The incoming text is ignored, and the stored template name is searched instead.
            searchText = WageScaleTemplateName;
            base.OnSearch(searchText);
        }
        protected override bool CanSearch()
        {
            // Searching stays enabled even when the name is empty.
            return true;
        }

        #endregion

    }
}
