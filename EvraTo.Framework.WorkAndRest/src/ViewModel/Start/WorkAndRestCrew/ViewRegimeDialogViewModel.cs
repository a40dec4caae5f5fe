/*
 * Shows a regime as a tab collection with a details tab and a logs tab, both built on this view
 * model's navigation context. Each Refresh builds a fresh tab collection and then passes the
 * parameter to it. Cleanup releases the tabs before the base cleanup runs.
 */
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestAdmin;

namespace EvraTo.Framework.WorkAndRest.ViewModel.Start.WorkAndRestCrew
{
    /// <summary>
    /// This class serves for view regime.
    /// </summary>
    public class ViewRegimeDialogViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Null until the first Refresh and again after Cleanup.
        /// </summary>
        private TabCollectionViewModel _items;
        #endregion

        #region Properties

        public TabCollectionViewModel Items
        {
            get
            {
                return _items;
            }
            set
            {
                Set(() => Items, ref _items, value);
            }
        }
        #endregion

        #region Constructors

        /// <summary>
        /// The same text is passed for both captions, and no icon is given.
        /// </summary>
        public ViewRegimeDialogViewModel() : base("View Regime", "View Regime", (BaseIconViewModel)null)
        {

        }

        #endregion

        #region Methods
        private void InitialiseItems()
        {
            // Tabs are added in order, details then logs, and the logs tab receives SelectedTab as
            // its callback.
            Items = new TabCollectionViewModel(NavigationContext, true,
                                          new RegimeDetailsViewModel(NavigationContext),
                                          new RegimeLogsViewModel(NavigationContext, SelectedTab));
        }
        private void SelectedTab(bool isSendRequest, string closeCancelLabel)
        {
        }
        protected override void Refresh(object parameter)
        {
            InitialiseItems();
            // This must follow InitialiseItems, because Items is null before the first Refresh.
            Items.Refresh(parameter);
        }
        public override void Cleanup()
        {
            // The null check lets Cleanup run before any Refresh, or run twice, without failing.
            if (Items != null)
            {
                Items.Cleanup();
                Items = null;
            }
            base.Cleanup();
        }
        #endregion
    }
}
